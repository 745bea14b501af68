// Stand-in: the application server that KNmPacirBD calls. It serves the contract
// ServiceReference.IKNmPacirWCF over net.tcp on 127.0.0.1 and keeps its providers in memory.
using System;
using System.Threading;

namespace KNmPacirServer
{
	public class Program
	{
		/// <summary>
		/// Listens on 127.0.0.1 at the port given as the first argument until the process is stopped.
		/// </summary>
		public static void Main(string[] args)
		{
			int puerto = int.Parse(args[0]);
			new ServidorKNmPacir(puerto).Iniciar();
			Console.WriteLine("Servidor KNmPacir escuchando en 127.0.0.1:" + puerto);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
