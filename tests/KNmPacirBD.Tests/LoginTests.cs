using System.Net;
using System.Net.Sockets;
using Xunit;

namespace KNmPacirBD.Tests
{
	public class LoginTests
	{
		[Fact]
		public void ProgramLoginSinServidorDevuelveCeroConElError()
		{
			TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
			libre.Start();
			int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
			libre.Stop();
			KNmPacir cliente = new KNmPacir();
			cliente.Set_Appserver("localhost", puerto.ToString());

			int resultado = cliente.ProgramLogin(new object[] { "usuario", "clave" }, out object salida, out string error);

			Assert.Equal(0, resultado);
			Assert.Equal(0, salida);
			Assert.False(string.IsNullOrEmpty(error));
		}
	}
}
