namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldClass", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.SimpleEntityClassField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.NotNullFlagField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ReferenceEntityClassField))]
    public class FieldClass : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.Descriptors.FieldDescriptor DescriptorField;
        
        private string ExpressionField;
        
        private string NameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.Descriptors.FieldDescriptor Descriptor {
            get {
                return this.DescriptorField;
            }
            set {
                this.DescriptorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Expression {
            get {
                return this.ExpressionField;
            }
            set {
                this.ExpressionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReferenceEntityClassField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class ReferenceEntityClassField : ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.FieldClass {
        
        private ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ReferenceType ReferenceTypeField;
        
        private string ReferencedEntityNameField;
        
        private bool UseForJoinField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ReferenceType ReferenceType {
            get {
                return this.ReferenceTypeField;
            }
            set {
                this.ReferenceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReferencedEntityName {
            get {
                return this.ReferencedEntityNameField;
            }
            set {
                this.ReferencedEntityNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseForJoin {
            get {
                return this.UseForJoinField;
            }
            set {
                this.UseForJoinField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SimpleEntityClassField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class SimpleEntityClassField : ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.FieldClass {
        
        private ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.FieldAccessType AccessTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.FieldAccessType AccessType {
            get {
                return this.AccessTypeField;
            }
            set {
                this.AccessTypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ViewField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.NotNullFlagField))]
    public class ViewField : ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.FieldClass {
        
        private bool DefaultVisibilityField;
        
        private bool EnableField;
        
        private string EntityClassNameField;
        
        private bool ForceSelectField;
        
        private bool IsCustomizableField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DefaultVisibility {
            get {
                return this.DefaultVisibilityField;
            }
            set {
                this.DefaultVisibilityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enable {
            get {
                return this.EnableField;
            }
            set {
                this.EnableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityClassName {
            get {
                return this.EntityClassNameField;
            }
            set {
                this.EntityClassNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ForceSelect {
            get {
                return this.ForceSelectField;
            }
            set {
                this.ForceSelectField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCustomizable {
            get {
                return this.IsCustomizableField;
            }
            set {
                this.IsCustomizableField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NotNullFlagField", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class NotNullFlagField : ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewField {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ViewClass", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class ViewClass : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.CustomFieldsInclude[] CustomFieldsIncludesField;
        
        private ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewFilter[] FiltersField;
        
        private string HierarchicalStoredProcedureNameField;
        
        private ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.NotNullFlagField[] NotNullFlagFieldsField;
        
        private string RootEntityClassNameField;
        
        private bool SelectDistinctRowsField;
        
        private string StoredProcedureNameField;
        
        private string TableFunctionNameField;
        
        private string[] TableFunctionParametersField;
        
        private ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewField[] ViewFieldsField;
        
        private string nameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.CustomFieldsInclude[] CustomFieldsIncludes {
            get {
                return this.CustomFieldsIncludesField;
            }
            set {
                this.CustomFieldsIncludesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewFilter[] Filters {
            get {
                return this.FiltersField;
            }
            set {
                this.FiltersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HierarchicalStoredProcedureName {
            get {
                return this.HierarchicalStoredProcedureNameField;
            }
            set {
                this.HierarchicalStoredProcedureNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.NotNullFlagField[] NotNullFlagFields {
            get {
                return this.NotNullFlagFieldsField;
            }
            set {
                this.NotNullFlagFieldsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RootEntityClassName {
            get {
                return this.RootEntityClassNameField;
            }
            set {
                this.RootEntityClassNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SelectDistinctRows {
            get {
                return this.SelectDistinctRowsField;
            }
            set {
                this.SelectDistinctRowsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoredProcedureName {
            get {
                return this.StoredProcedureNameField;
            }
            set {
                this.StoredProcedureNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TableFunctionName {
            get {
                return this.TableFunctionNameField;
            }
            set {
                this.TableFunctionNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] TableFunctionParameters {
            get {
                return this.TableFunctionParametersField;
            }
            set {
                this.TableFunctionParametersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewField[] ViewFields {
            get {
                return this.ViewFieldsField;
            }
            set {
                this.ViewFieldsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldsInclude", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class CustomFieldsInclude : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int CustomFieldEntityIDField;
        
        private string EntityClassNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CustomFieldEntityID {
            get {
                return this.CustomFieldEntityIDField;
            }
            set {
                this.CustomFieldEntityIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityClassName {
            get {
                return this.EntityClassNameField;
            }
            set {
                this.EntityClassNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ViewFilter", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public class ViewFilter : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string NameField;
        
        private string StringValueField;
        
        private System.TypeCode TypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StringValue {
            get {
                return this.StringValueField;
            }
            set {
                this.StringValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TypeCode Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
}

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.Descriptors {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldDescriptor", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common.Descriptors")]
    public class FieldDescriptor : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.FieldAccessType> accessTypeField;
        
        private System.Nullable<ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.DataType> dataTypeField;
        
        private int defaultWidthField;
        
        private string entityClassNameField;
        
        private string formatStringField;
        
        private string localizedFieldNameField;
        
        private int maxLengthField;
        
        private bool maxLengthSetField;
        
        private string maxValueField;
        
        private string minValueField;
        
        private System.Nullable<bool> opensEntityField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.FieldAccessType> accessType {
            get {
                return this.accessTypeField;
            }
            set {
                this.accessTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.DataType> dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int defaultWidth {
            get {
                return this.defaultWidthField;
            }
            set {
                this.defaultWidthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string entityClassName {
            get {
                return this.entityClassNameField;
            }
            set {
                this.entityClassNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string formatString {
            get {
                return this.formatStringField;
            }
            set {
                this.formatStringField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string localizedFieldName {
            get {
                return this.localizedFieldNameField;
            }
            set {
                this.localizedFieldNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int maxLength {
            get {
                return this.maxLengthField;
            }
            set {
                this.maxLengthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool maxLengthSet {
            get {
                return this.maxLengthSetField;
            }
            set {
                this.maxLengthSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string maxValue {
            get {
                return this.maxValueField;
            }
            set {
                this.maxValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string minValue {
            get {
                return this.minValueField;
            }
            set {
                this.minValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> opensEntity {
            get {
                return this.opensEntityField;
            }
            set {
                this.opensEntityField = value;
            }
        }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class CommonOperationsServiceClient : System.ServiceModel.ClientBase<ICommonOperationsService>, ICommonOperationsService {
    
    public CommonOperationsServiceClient() {
    }
    
    public CommonOperationsServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public CommonOperationsServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public CommonOperationsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public CommonOperationsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public System.Data.DataSet SelectEntities(string rootEntity, System.Collections.Generic.Dictionary<string, object> parameters) {
        return base.Channel.SelectEntities(rootEntity, parameters);
    }
    
    public System.Data.DataSet SelectFromView(string viewClassName, System.Collections.Generic.Dictionary<string, object> parameters) {
        return base.Channel.SelectFromView(viewClassName, parameters);
    }
    
    public int Insert(string entity, System.Collections.Generic.Dictionary<string, object> parameters) {
        return base.Channel.Insert(entity, parameters);
    }
    
    public int Delete(string entity, System.Collections.Generic.Dictionary<string, object> parameters) {
        return base.Channel.Delete(entity, parameters);
    }
    
    public int Update(string entity, System.Collections.Generic.Dictionary<string, object> parameters) {
        return base.Channel.Update(entity, parameters);
    }
    
    public System.Collections.Generic.Dictionary<string, object> QueryDefaultFieldValues(string entity, System.Collections.Generic.Dictionary<string, object> parameters) {
        return base.Channel.QueryDefaultFieldValues(entity, parameters);
    }
    
    public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.EntityClass GetEntityClass(string entityClassName) {
        return base.Channel.GetEntityClass(entityClassName);
    }
    
    public ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices.ViewClass GetViewClassInfo(string viewClassInfo) {
        return base.Channel.GetViewClassInfo(viewClassInfo);
    }
}
