using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
namespace ALBEZO.Common.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(DefaultValueSettingsProvider))]
    public sealed partial class MultiTimerSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static MultiTimerSettings defaultInstance = ((MultiTimerSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MultiTimerSettings())));
        
        public static MultiTimerSettings Default {
            get {
                return defaultInstance;
            }
        }

        public event EventHandler TopmostChanged;

        public event EventHandler ExpandTimerWindowOnClickChanged;

        public  MultiTimerSettings()
        {
            this.TopmostChanged += (_,  __)=>
            {
            };
            this.ExpandTimerWindowOnClickChanged += (_,  __)=>
            {
            };
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25, 25")]
        public global::System.Drawing.Point FormLocation {
            get {
                return ((global::System.Drawing.Point)(this["FormLocation"]));
            }
            set {
                this["FormLocation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsShowing {
            get {
                return ((bool)(this["IsShowing"]));
            }
            set {
                this["IsShowing"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("true")]
        public bool Topmost {
            get {
                return ((bool)(this["Topmost"]));
            }
            set {
                this["Topmost"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("true")]
        public bool ExpandTimerWindowOnClick {
            get {
                return ((bool)(this["ExpandTimerWindowOnClick"]));
            }
            set {
                this["ExpandTimerWindowOnClick"] = value;
            }
        }
    }
}
