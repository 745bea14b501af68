#pragma warning disable CS3008, CS0219, CS0168, CS0116, CS0436, CS8625, CS3001, CS3002, CS1591, CS8603, CS0169, CS8618, CS8629, CS3009, CS8604, CS0108, CS3003, CS8600, CS8632, CS8602, CS3021, CS8509, CS8524, CS8321, CS8974, CS0162, CS1998, CS0067, CS0105, CS0164, CS1570, CS1572, CS1573, CS0104, CS0649, CS0168, CS0109, SYSLIB0011, ASP0019
using System;
using System.Runtime.InteropServices;

namespace KNmPacirBD
{
	/// <summary>
	/// COM interface exposing the session and utility calls. Set_Appserver must be called first,
	/// then ProgramLogin, before any other member.
	/// </summary>
	[ComVisible(true)]
	[Guid("1DC66F8E-B1B4-4364-A68C-277A51CC637C")]
	public interface IKNmPacir
	{
		void Set_Appserver(string valueA, string valueB);

		int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

		int Generic(object pDataIN, out object pDataOUT);

		DateTime BuscarFechaServidor();

		void ActualizarSalidas(string pStCodProg);

		void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

		int GenerarRMT(object pDataIN);

		void AsignaEmpresa(object pDataIN);

		int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
	}
}
