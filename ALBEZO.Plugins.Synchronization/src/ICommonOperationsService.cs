using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ServiceModel;
using System.Security.Authentication;

[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[ServiceContractAttribute(Namespace="https://RenmeVio.Framework.SharedServices/CommonOperations", ConfigurationName="ICommonOperationsService")]
public interface ICommonOperationsService
{
    
    [OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/SelectEntities", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/SelectEntitiesResponse")]
    DataSet SelectEntities(string rootEntity, Dictionary<string, object> parameters);
     
    [OperationContractAttribute(Action = "https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/SelectFromView", ReplyAction = "https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/SelectFromViewResponse")]
    System.Data.DataSet SelectFromView(string viewClassName, System.Collections.Generic.Dictionary<string, object> parameters);
    
    [OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/Insert", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/InsertResponse")]
    int Insert(string entity, Dictionary<string, object> parameters);
    
    [OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/Delete", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/DeleteResponse")]
    int Delete(string entity, Dictionary<string, object> parameters);
    
    [OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/Update", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/UpdateResponse")]
    int Update(string entity, Dictionary<string, object> parameters);
    
    [OperationContractAttribute(Action="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/QueryDefaultFieldValues", ReplyAction="https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/QueryDefaultFieldValuesResponse")]
    Dictionary<string, object> QueryDefaultFieldValues(string entity, Dictionary<string, object> parameters);


    [OperationContractAttribute(Action = "https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/GetEntityClass", ReplyAction = "https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/GetEntityClassResponse")]
    ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.EntityClass GetEntityClass(string entityClassName);

    [OperationContractAttribute(Action = "https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/GetViewClassInfo", ReplyAction = "https://RenmeVio.Framework.SharedServices/CommonOperations/ICommonOperation" +
        "sService/GetViewClassInfoResponse")]
    ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewClass GetViewClassInfo(string viewClassInfo);
}
