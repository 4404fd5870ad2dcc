#pragma warning disable 1591

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="https://RenmeVio.Framework.SharedServices/CommonOperations", ConfigurationName="ICommonOperationsService")]
public interface ICommonOperationsService {
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/SelectEntities", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/SelectEntitiesResponse")]
    System.Data.DataSet SelectEntities(string rootEntity, System.Collections.Generic.Dictionary<string, object> parameters);
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/SelectFromView", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/SelectFromViewResponse")]
    System.Data.DataSet SelectFromView(string viewClassName, System.Collections.Generic.Dictionary<string, object> parameters);
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/Insert", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/InsertResponse")]
    int Insert(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/Delete", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/DeleteResponse")]
    int Delete(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/Update", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/UpdateResponse")]
    int Update(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/QueryDefaultFieldValues", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/QueryDefaultFieldValuesResponse")]
    System.Collections.Generic.Dictionary<string, object> QueryDefaultFieldValues(string entity, System.Collections.Generic.Dictionary<string, object> parameters);
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/GetEntityClass", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/GetEntityClassResponse")]
    ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.EntityClass GetEntityClass(string entityClassName);
    
    [System.ServiceModel.OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/GetViewClassInfo", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperationsService/GetViewClassInfoResponse")]
    ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewClass GetViewClassInfo(string viewClassInfo);
}

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices {
    using System;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataType", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public enum DataType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Integer,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        String,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HtmlText,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bool,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MultilineText,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Password,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldAccessType", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public enum FieldAccessType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReadOnly,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mandatory,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Optional,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReferenceType", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public enum ReferenceType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mandatory,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Optional,
    }
}

#pragma warning restore 1591
