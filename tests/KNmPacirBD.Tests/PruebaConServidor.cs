using System;
using System.Net;
using System.Net.Sockets;
using KNmPacirServer;

namespace KNmPacirBD.Tests
{
	/// <summary>
	/// Starts the stand-in application server on a free loopback port for each test, and a client
	/// that has called Set_Appserver and ProgramLogin on it.
	/// </summary>
	public abstract class PruebaConServidor : IDisposable
	{
		protected readonly string puerto = PuertoLibre();

		protected readonly ServidorKNmPacir servidor;

		protected readonly KNmPacir cliente;

		protected PruebaConServidor()
		{
			servidor = new ServidorKNmPacir(int.Parse(puerto));
			servidor.Iniciar();
			cliente = Conectar("clave", out int resultado, out string error);
		}

		public static string PuertoLibre()
		{
			TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
			libre.Start();
			int numero = ((IPEndPoint)libre.LocalEndpoint).Port;
			libre.Stop();
			return numero.ToString();
		}

		protected KNmPacir Conectar(string clave, out int resultado, out string error)
		{
			KNmPacir nuevo = new KNmPacir();
			nuevo.Set_Appserver("localhost", puerto);
			resultado = nuevo.ProgramLogin(new object[] { "usuario", clave }, out object salida, out error);
			return nuevo;
		}

		/// <summary>
		/// All the rows of a provider, through AS_GetRecords of the given client, else of cliente.
		/// </summary>
		protected object[] Registros(string proveedor, KNmPacir objeto = null)
		{
			object parametros = DBNull.Value;
			object ownerData = null;
			return (object[])(objeto ?? cliente).AS_GetRecords(proveedor, -1, out int cantidad, 0, null, ref parametros, ref ownerData);
		}

		protected void Reiniciar()
		{
			servidor.Detener();
			servidor.Iniciar();
		}

		public void Dispose()
		{
			servidor.Detener();
		}
	}
}
