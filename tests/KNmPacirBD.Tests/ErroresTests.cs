/*
 * Checks how failures reach the caller: the text of a server fault becomes the Message of a
 * COMException. Reiniciar stops the listener, which drops every open connection, and then listens
 * again. Provider rows belong to the listener, so they outlive that restart. After a dropped
 * connection, AS_ApplyUpdates, AS_GetRecords and EjecutarSQL are expected to succeed, while
 * AS_Execute and Generic are expected to throw.
 */
using System.Runtime.InteropServices;
using Xunit;

namespace KNmPacirBD.Tests
{
	public class ErroresTests : PruebaConServidor
	{
		private object ownerData;

		[Fact]
		public void UnFalloDelServidorLlegaComoCOMException()
		{
			// This client never logs in, so the server rejects the call before invoking it.
			KNmPacir sinLogin = new KNmPacir();
			sinLogin.Set_Appserver("localhost", puerto);

			Assert.Equal("Sesion no iniciada", Assert.Throws<COMException>(() => sinLogin.BuscarFechaServidor()).Message);
		}

		[Fact]
		public void TrasPerderLaConexionReintentanSoloLasLlamadasQueReconectan()
		{
			object[] filas = { new object[] { 1, "Ana" } };
			// Each Reiniciar means the next call meets a dropped connection.
			Reiniciar();
			cliente.AS_ApplyUpdates("CLIENTES", filas, 0, out int errores, ref ownerData);
			Reiniciar();
			Assert.Equal(filas, Registros("CLIENTES"));
			Reiniciar();
			Assert.Equal(0, cliente.EjecutarSQL(new object[] { "SELECT * FROM CLIENTES" }, out object salida, out string error));
			Assert.Equal(filas, salida);

			Reiniciar();
			object parametros = null;
			Assert.Throws<COMException>(() => cliente.AS_Execute("CLIENTES", "UPDATE", ref parametros, ref ownerData));
			Reiniciar();
			Assert.Throws<COMException>(() => cliente.Generic(filas, out salida));
		}

		[Fact]
		public void SiElServidorRechazaElNuevoLoginLaLlamadaFallaConSuTexto()
		{
			// The empty password makes the server refuse the login, and after the restart the test
			// expects that refusal text on the exception.
			KNmPacir sinClave = Conectar("", out int resultado, out string error);
			Reiniciar();

			Assert.Equal("Usuario o clave vacios", Assert.Throws<COMException>(() => Registros("CLIENTES", sinClave)).Message);
		}

		[Fact]
		public void DisposeCierraElCanal()
		{
			// After Dispose, any call is expected to throw.
			cliente.Dispose();

			Assert.Throws<COMException>(() => cliente.BuscarFechaServidor());
		}
	}
}
