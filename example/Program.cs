/*
 * Drives the client object against a running application server: it sets the address, logs in,
 * writes two rows to the CLIENTES provider, reads them back with AS_GetRecords and again with
 * EjecutarSQL, and prints every result. ProgramLogin has to come first, because the server answers
 * any other call before a successful login with a "Sesion no iniciada" fault.
 */
using System;
using KNmPacirBD;
using Midas;

namespace Ejemplo
{
	public class Program
	{
		/// <summary>
		/// Does what the COM client does: connects to the application server given as host and
		/// port (localhost 8090 by default), logs in, saves two rows and reads them back.
		/// </summary>
		public static void Main(string[] args)
		{
			using (KNmPacir objeto = new KNmPacir())
			{
				// Both variables hold the same object, so calls made through either interface
				// share one connection and one login.
				IKNmPacir sesion = objeto;
				IAppServer proveedor = objeto;
				sesion.Set_Appserver(args.Length > 0 ? args[0] : "localhost", args.Length > 1 ? args[1] : "8090");
				int login = sesion.ProgramLogin(new object[] { "usuario", "clave" }, out object datos, out string error);
				Console.WriteLine("ProgramLogin: " + login + " " + error);

				object ownerData = null;
				object[] filas = { new object[] { 1, "Ana" }, new object[] { 2, "Luis" } };
				// Each row's first value is its key; the in-memory server replaces a stored row
				// that has the same key, so running this twice still leaves two rows.
				proveedor.AS_ApplyUpdates("CLIENTES", filas, 0, out int errores, ref ownerData);
				Console.WriteLine("AS_ApplyUpdates: " + errores + " errores");

				object parametros = DBNull.Value;
				// A count of -1 asks for every row.
				object registros = proveedor.AS_GetRecords("CLIENTES", -1, out int cantidad, 0, null, ref parametros, ref ownerData);
				Console.WriteLine("AS_GetRecords: " + cantidad + " filas");
				// The cast assumes the server returns an array of rows, each itself an object[].
				foreach (object[] fila in (object[])registros)
				{
					Console.WriteLine("  " + string.Join(", ", fila));
				}

				Console.WriteLine("BuscarFechaServidor: " + sesion.BuscarFechaServidor());

				int sql = sesion.EjecutarSQL(new object[] { "SELECT * FROM CLIENTES" }, out object resultado, out error);
				Console.WriteLine("EjecutarSQL: " + sql);
				foreach (object[] fila in (object[])resultado)
				{
					Console.WriteLine("  " + string.Join(", ", fila));
				}
			}
		}
	}
}
