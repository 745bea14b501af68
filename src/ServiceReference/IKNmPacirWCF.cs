#pragma warning disable CS3008, CS0219, CS0168, CS0116, CS0436, CS8625, CS3001, CS3002, CS1591, CS8603, CS0169, CS8618, CS8629, CS3009, CS8604, CS0108, CS3003, CS8600, CS8632, CS8602, CS3021, CS8509, CS8524, CS8321, CS8974, CS0162, CS1998, CS0067, CS0105, CS0164, CS1570, CS1572, CS1573, CS0104, CS0649, CS0168, CS0109, SYSLIB0011, ASP0019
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
