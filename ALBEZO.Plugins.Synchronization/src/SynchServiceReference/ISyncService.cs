#pragma warning disable 1591

namespace ALBEZO.Plugins.Synchronization.SynchServiceReference {
    using ALBEZOWebLogger.SyncService.Contract;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SynchServiceReference.ISyncService")]
    public interface ISyncService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncService/ApplyClientChanges", ReplyAction="http://tempuri.org/ISyncService/ApplyClientChangesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ALBEZOWebLogger.SyncService.Contract.WCFServiceFault), Action="http://tempuri.org/ISyncService/ApplyClientChangesWCFServiceFaultFault", Name="WCFServiceFault", Namespace="http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract" +
            "")]
        void ApplyClientChanges(string alias, string syncPassword, ALBEZOWebLogger.SyncService.Contract.ChangeSet changeSetClient);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncService/CreateAccount", ReplyAction="http://tempuri.org/ISyncService/CreateAccountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ALBEZOWebLogger.SyncService.Contract.WCFServiceFault), Action="http://tempuri.org/ISyncService/CreateAccountWCFServiceFaultFault", Name="WCFServiceFault", Namespace="http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract" +
            "")]
        void CreateAccount(string alias, string password, long albezoInstallationDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncService/GetChangeSet", ReplyAction="http://tempuri.org/ISyncService/GetChangeSetResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ALBEZOWebLogger.SyncService.Contract.WCFServiceFault), Action="http://tempuri.org/ISyncService/GetChangeSetWCFServiceFaultFault", Name="WCFServiceFault", Namespace="http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract" +
            "")]
        ALBEZOWebLogger.SyncService.Contract.ChangeSet GetChangeSet(string alias, string syncPassword, long timestamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncService/IsAccountAvaliable", ReplyAction="http://tempuri.org/ISyncService/IsAccountAvaliableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ALBEZOWebLogger.SyncService.Contract.WCFServiceFault), Action="http://tempuri.org/ISyncService/IsAccountAvaliableWCFServiceFaultFault", Name="WCFServiceFault", Namespace="http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract" +
            "")]
        bool IsAccountAvaliable(string alias, string syncPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncService/GetAuthString", ReplyAction="http://tempuri.org/ISyncService/GetAuthStringResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ALBEZOWebLogger.SyncService.Contract.WCFServiceFault), Action="http://tempuri.org/ISyncService/GetAuthStringWCFServiceFaultFault", Name="WCFServiceFault", Namespace="http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract" +
            "")]
        string GetAuthString(string alias, string aliasPassword, System.Guid userRowId);
    }
}

#pragma warning restore 1591
