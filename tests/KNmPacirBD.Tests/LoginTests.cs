/*
 * Checks ProgramLogin's result codes. With nothing listening, the test expects 0, an out value of
 * 0 and some error text. With an empty password, it expects 1 and the server's text.
 */
using Xunit;

namespace KNmPacirBD.Tests
{
	public class LoginTests : PruebaConServidor
	{
		[Fact]
		public void ProgramLoginSinServidorDevuelveCeroConElError()
		{
			KNmPacir sinServidor = new KNmPacir();
			// The port was free moments earlier, so nothing is expected to answer there.
			sinServidor.Set_Appserver("localhost", PuertoLibre());

			int resultado = sinServidor.ProgramLogin(new object[] { "usuario", "clave" }, out object salida, out string error);

			Assert.Equal(0, resultado);
			Assert.Equal(0, salida);
			Assert.False(string.IsNullOrEmpty(error));
		}

		[Fact]
		public void ProgramLoginConClaveVaciaDevuelveUnoConElTextoDelServidor()
		{
			Conectar("", out int resultado, out string error);

			Assert.Equal(1, resultado);
			Assert.Equal("Usuario o clave vacios", error);
		}
	}
}
