using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Common.Properties {

    /// <summary>
    /// The TaxSettings group of the program's user settings, kept by the .NET settings store.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(DefaultValueSettingsProvider))]
    public sealed partial class TaxSettings : global::System.Configuration.ApplicationSettingsBase {

        private static TaxSettings defaultInstance = ((TaxSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TaxSettings())));

        public static TaxSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Tax1 {
            get {
                return ((decimal)(this["Tax1"]));
            }
            set {
                this["Tax1"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tax 1")]
        public string Tax1Name {
            get {
                return ((string)(this["Tax1Name"]));
            }
            set {
                this["Tax1Name"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Tax2 {
            get {
                return ((decimal)(this["Tax2"]));
            }
            set {
                this["Tax2"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tax 2")]
        public string Tax2Name {
            get {
                return ((string)(this["Tax2Name"]));
            }
            set {
                this["Tax2Name"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tax_1")]
        public global::ALBEZO.Common.TaxType TaxType {
            get {
                return ((global::ALBEZO.Common.TaxType)(this["TaxType"]));
            }
            set {
                this["TaxType"] = value;
            }
        }
    }
}
