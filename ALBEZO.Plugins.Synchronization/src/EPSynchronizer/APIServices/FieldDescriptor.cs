namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.APIServices {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldDescriptor", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common.Descri" +
        "ptors")]
    public class FieldDescriptor : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<FieldAccessType> accessTypeField;
        
        private System.Nullable<DataType> dataTypeField;
        
        private int defaultWidthField;
        
        private string entityClassNameField;
        
        private string formatStringField;
        
        private string localizedFieldNameField;
        
        private int maxLengthField;
        
        private bool maxLengthSetField;
        
        private string maxValueField;
        
        private string minValueField;
        
        private System.Nullable<bool> opensEntityField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<FieldAccessType> accessType {
            get {
                return this.accessTypeField;
            }
            set {
                if ((this.accessTypeField.Equals(value) != true)) {
                    this.accessTypeField = value;
                    this.RaisePropertyChanged("accessType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<DataType> dataType {
            get {
                return this.dataTypeField;
            }
            set {
                if ((this.dataTypeField.Equals(value) != true)) {
                    this.dataTypeField = value;
                    this.RaisePropertyChanged("dataType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int defaultWidth {
            get {
                return this.defaultWidthField;
            }
            set {
                if ((this.defaultWidthField.Equals(value) != true)) {
                    this.defaultWidthField = value;
                    this.RaisePropertyChanged("defaultWidth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string entityClassName {
            get {
                return this.entityClassNameField;
            }
            set {
                if ((object.ReferenceEquals(this.entityClassNameField, value) != true)) {
                    this.entityClassNameField = value;
                    this.RaisePropertyChanged("entityClassName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string formatString {
            get {
                return this.formatStringField;
            }
            set {
                if ((object.ReferenceEquals(this.formatStringField, value) != true)) {
                    this.formatStringField = value;
                    this.RaisePropertyChanged("formatString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string localizedFieldName {
            get {
                return this.localizedFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.localizedFieldNameField, value) != true)) {
                    this.localizedFieldNameField = value;
                    this.RaisePropertyChanged("localizedFieldName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int maxLength {
            get {
                return this.maxLengthField;
            }
            set {
                if ((this.maxLengthField.Equals(value) != true)) {
                    this.maxLengthField = value;
                    this.RaisePropertyChanged("maxLength");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool maxLengthSet {
            get {
                return this.maxLengthSetField;
            }
            set {
                if ((this.maxLengthSetField.Equals(value) != true)) {
                    this.maxLengthSetField = value;
                    this.RaisePropertyChanged("maxLengthSet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string maxValue {
            get {
                return this.maxValueField;
            }
            set {
                if ((object.ReferenceEquals(this.maxValueField, value) != true)) {
                    this.maxValueField = value;
                    this.RaisePropertyChanged("maxValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string minValue {
            get {
                return this.minValueField;
            }
            set {
                if ((object.ReferenceEquals(this.minValueField, value) != true)) {
                    this.minValueField = value;
                    this.RaisePropertyChanged("minValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> opensEntity {
            get {
                return this.opensEntityField;
            }
            set {
                if ((this.opensEntityField.Equals(value) != true)) {
                    this.opensEntityField = value;
                    this.RaisePropertyChanged("opensEntity");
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
