namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices {
    
    
    /// <summary>
    /// The entity class description that GetEntityClass answers; nothing here reads its members.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityClass", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class EntityClass : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
}
