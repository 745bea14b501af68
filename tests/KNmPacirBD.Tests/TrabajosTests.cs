/*
 * Calls each server operation through the logged-in client from PruebaConServidor. Every test gets
 * a fresh server, so no providers exist when it starts. Guardar stores two rows with keys 1 and 2.
 * Although the server returns null for that call, the test expects the client to return
 * DBNull.Value. Results are read back through Registros, which asks AS_GetRecords for every row.
 */
using System;
using Xunit;

namespace KNmPacirBD.Tests
{
	public class TrabajosTests : PruebaConServidor
	{
		/// <summary>
		/// The first value of each row is the key that AS_RowRequest and AS_DataRequest match
		/// against.
		/// </summary>
		private readonly object[] filas = { new object[] { 1, "Ana" }, new object[] { 2, "Luis" } };

		private object ownerData;

		private void Guardar(string proveedor)
		{
			Assert.Equal(DBNull.Value, cliente.AS_ApplyUpdates(proveedor, filas, 0, out int errores, ref ownerData));
			Assert.Equal(0, errores);
		}

		[Fact]
		public void AS_GetRecordsLeeLasFilasDeAS_ApplyUpdates()
		{
			Guardar("CLIENTES");
			object parametros = DBNull.Value;

			object registros = cliente.AS_GetRecords("CLIENTES", -1, out int cantidad, 0, null, ref parametros, ref ownerData);

			Assert.Equal(filas, registros);
			Assert.Equal(2, cantidad);
			// parametros goes in as DBNull.Value, and the client is expected to hand back an empty
			// string.
			Assert.Equal("", parametros);
		}

		[Fact]
		public void AS_GetProviderNamesDevuelveLosProveedores()
		{
			Guardar("CLIENTES");
			Guardar("PEDIDOS");

			// The server joins its provider names with commas, and the test expects them in the
			// order they were saved.
			Assert.Equal("CLIENTES,PEDIDOS", cliente.AS_GetProviderNames());
		}

		[Fact]
		public void AS_RowRequestDevuelveLaFilaDeLaClave()
		{
			Guardar("CLIENTES");

			// Key 2 matches filas[1], which is {2, "Luis"}.
			Assert.Equal(filas[1], cliente.AS_RowRequest("CLIENTES", 2, 0, ref ownerData));
		}

		[Fact]
		public void AS_DataRequestDevuelveLasFilasDeLasClaves()
		{
			Guardar("CLIENTES");

			Assert.Equal(new[] { filas[0] }, cliente.AS_DataRequest("CLIENTES", new object[] { 1 }));
			// DBNull.Value matches no key, so the result is an empty array.
			Assert.Empty((object[])cliente.AS_DataRequest("CLIENTES", DBNull.Value));
		}

		[Fact]
		public void AS_GetParamsDevuelveLosDeAS_Execute()
		{
			object parametros = new object[] { "desde", 10 };

			cliente.AS_Execute("CLIENTES", "UPDATE", ref parametros, ref ownerData);

			Assert.Equal(parametros, cliente.AS_GetParams("CLIENTES", ref ownerData));
		}

		[Fact]
		public void GenericDevuelveLoQueRecibe()
		{
			// Generic echoes its input and returns its length, which is 2 here.
			Assert.Equal(2, cliente.Generic(new object[] { "a", 7 }, out object salida));
			Assert.Equal(new object[] { "a", 7 }, salida);
		}

		[Fact]
		public void BuscarFechaServidorDevuelveLaFechaActual()
		{
			Assert.InRange(cliente.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		}

		[Fact]
		public void ActualizarSalidasGuardaLaSalidaDelPrograma()
		{
			cliente.ActualizarSalidas("NOMINA");

			// The server stores {code, current time} under SALIDAS, so only the code is checked.
			Assert.Equal("NOMINA", ((object[])Assert.Single(Registros("SALIDAS")))[0]);
		}

		[Fact]
		public void BuscarPathProgramaArregloDevuelveLosEjecutables()
		{
			cliente.BuscarPathProgramaArreglo(new object[] { "NOMINA", "CONTA" }, "/p", "A", "U1", out object salida);

			// Each program name gets ".exe " and then the parameters, for example "NOMINA" becomes
			// "NOMINA.exe /p".
			Assert.Equal(new object[] { "NOMINA.exe /p", "CONTA.exe /p" }, salida);
		}

		[Fact]
		public void GenerarRMTGuardaElRegistro()
		{
			Assert.Equal(0, cliente.GenerarRMT(filas[0]));
			Assert.Equal(new[] { filas[0] }, Registros("RMT"));
		}

		[Fact]
		public void AsignaEmpresaGuardaLaEmpresa()
		{
			cliente.AsignaEmpresa(new object[] { "E1", "Empresa uno" });

			// AsignaEmpresa replaces the EMPRESA provider with this single row.
			Assert.Equal(new object[] { new object[] { "E1", "Empresa uno" } }, Registros("EMPRESA"));
		}

		[Fact]
		public void EjecutarSQLDevuelveLasFilasOElError()
		{
			Guardar("CLIENTES");

			// The pattern ignores case, so lower-case "select" still matches. Any statement other
			// than SELECT * FROM name returns 1.
			Assert.Equal(0, cliente.EjecutarSQL(new object[] { "select * from CLIENTES" }, out object salida, out string error));
			Assert.Equal(filas, salida);
			Assert.Equal(1, cliente.EjecutarSQL(new object[] { "DELETE FROM CLIENTES" }, out salida, out error));
			Assert.Equal("Sentencia no soportada", error);
		}
	}
}
