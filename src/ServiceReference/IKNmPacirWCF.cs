using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace KNmPacirBD.ServiceReference {
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmPacirWCF", SessionMode=SessionMode.Required)]
    public interface IKNmPacirWCF {
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmPacirWCF/AS_ApplyUpdatesResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmPacirWCF/AS_GetRecordsResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmPacirWCF/AS_DataRequestResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmPacirWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AS_GetParams", ReplyAction="http://kactus/IKNmPacirWCF/AS_GetParamsResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmPacirWCF/AS_RowRequestResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AS_Execute", ReplyAction="http://kactus/IKNmPacirWCF/AS_ExecuteResponse")]
        [ServiceKnownType(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/ProgramLogin", ReplyAction="http://kactus/IKNmPacirWCF/ProgramLoginResponse")]
        [ServiceKnownType(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/Generic", ReplyAction="http://kactus/IKNmPacirWCF/GenericResponse")]
        [ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmPacirWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmPacirWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmPacirWCF/BuscarPathProgramaArregloResponse")]
        [ServiceKnownType(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/GenerarRMT", ReplyAction="http://kactus/IKNmPacirWCF/GenerarRMTResponse")]
        [ServiceKnownType(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmPacirWCF/AsignaEmpresaResponse")]
        [ServiceKnownType(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [OperationContract(Action="http://kactus/IKNmPacirWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmPacirWCF/EjecutarSQLResponse")]
        [ServiceKnownType(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
