namespace ALBEZO.Modules.Invoices.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LoadOnlyApprovedData {
            get {
                return ((bool)(this["LoadOnlyApprovedData"]));
            }
            set {
                this["LoadOnlyApprovedData"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowCompanuInfoAtActiovation {
            get {
                return ((bool)(this["ShowCompanuInfoAtActiovation"]));
            }
            set {
                this["ShowCompanuInfoAtActiovation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InvoiceViewInvoiceGridSettings {
            get {
                return ((string)(this["InvoiceViewInvoiceGridSettings"]));
            }
            set {
                this["InvoiceViewInvoiceGridSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ListOfInvoiceGridSettings {
            get {
                return ((string)(this["ListOfInvoiceGridSettings"]));
            }
            set {
                this["ListOfInvoiceGridSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SettingsUpgraded {
            get {
                return ((bool)(this["SettingsUpgraded"]));
            }
            set {
                this["SettingsUpgraded"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::ALBEZO.Modules.Invoices.InvoiceCustomization Customization {
            get {
                return ((global::ALBEZO.Modules.Invoices.InvoiceCustomization)(this["Customization"]));
            }
            set {
                this["Customization"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::ALBEZO.Modules.Invoices.Tax Tax1 {
            get {
                return ((global::ALBEZO.Modules.Invoices.Tax)(this["Tax1"]));
            }
            set {
                this["Tax1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::ALBEZO.Modules.Invoices.Tax2 Tax2 {
            get {
                return ((global::ALBEZO.Modules.Invoices.Tax2)(this["Tax2"]));
            }
            set {
                this["Tax2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::ALBEZO.Modules.Invoices.WindowSettings MasterScreenWndSetting {
            get {
                return ((global::ALBEZO.Modules.Invoices.WindowSettings)(this["MasterScreenWndSetting"]));
            }
            set {
                this["MasterScreenWndSetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::ALBEZO.Modules.Invoices.WindowSettings CustomizationWndSettings {
            get {
                return ((global::ALBEZO.Modules.Invoices.WindowSettings)(this["CustomizationWndSettings"]));
            }
            set {
                this["CustomizationWndSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SettingsUpgradedFromOld {
            get {
                return ((bool)(this["SettingsUpgradedFromOld"]));
            }
            set {
                this["SettingsUpgradedFromOld"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int LastSelectedTerms {
            get {
                return ((int)(this["LastSelectedTerms"]));
            }
            set {
                this["LastSelectedTerms"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExpensesDefaultTaxable {
            get {
                return ((bool)(this["ExpensesDefaultTaxable"]));
            }
            set {
                this["ExpensesDefaultTaxable"] = value;
            }
        }
    }
}
