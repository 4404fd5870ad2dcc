namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.APIServices {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReferenceEntityClassField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class ReferenceEntityClassField : FieldClass {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdditionalJoinConditionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReferenceType ReferenceTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferencedEntityNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseForJoinField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalJoinConditions {
            get {
                return this.AdditionalJoinConditionsField;
            }
            set {
                if ((object.ReferenceEquals(this.AdditionalJoinConditionsField, value) != true)) {
                    this.AdditionalJoinConditionsField = value;
                    this.RaisePropertyChanged("AdditionalJoinConditions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReferenceType ReferenceType {
            get {
                return this.ReferenceTypeField;
            }
            set {
                if ((this.ReferenceTypeField.Equals(value) != true)) {
                    this.ReferenceTypeField = value;
                    this.RaisePropertyChanged("ReferenceType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReferencedEntityName {
            get {
                return this.ReferencedEntityNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferencedEntityNameField, value) != true)) {
                    this.ReferencedEntityNameField = value;
                    this.RaisePropertyChanged("ReferencedEntityName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseForJoin {
            get {
                return this.UseForJoinField;
            }
            set {
                if ((this.UseForJoinField.Equals(value) != true)) {
                    this.UseForJoinField = value;
                    this.RaisePropertyChanged("UseForJoin");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SimpleEntityClassField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class SimpleEntityClassField : FieldClass {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FieldAccessType AccessTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldAccessType AccessType {
            get {
                return this.AccessTypeField;
            }
            set {
                if ((this.AccessTypeField.Equals(value) != true)) {
                    this.AccessTypeField = value;
                    this.RaisePropertyChanged("AccessType");
                }
            }
        }
    }
}
