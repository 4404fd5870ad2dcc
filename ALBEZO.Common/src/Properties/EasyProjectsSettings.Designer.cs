using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Common.Properties {

    /// <summary>
    /// The EasyProjectsSettings group of the program's user settings, kept by the .NET settings store.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(DefaultValueSettingsProvider))]
    public sealed partial class EasyProjectsSettings : global::System.Configuration.ApplicationSettingsBase {

        private static EasyProjectsSettings defaultInstance = ((EasyProjectsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new EasyProjectsSettings())));

        public static EasyProjectsSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ServerURL {
            get {
                return ((string)(this["ServerURL"]));
            }
            set {
                this["ServerURL"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowInfoPage {
            get {
                return ((bool)(this["ShowInfoPage"]));
            }
            set {
                this["ShowInfoPage"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AskForSync {
            get {
                return ((bool)(this["AskForSync"]));
            }
            set {
                this["AskForSync"] = value;
            }
        }
    }
}
