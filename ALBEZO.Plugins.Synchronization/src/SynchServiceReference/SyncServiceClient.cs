#pragma warning disable 1591

namespace ALBEZO.Plugins.Synchronization.SynchServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISyncServiceChannel : ALBEZO.Plugins.Synchronization.SynchServiceReference.ISyncService, System.ServiceModel.IClientChannel {
    }
    
    /// <summary>
    /// WCF client of the WebLogger sync service; its endpoint is the client endpoint of
    /// contract SynchServiceReference.ISyncService in ALBEZO.exe.config.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SyncServiceClient : System.ServiceModel.ClientBase<ALBEZO.Plugins.Synchronization.SynchServiceReference.ISyncService>, ALBEZO.Plugins.Synchronization.SynchServiceReference.ISyncService {
        
        /// <summary>
        /// The endpoint of the contract in the configuration file, read here: Mono's own lookup
        /// scans the types of every loaded assembly and fails on one it cannot fully load.
        /// </summary>
        public SyncServiceClient() : 
                this(ConfiguredBinding(ConfiguredEndpoint()), new System.ServiceModel.EndpointAddress(ConfiguredEndpoint().Address)) {
        }
        
        public SyncServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SyncServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        private static System.ServiceModel.Configuration.ChannelEndpointElement ConfiguredEndpoint() {
            System.ServiceModel.Configuration.ClientSection client = (System.ServiceModel.Configuration.ClientSection)System.Configuration.ConfigurationManager.GetSection("system.serviceModel/client");
            foreach (System.ServiceModel.Configuration.ChannelEndpointElement endpoint in client.Endpoints) {
                if (endpoint.Contract == "SynchServiceReference.ISyncService") {
                    return endpoint;
                }
            }
            throw new System.InvalidOperationException("No endpoint of contract SynchServiceReference.ISyncService in the configuration file");
        }
        
        private static System.ServiceModel.Channels.Binding ConfiguredBinding(System.ServiceModel.Configuration.ChannelEndpointElement endpoint) {
            return string.IsNullOrEmpty(endpoint.BindingConfiguration)
                ? new System.ServiceModel.BasicHttpBinding()
                : new System.ServiceModel.BasicHttpBinding(endpoint.BindingConfiguration);
        }
        
        public void ApplyClientChanges(string alias, string syncPassword, ALBEZOWebLogger.SyncService.Contract.ChangeSet changeSetClient) {
            base.Channel.ApplyClientChanges(alias, syncPassword, changeSetClient);
        }
        
        public void CreateAccount(string alias, string password, long albezoInstallationDate) {
            base.Channel.CreateAccount(alias, password, albezoInstallationDate);
        }
        
        public ALBEZOWebLogger.SyncService.Contract.ChangeSet GetChangeSet(string alias, string syncPassword, long timestamp) {
            return base.Channel.GetChangeSet(alias, syncPassword, timestamp);
        }
        
        public bool IsAccountAvaliable(string alias, string syncPassword) {
            return base.Channel.IsAccountAvaliable(alias, syncPassword);
        }
        
        public string GetAuthString(string alias, string aliasPassword, System.Guid userRowId) {
            return base.Channel.GetAuthString(alias, aliasPassword, userRowId);
        }
    }
}

#pragma warning restore 1591
