/*
 * Declares the COM-visible contract, under a fixed Guid, that KNmPacir implements by forwarding
 * each call to a WCF service.
 */
using System;
using System.Runtime.InteropServices;

namespace KNmPacirBD
{
	[ComVisible(true)]
	[Guid("1DC66F8E-B1B4-4364-A68C-277A51CC637C")]
	public interface IKNmPacir
	{
		/// <summary>
		/// Must come first: it builds the channel every other member uses.
		/// </summary>
		void Set_Appserver(string pStServidor, string pStPuerto);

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
