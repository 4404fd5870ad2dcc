namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.APIServices {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ViewField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NotNullFlagField))]
    public class ViewField : FieldClass {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DefaultVisibilityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EntityClassNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ForceSelectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeInCustomFiltersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCustomizableField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DefaultVisibility {
            get {
                return this.DefaultVisibilityField;
            }
            set {
                if ((this.DefaultVisibilityField.Equals(value) != true)) {
                    this.DefaultVisibilityField = value;
                    this.RaisePropertyChanged("DefaultVisibility");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enable {
            get {
                return this.EnableField;
            }
            set {
                if ((this.EnableField.Equals(value) != true)) {
                    this.EnableField = value;
                    this.RaisePropertyChanged("Enable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityClassName {
            get {
                return this.EntityClassNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EntityClassNameField, value) != true)) {
                    this.EntityClassNameField = value;
                    this.RaisePropertyChanged("EntityClassName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ForceSelect {
            get {
                return this.ForceSelectField;
            }
            set {
                if ((this.ForceSelectField.Equals(value) != true)) {
                    this.ForceSelectField = value;
                    this.RaisePropertyChanged("ForceSelect");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeInCustomFilters {
            get {
                return this.IncludeInCustomFiltersField;
            }
            set {
                if ((this.IncludeInCustomFiltersField.Equals(value) != true)) {
                    this.IncludeInCustomFiltersField = value;
                    this.RaisePropertyChanged("IncludeInCustomFilters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCustomizable {
            get {
                return this.IsCustomizableField;
            }
            set {
                if ((this.IsCustomizableField.Equals(value) != true)) {
                    this.IsCustomizableField = value;
                    this.RaisePropertyChanged("IsCustomizable");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="NotNullFlagField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class NotNullFlagField : ViewField {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ViewClass", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class ViewClass : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AdditionalPermissionsRequiredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomFieldsInclude[] CustomFieldsIncludesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ViewFilter[] FiltersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HierarchicalStoredProcedureNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NotNullFlagField[] NotNullFlagFieldsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RootEntityClassNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SelectDistinctRowsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StoredProcedureNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TableFunctionNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] TableFunctionParametersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ViewField[] ViewFieldsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AdditionalPermissionsRequired {
            get {
                return this.AdditionalPermissionsRequiredField;
            }
            set {
                if ((this.AdditionalPermissionsRequiredField.Equals(value) != true)) {
                    this.AdditionalPermissionsRequiredField = value;
                    this.RaisePropertyChanged("AdditionalPermissionsRequired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomFieldsInclude[] CustomFieldsIncludes {
            get {
                return this.CustomFieldsIncludesField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomFieldsIncludesField, value) != true)) {
                    this.CustomFieldsIncludesField = value;
                    this.RaisePropertyChanged("CustomFieldsIncludes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ViewFilter[] Filters {
            get {
                return this.FiltersField;
            }
            set {
                if ((object.ReferenceEquals(this.FiltersField, value) != true)) {
                    this.FiltersField = value;
                    this.RaisePropertyChanged("Filters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HierarchicalStoredProcedureName {
            get {
                return this.HierarchicalStoredProcedureNameField;
            }
            set {
                if ((object.ReferenceEquals(this.HierarchicalStoredProcedureNameField, value) != true)) {
                    this.HierarchicalStoredProcedureNameField = value;
                    this.RaisePropertyChanged("HierarchicalStoredProcedureName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NotNullFlagField[] NotNullFlagFields {
            get {
                return this.NotNullFlagFieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.NotNullFlagFieldsField, value) != true)) {
                    this.NotNullFlagFieldsField = value;
                    this.RaisePropertyChanged("NotNullFlagFields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RootEntityClassName {
            get {
                return this.RootEntityClassNameField;
            }
            set {
                if ((object.ReferenceEquals(this.RootEntityClassNameField, value) != true)) {
                    this.RootEntityClassNameField = value;
                    this.RaisePropertyChanged("RootEntityClassName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SelectDistinctRows {
            get {
                return this.SelectDistinctRowsField;
            }
            set {
                if ((this.SelectDistinctRowsField.Equals(value) != true)) {
                    this.SelectDistinctRowsField = value;
                    this.RaisePropertyChanged("SelectDistinctRows");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoredProcedureName {
            get {
                return this.StoredProcedureNameField;
            }
            set {
                if ((object.ReferenceEquals(this.StoredProcedureNameField, value) != true)) {
                    this.StoredProcedureNameField = value;
                    this.RaisePropertyChanged("StoredProcedureName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TableFunctionName {
            get {
                return this.TableFunctionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TableFunctionNameField, value) != true)) {
                    this.TableFunctionNameField = value;
                    this.RaisePropertyChanged("TableFunctionName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] TableFunctionParameters {
            get {
                return this.TableFunctionParametersField;
            }
            set {
                if ((object.ReferenceEquals(this.TableFunctionParametersField, value) != true)) {
                    this.TableFunctionParametersField = value;
                    this.RaisePropertyChanged("TableFunctionParameters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ViewField[] ViewFields {
            get {
                return this.ViewFieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.ViewFieldsField, value) != true)) {
                    this.ViewFieldsField = value;
                    this.RaisePropertyChanged("ViewFields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
