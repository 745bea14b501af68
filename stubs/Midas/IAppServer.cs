// Stand-in: the COM interface IAppServer of the Midas type library, which a DataSnap client
// dataset calls. No registry serves that type library, so only the seven members that
// KNmPacirBD.KNmPacir implements are declared here, with the same signatures.
namespace Midas
{
	/// <summary>
	/// Provider calls that a DataSnap client dataset makes on its application server.
	/// </summary>
	public interface IAppServer
	{
		object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

		object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData);

		object AS_DataRequest(string ProviderName, object Data);

		object AS_GetProviderNames();

		object AS_GetParams(string ProviderName, ref object OwnerData);

		object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

		void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
	}
}
