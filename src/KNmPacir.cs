/*
 * Bridges COM clients to a session-based WCF service: each public method passes its arguments to
 * the channel in com and turns service faults and other errors into COMException. Set_Appserver
 * must run first, since it stores server and port and builds the channel; ProgramLogin then sends
 * the login data and keeps it in g_data_in. On a communication error or timeout, several methods
 * call InicializaServer, which rebuilds the channel from the stored address and logs in again with
 * the saved data, and then repeat their call once. Dispose closes the channel, or aborts it if it
 * has faulted.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Midas;

namespace KNmPacirBD
{
	/// <summary>
	/// The fixed Guid, ProgId and AutoDual class interface are what registered COM clients bind to,
	/// so changing them breaks those clients.
	/// </summary>
	[ComVisible(true)]
	[Guid("143D8B96-265B-435A-92E7-3BF1CC299D65")]
	[ProgId("KNmPacirBD.KNmPacir")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class KNmPacir : IKNmPacir, IAppServer, IDisposable
	{
		/// <summary>
		/// Null until Set_Appserver runs; a call made earlier throws NullReferenceException inside
		/// its try, which the general catch turns into COMException.
		/// </summary>
		private ServiceReference.IKNmPacirWCF com;

		/// <summary>
		/// Fixed user-facing text appended to the exception type name when a timeout or
		/// communication error is reported instead of retried.
		/// </summary>
		private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

		/// <summary>
		/// Login input from the last ProgramLogin call, resent by InicializaServer when it logs in
		/// again.
		/// </summary>
		private object g_data_in;

		/// <summary>
		/// This field and g_Txterror receive the re-login output in InicializaServer; the error
		/// text is used to build the exception there.
		/// </summary>
		private object g_data_out;

		private string g_Txterror;

		/// <summary>
		/// Address kept by Set_Appserver so InicializaServer can rebuild the channel after a
		/// failure.
		/// </summary>
		private string g_servidor;

		private string g_puerto;

		/// <summary>
		/// Retries once, after InicializaServer, on a communication error or timeout; an exception
		/// thrown during the retry is not handled by the sibling catch clauses and reaches the
		/// caller unconverted.
		/// </summary>
		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			try
			{
				object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				// A null result is replaced by DBNull.Value so the COM caller receives a null
				// variant rather than an empty one.
				if (result == null)
				{
					return DBNull.Value;
				}
				return result;
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				if (result == null)
				{
					return DBNull.Value;
				}
				return result;
			}
			catch (TimeoutException)
			{
				InicializaServer();
				object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				if (result == null)
				{
					return DBNull.Value;
				}
				return result;
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		/// <summary>
		/// Normalises COM inputs before the call, because the contract takes a non-null command
		/// text and an object[] of parameters; like AS_ApplyUpdates it retries once on a
		/// communication error or timeout.
		/// </summary>
		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
		{
			if (CommandText == null)
			{
				CommandText = "";
			}
			if (Params is DBNull)
			{
				Params = "";
			}
			// A non-array value is wrapped: Params = 5 becomes { 5 }, and a DBNull, already set to
			// "", becomes { "" }.
			object[] arrParams = (Params is object[]) ? (object[])Params : new object[] { Params };
			try
			{
				object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
				// Params is reset to "" after the call. The array the server hands back in arrParams
				// is never copied to the caller.
				Params = "";
				return result;
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
				Params = "";
				return result;
			}
			catch (TimeoutException)
			{
				InicializaServer();
				object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
				Params = "";
				return result;
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		/// <summary>
		/// Retries once only on a communication error; a timeout is reported with Message instead.
		/// AS_GetProviderNames, AS_GetParams and AS_RowRequest follow the same scheme.
		/// </summary>
		public object AS_DataRequest(string ProviderName, object Data)
		{
			// DBNull becomes { "" }; any other non-array value fails the cast here, outside the
			// try, so it escapes as InvalidCastException rather than COMException.
			object[] arrData = (Data is DBNull) ? new object[] { "" } : (object[])Data;
			try
			{
				return com.AS_DataRequest(ProviderName, arrData);
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				return com.AS_DataRequest(ProviderName, arrData);
			}
			catch (TimeoutException e)
			{
				throw new COMException(e.GetType().FullName + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		public object AS_GetProviderNames()
		{
			try
			{
				return com.AS_GetProviderNames();
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				return com.AS_GetProviderNames();
			}
			catch (TimeoutException e)
			{
				throw new COMException(e.GetType().FullName + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			try
			{
				return com.AS_GetParams(ProviderName, ref OwnerData);
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				return com.AS_GetParams(ProviderName, ref OwnerData);
			}
			catch (TimeoutException e)
			{
				throw new COMException(e.GetType().FullName + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			try
			{
				return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
			}
			catch (TimeoutException e)
			{
				throw new COMException(e.GetType().FullName + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		/// <summary>
		/// Never retries: a communication error is passed on with its own message and a timeout
		/// with Message.
		/// </summary>
		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			try
			{
				com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException ex2)
			{
				throw new COMException(ex2.Message);
			}
			catch (TimeoutException e)
			{
				throw new COMException(e.GetType().FullName + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		/// <summary>
		/// Returns the service's result code; InicializaServer treats 1 as a failed login. On a
		/// communication error or timeout it does not throw but returns 0 with p_data_out = 0 and
		/// the exception message in p_txtError, so callers must check that text as well.
		/// </summary>
		public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
		{
			try
			{
				// Saved before the call, so even a failed login leaves this input for
				// InicializaServer to resend.
				g_data_in = p_data_in;
				int result = com.ProgramLogin((object[])p_data_in, out var pDataOUT, out p_txtError);
				p_data_out = pDataOUT;
				return result;
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException ex3)
			{
				p_data_out = 0;
				p_txtError = ex3.Message;
				return 0;
			}
			catch (TimeoutException ex5)
			{
				p_data_out = 0;
				p_txtError = ex5.Message;
				return 0;
			}
			catch (Exception ex7)
			{
				throw new COMException(ex7.Message);
			}
		}

		/// <summary>
		/// DBNull input becomes { "" } as in AS_DataRequest; communication errors and timeouts are
		/// not retried but reported with Message.
		/// </summary>
		public int Generic(object pDataIN, out object pDataOUT)
		{
			object[] arrDataIN = (pDataIN is DBNull) ? new object[] { "" } : (object[])pDataIN;
			try
			{
				int result = com.Generic(arrDataIN, out var pDataOUT2);
				pDataOUT = pDataOUT2;
				return result;
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException e)
			{
				throw new COMException(e.GetType().FullName + Message);
			}
			catch (TimeoutException e2)
			{
				throw new COMException(e2.GetType().FullName + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + ex4.Message);
			}
		}

		/// <summary>
		/// This and the next four methods never retry; errors are reported as the exception type
		/// name, two spaces, and Message or the exception's own message.
		/// </summary>
		public DateTime BuscarFechaServidor()
		{
			try
			{
				return com.BuscarFechaServidor();
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException e)
			{
				throw new COMException(e.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException e2)
			{
				throw new COMException(e2.GetType().FullName + "  " + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + "  " + ex4.Message);
			}
		}

		public void ActualizarSalidas(string pStCodProg)
		{
			try
			{
				com.ActualizarSalidas(pStCodProg);
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException e)
			{
				throw new COMException(e.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException e2)
			{
				throw new COMException(e2.GetType().FullName + "  " + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + "  " + ex4.Message);
			}
		}

		public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
		{
			try
			{
				// The cast to object[] sits inside the try, so a wrong input type is reported as a
				// COMException, as in GenerarRMT and AsignaEmpresa.
				com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out var pDataOUT2);
				pDataOUT = pDataOUT2;
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException e)
			{
				throw new COMException(e.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException e2)
			{
				throw new COMException(e2.GetType().FullName + "  " + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + "  " + ex4.Message);
			}
		}

		public int GenerarRMT(object pDataIN)
		{
			try
			{
				return com.GenerarRMT((object[])pDataIN);
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException e)
			{
				throw new COMException(e.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException e2)
			{
				throw new COMException(e2.GetType().FullName + "  " + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + "  " + ex4.Message);
			}
		}

		public void AsignaEmpresa(object pDataIN)
		{
			try
			{
				com.AsignaEmpresa((object[])pDataIN);
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException e)
			{
				throw new COMException(e.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException e2)
			{
				throw new COMException(e2.GetType().FullName + "  " + Message);
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + "  " + ex4.Message);
			}
		}

		/// <summary>
		/// Retries once after InicializaServer on a communication error or timeout, like
		/// AS_ApplyUpdates; pStError carries the service's error text.
		/// </summary>
		public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
		{
			try
			{
				int result = com.EjecutarSQL((object[])pDataIN, out var pDataOUT2, out pStError);
				pDataOUT = pDataOUT2;
				return result;
			}
			catch (FaultException ex)
			{
				throw new COMException(ex.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				int result = com.EjecutarSQL((object[])pDataIN, out var pDataOUT2, out pStError);
				pDataOUT = pDataOUT2;
				return result;
			}
			catch (TimeoutException)
			{
				InicializaServer();
				int result = com.EjecutarSQL((object[])pDataIN, out var pDataOUT2, out pStError);
				pDataOUT = pDataOUT2;
				return result;
			}
			catch (Exception ex4)
			{
				throw new COMException(ex4.GetType().FullName + "  " + ex4.Message);
			}
		}

		/// <summary>
		/// Rebuilds the channel from g_servidor and g_puerto, then logs in again with g_data_in.
		/// Only a result of 1 throws; if the login itself hits a communication error it returns 0,
		/// so the caller goes on to its retry on the new channel.
		/// </summary>
		private void InicializaServer()
		{
			Set_Appserver(g_servidor, g_puerto);
			if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
			{
				throw new COMException(g_Txterror);
			}
		}

		public void Set_Appserver(string pStServidor, string pStPuerto)
		{
			g_servidor = pStServidor;
			g_puerto = pStPuerto;
			// The channel being replaced, often faulted, is aborted so its resources are released.
			if (com != null)
			{
				((IClientChannel)com).Abort();
			}
			// ServiceWrapper builds the new channel from the server and port; every later call,
			// including retries, goes through it.
			com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKNmPacirWCF>(pStServidor, pStPuerto).Channel;
		}

		private void OnChannelFaulted(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Close on a faulted WCF channel throws, so a faulted channel is aborted; otherwise Close
		/// ends the service session in order.
		/// </summary>
		public void Dispose()
		{
			if (com != null)
			{
				if (((IClientChannel)com).State == CommunicationState.Faulted)
				{
					((IClientChannel)com).Abort();
				}
				else
				{
					((IClientChannel)com).Close();
				}
			}
		}
	}
}
