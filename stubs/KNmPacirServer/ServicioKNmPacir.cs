// Stand-in: the application server's answers to ServiceReference.IKNmPacirWCF, computed in memory
// from what it gets. A row is an object[] whose first value is its key.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using KNmPacirBD.ServiceReference;

namespace KNmPacirServer
{
	/// <summary>
	/// One instance for each connection, as the contract is a session. The providers and their
	/// parameters are the listener's, shared by every connection.
	/// </summary>
	public class ServicioKNmPacir : IKNmPacirWCF
	{
		private readonly Dictionary<string, List<object[]>> proveedores;

		private readonly Dictionary<string, object> parametros;

		public ServicioKNmPacir(Dictionary<string, List<object[]>> proveedores, Dictionary<string, object> parametros)
		{
			this.proveedores = proveedores;
			this.parametros = parametros;
		}

		/// <summary>
		/// True once ProgramLogin has succeeded on this connection.
		/// </summary>
		public bool Sesion { get; private set; }

		/// <summary>
		/// The rows of a provider; an unknown provider has none.
		/// </summary>
		private List<object[]> Filas(string ProviderName)
		{
			return proveedores.TryGetValue(ProviderName, out List<object[]> filas) ? filas : new List<object[]>();
		}

		/// <summary>
		/// The rows of a provider, which is created when unknown, so that rows can be added.
		/// </summary>
		private List<object[]> FilasGuardadas(string ProviderName)
		{
			proveedores.TryAdd(ProviderName, new List<object[]>());
			return proveedores[ProviderName];
		}

		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			List<object[]> filas = FilasGuardadas(ProviderName);
			foreach (object[] fila in (object[])Delta)
			{
				int posicion = filas.FindIndex(f => Equals(f[0], fila[0]));
				if (posicion < 0)
				{
					filas.Add(fila);
				}
				else
				{
					filas[posicion] = fila;
				}
			}
			ErrorCount = 0;
			return null;
		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
		{
			List<object[]> filas = Filas(ProviderName);
			object[] resultado = filas.Take(Count == -1 ? filas.Count : Count).ToArray<object>();
			RecsOut = resultado.Length;
			return resultado;
		}

		public object AS_DataRequest(string ProviderName, object[] Data)
		{
			return Filas(ProviderName).Where(f => Data.Contains(f[0])).ToArray<object>();
		}

		public object AS_GetProviderNames()
		{
			return string.Join(",", proveedores.Keys);
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			return parametros.TryGetValue(ProviderName, out object valor) ? valor : null;
		}

		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			return Filas(ProviderName).FirstOrDefault(f => Equals(f[0], Row));
		}

		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			parametros[ProviderName] = Params;
		}

		public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			string usuario = Convert.ToString(pDataIN[0]);
			if (usuario == "" || Convert.ToString(pDataIN[1]) == "")
			{
				pDataOUT = null;
				pStError = "Usuario o clave vacios";
				return 1;
			}
			Sesion = true;
			pDataOUT = new object[] { usuario };
			pStError = null;
			return 0;
		}

		public int Generic(object[] pDataIN, out object[] pDataOUT)
		{
			pDataOUT = pDataIN;
			return pDataIN.Length;
		}

		public DateTime BuscarFechaServidor()
		{
			return DateTime.Now;
		}

		public void ActualizarSalidas(string pStCodProg)
		{
			FilasGuardadas("SALIDAS").Add(new object[] { pStCodProg, DateTime.Now });
		}

		public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
		{
			pDataOUT = pArrPrograma.Select(p => (object)(p + ".exe " + pStParams)).ToArray();
		}

		public int GenerarRMT(object[] pDataIN)
		{
			if (pDataIN == null || pDataIN.Length == 0)
			{
				return 1;
			}
			FilasGuardadas("RMT").Add(pDataIN);
			return 0;
		}

		public void AsignaEmpresa(object[] pDataIN)
		{
			proveedores["EMPRESA"] = new List<object[]> { pDataIN };
		}

		public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			Match sentencia = Regex.Match(Convert.ToString(pDataIN[0]), @"^SELECT \* FROM (\w+)$", RegexOptions.IgnoreCase);
			if (!sentencia.Success)
			{
				pDataOUT = null;
				pStError = "Sentencia no soportada";
				return 1;
			}
			pDataOUT = Filas(sentencia.Groups[1].Value).ToArray<object>();
			pStError = null;
			return 0;
		}
	}
}
