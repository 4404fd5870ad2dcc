using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Common.Properties {

    /// <summary>
    /// The MainSettings group of the program's user settings, kept by the .NET settings store.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(DefaultValueSettingsProvider))]
    public sealed partial class MainSettings : global::System.Configuration.ApplicationSettingsBase {

        private static MainSettings defaultInstance = ((MainSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MainSettings())));

        public static MainSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SingleInstance {
            get {
                return ((bool)(this["SingleInstance"]));
            }
            set {
                this["SingleInstance"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}/ALBEZO.mdb")]
        public string DefaultConnectionString {
            get {
                return ((string)(this["DefaultConnectionString"]));
            }
            set {
                this["DefaultConnectionString"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradePermissionsEnabled {
            get {
                return ((bool)(this["UpgradePermissionsEnabled"]));
            }
            set {
                this["UpgradePermissionsEnabled"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SettingsUpgraded {
            get {
                return ((bool)(this["SettingsUpgraded"]));
            }
            set {
                this["SettingsUpgraded"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SettingsUpgradedFromOld {
            get {
                return ((bool)(this["SettingsUpgradedFromOld"]));
            }
            set {
                this["SettingsUpgradedFromOld"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsFromTo {
            get {
                return ((bool)(this["IsFromTo"]));
            }
            set {
                this["IsFromTo"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Monday")]
        public global::System.DayOfWeek DayOfWeekStart {
            get {
                return ((global::System.DayOfWeek)(this["DayOfWeekStart"]));
            }
            set {
                this["DayOfWeekStart"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsBillable {
            get {
                return ((bool)(this["IsBillable"]));
            }
            set {
                this["IsBillable"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00")]
        public global::System.DateTime DefStartTime {
            get {
                return ((global::System.DateTime)(this["DefStartTime"]));
            }
            set {
                this["DefStartTime"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCompletedShown {
            get {
                return ((bool)(this["IsCompletedShown"]));
            }
            set {
                this["IsCompletedShown"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int TimeApprox {
            get {
                return ((int)(this["TimeApprox"]));
            }
            set {
                this["TimeApprox"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUser {
            get {
                return ((string)(this["LastUser"]));
            }
            set {
                this["LastUser"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00")]
        public global::System.DateTime LastSelectedDate {
            get {
                return ((global::System.DateTime)(this["LastSelectedDate"]));
            }
            set {
                this["LastSelectedDate"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowTips {
            get {
                return ((bool)(this["ShowTips"]));
            }
            set {
                this["ShowTips"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PathToDBBackup {
            get {
                return ((string)(this["PathToDBBackup"]));
            }
            set {
                this["PathToDBBackup"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public int ProjectTree {
            get {
                return ((int)(this["ProjectTree"]));
            }
            set {
                this["ProjectTree"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("17:00:00")]
        public global::System.DateTime AlarmTime {
            get {
                return ((global::System.DateTime)(this["AlarmTime"]));
            }
            set {
                this["AlarmTime"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Please update your time entries.")]
        public string RemindMessage {
            get {
                return ((string)(this["RemindMessage"]));
            }
            set {
                this["RemindMessage"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsRemaindNeed {
            get {
                return ((bool)(this["IsRemaindNeed"]));
            }
            set {
                this["IsRemaindNeed"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckNeed {
            get {
                return ((bool)(this["IsCheckNeed"]));
            }
            set {
                this["IsCheckNeed"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsDefaultStartNeed {
            get {
                return ((bool)(this["IsDefaultStartNeed"]));
            }
            set {
                this["IsDefaultStartNeed"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::System.Windows.Forms.Shortcut Shortcut {
            get {
                return ((global::System.Windows.Forms.Shortcut)(this["Shortcut"]));
            }
            set {
                this["Shortcut"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int RemindIdleTime {
            get {
                return ((int)(this["RemindIdleTime"]));
            }
            set {
                this["RemindIdleTime"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableIdleTimeReminder {
            get {
                return ((bool)(this["EnableIdleTimeReminder"]));
            }
            set {
                this["EnableIdleTimeReminder"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700, 700")]
        public global::System.Drawing.Size MainFormSize {
            get {
                return ((global::System.Drawing.Size)(this["MainFormSize"]));
            }
            set {
                this["MainFormSize"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MainFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["MainFormLocation"]));
            }
            set {
                this["MainFormLocation"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState MainFormState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["MainFormState"]));
            }
            set {
                this["MainFormState"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsHideThenMinimazed {
            get {
                return ((bool)(this["IsHideThenMinimazed"]));
            }
            set {
                this["IsHideThenMinimazed"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Minutes")]
        public global::ALBEZO.Common.DurationMeasure DurationMeasure {
            get {
                return ((global::ALBEZO.Common.DurationMeasure)(this["DurationMeasure"]));
            }
            set {
                this["DurationMeasure"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DailyViewGridSettings {
            get {
                return ((string)(this["DailyViewGridSettings"]));
            }
            set {
                this["DailyViewGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TableViewGridSettings {
            get {
                return ((string)(this["TableViewGridSettings"]));
            }
            set {
                this["TableViewGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExpensesGridSettings {
            get {
                return ((string)(this["ExpensesGridSettings"]));
            }
            set {
                this["ExpensesGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ItemViewPresenterGridSettings {
            get {
                return ((string)(this["ItemViewPresenterGridSettings"]));
            }
            set {
                this["ItemViewPresenterGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SourceItemPresenterGridSettings {
            get {
                return ((string)(this["SourceItemPresenterGridSettings"]));
            }
            set {
                this["SourceItemPresenterGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PaymentsViewGridSettings {
            get {
                return ((string)(this["PaymentsViewGridSettings"]));
            }
            set {
                this["PaymentsViewGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InvoicePaymentsGridSettings {
            get {
                return ((string)(this["InvoicePaymentsGridSettings"]));
            }
            set {
                this["InvoicePaymentsGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomItemViewColumnSettings {
            get {
                return ((string)(this["CustomItemViewColumnSettings"]));
            }
            set {
                this["CustomItemViewColumnSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TodoGridSettings {
            get {
                return ((string)(this["TodoGridSettings"]));
            }
            set {
                this["TodoGridSettings"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsInvoiceUsing {
            get {
                return ((bool)(this["IsInvoiceUsing"]));
            }
            set {
                this["IsInvoiceUsing"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsTodoListUsing {
            get {
                return ((bool)(this["IsTodoListUsing"]));
            }
            set {
                this["IsTodoListUsing"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsExpensesUsing {
            get {
                return ((bool)(this["IsExpensesUsing"]));
            }
            set {
                this["IsExpensesUsing"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsApproveUsing {
            get {
                return ((bool)(this["IsApproveUsing"]));
            }
            set {
                this["IsApproveUsing"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsWebLoggerUsing {
            get {
                return ((bool)(this["IsWebLoggerUsing"]));
            }
            set {
                this["IsWebLoggerUsing"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MaxObjectsPerPackage {
            get {
                return ((int)(this["MaxObjectsPerPackage"]));
            }
            set {
                this["MaxObjectsPerPackage"] = value;
            }
        }
    }
}
