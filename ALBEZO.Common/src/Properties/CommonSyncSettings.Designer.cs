using System;
namespace ALBEZO.Common.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(DefaultValueSettingsProvider))]
    public sealed partial class CommonSyncSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static CommonSyncSettings defaultInstance = ((CommonSyncSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new CommonSyncSettings())));
        
        public static CommonSyncSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public SyncType Type {
            get {
                return ((SyncType)(this["Type"]));
            }
            set {
                this["Type"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime TimeForm {
            get {
                return ((global::System.DateTime)(this["TimeForm"]));
            }
            set {
                this["TimeForm"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime TimeTo {
            get {
                return ((global::System.DateTime)(this["TimeTo"]));
            }
            set {
                this["TimeTo"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public SyncMaster Master {
            get {
                return ((SyncMaster)(this["Master"]));
            }
            set {
                this["Master"] = value;
            }
        }
    }
}
