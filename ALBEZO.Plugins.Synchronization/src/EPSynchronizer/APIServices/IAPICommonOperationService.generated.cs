#pragma warning disable 1591

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.APIServices
{
    using ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices;
    
    
    /// <summary>
    /// ReferenceType
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReferenceType", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public enum ReferenceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mandatory = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Optional = 1,
    }
    
    /// <summary>
    /// IAPICommonOperationService
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://RenmeVio.Framework.SharedServices/CommonOperations", ConfigurationName="APIService.IAPICommonOperationService")]
    public interface IAPICommonOperationService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/Login", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/LoginResponse")]
        bool Login(string username, string password, bool isPersistent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/SelectEntities", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/SelectEntitiesResponse")]
        EPDataTable SelectEntities(string rootEntity, System.Collections.Generic.Dictionary<string, object> parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/SelectFromView", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/SelectFromViewResponse")]
        EPDataTable SelectFromView(string viewClassName, System.Collections.Generic.Dictionary<string, object> parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/Insert", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/InsertResponse")]
        int Insert(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/Delete", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/DeleteResponse")]
        int Delete(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/Update", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/UpdateResponse")]
        int Update(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/QueryDefaultFieldValues", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/QueryDefaultFieldValuesResponse")]
        System.Collections.Generic.Dictionary<string, object> QueryDefaultFieldValues(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/GetEntityClass", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/GetEntityClassResponse")]
        ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.EntityClass GetEntityClass(string entityClassName);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/GetViewClassInfo", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/IAPICommonOperationSer" +
            "vice/GetViewClassInfoResponse")]
        ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewClass GetViewClassInfo(string viewClassInfo);
    }
}

#pragma warning restore 1591
