/*
 * Saves and migrates the application's seven settings groups, each reached through its Default
 * instance. SaveAllSettings writes every group. UpgradeAllSettings performs two one-time
 * migrations, each guarded by a flag kept in MainSettings. The first asks each group to upgrade
 * its values from a previous application version. The second runs only when the file at
 * Config.SettingsFilePath exists: it copies values from Config.Instance into the matching groups
 * and then saves them all. Call UpgradeAllSettings before relying on stored values, since the
 * copies overwrite whatever the groups currently hold.
 */
using System;
using System.IO;

using Microsoft.Win32;
using ALBEZO.Common.Properties;

namespace ALBEZO.Common.Properties
{
    public class AlbezoSettingsManager
    {
		/// <summary>
		/// Setting values assigned in code stay in memory until Save is called, so this persists
		/// all seven groups in turn. It is also the final step of the import in UpgradeAllSettings.
		/// </summary>
		public static void SaveAllSettings()
		{
			Properties.CommonSyncSettings.Default.Save();
			Properties.EasyProjectsSettings.Default.Save();
			Properties.FreshBooksSettings.Default.Save();
			Properties.ReportSettings.Default.Save();
			Properties.TaxSettings.Default.Save();
			Properties.MainSettings.Default.Save();
			Properties.MultiTimerSettings.Default.Save();
		}

		/// <summary>
		/// Each migration runs only once: each block tests its MainSettings flag first and sets it
		/// after its work, so calling this at every start repeats neither migration.
		/// </summary>
		public static void UpgradeAllSettings()
		{
			if (!MainSettings.Default.SettingsUpgraded)
			{
				// Upgrade replaces each group's currently loaded values with those stored by the
				// previous application version.
				CommonSyncSettings.Default.Upgrade();
				EasyProjectsSettings.Default.Upgrade();
				FreshBooksSettings.Default.Upgrade();
				ReportSettings.Default.Upgrade();
				TaxSettings.Default.Upgrade();
				MainSettings.Default.Upgrade();
				MultiTimerSettings.Default.Upgrade();

				// This is set after MainSettings.Upgrade because that call replaces MainSettings
				// values and could bring back an older flag. The assignment is only in memory; it
				// is persisted by the SaveAllSettings at the end of the import below, or by a
				// later save.
				MainSettings.Default.SettingsUpgraded = true;
			}

			// The import needs both conditions: an older settings file must be present, and
			// SettingsUpgradedFromOld must still be false. So a start after a successful import
			// leaves the current values alone.
			if (File.Exists(Config.SettingsFilePath) && !MainSettings.Default.SettingsUpgradedFromOld)
			{
				//MainSettings
				Properties.MainSettings.Default.AlarmTime = Config.Instance.MainSettings.AlarmTime;
				// Each assignment overwrites the current MainSettings value with the one read from
				// Config.Instance, whatever either holds; no field is merged or checked.
				Properties.MainSettings.Default.CustomItemViewColumnSettings = Config.Instance.MainSettings.CustomItemViewColumnSettings;
				Properties.MainSettings.Default.DailyViewGridSettings = Config.Instance.MainSettings.DailyViewGridSettings;
				Properties.MainSettings.Default.DayOfWeekStart = Config.Instance.MainSettings.DayOfWeekStart;
				Properties.MainSettings.Default.DefStartTime = Config.Instance.MainSettings.DefStartTime;
				Properties.MainSettings.Default.DurationMeasure = Config.Instance.MainSettings.DurationMeasure;
				Properties.MainSettings.Default.EnableIdleTimeReminder = Config.Instance.MainSettings.EnableIdleTimeReminder;
				Properties.MainSettings.Default.ExpensesGridSettings = Config.Instance.MainSettings.ExpensesGridSettings;
				Properties.MainSettings.Default.InvoicePaymentsGridSettings = Config.Instance.MainSettings.InvoicePaymentsGridSettings;
				Properties.MainSettings.Default.IsApproveUsing = Config.Instance.MainSettings.IsApproveUsing;
				Properties.MainSettings.Default.IsBillable = Config.Instance.MainSettings.IsBillable;
				Properties.MainSettings.Default.IsCheckNeed = Config.Instance.MainSettings.IsCheckNeed;
				Properties.MainSettings.Default.IsCompletedShown = Config.Instance.MainSettings.IsCompletedShown;
				Properties.MainSettings.Default.IsDefaultStartNeed = Config.Instance.MainSettings.IsDefaultStartNeed;
				Properties.MainSettings.Default.IsExpensesUsing = Config.Instance.MainSettings.IsExpensesUsing;
				Properties.MainSettings.Default.IsFromTo = Config.Instance.MainSettings.IsFromTo;
				Properties.MainSettings.Default.IsHideThenMinimazed = Config.Instance.MainSettings.IsHideThenMinimazed;
				Properties.MainSettings.Default.IsInvoiceUsing = Config.Instance.MainSettings.IsInvoiceUsing;
				Properties.MainSettings.Default.IsRemaindNeed = Config.Instance.MainSettings.IsRemaindNeed;
				Properties.MainSettings.Default.IsTodoListUsing = Config.Instance.MainSettings.IsTodoListUsing;
				Properties.MainSettings.Default.IsWebLoggerUsing = Config.Instance.MainSettings.IsWebLoggerUsing;
				Properties.MainSettings.Default.ItemViewPresenterGridSettings = Config.Instance.MainSettings.ItemViewPresenterGridSettings;
				Properties.MainSettings.Default.LastSelectedDate = Config.Instance.MainSettings.LastSelectedDate;
				Properties.MainSettings.Default.LastUser = Config.Instance.MainSettings.LastUser;
				Properties.MainSettings.Default.MainFormLocation = Config.Instance.MainSettings.MainFormLocation;
				Properties.MainSettings.Default.MainFormSize = Config.Instance.MainSettings.MainFormSize;
				Properties.MainSettings.Default.MainFormState = Config.Instance.MainSettings.MainFormState;
				Properties.MainSettings.Default.PathToDBBackup = Config.Instance.MainSettings.PathToDBBackup;
				Properties.MainSettings.Default.PaymentsViewGridSettings = Config.Instance.MainSettings.PaymentsViewGridSettings;
				Properties.MainSettings.Default.ProjectTree = Config.Instance.MainSettings.ProjectTree;
				Properties.MainSettings.Default.RemindIdleTime = Config.Instance.MainSettings.RemindIdleTime;
				Properties.MainSettings.Default.RemindMessage = Config.Instance.MainSettings.RemindMessage;
				Properties.MainSettings.Default.Shortcut = Config.Instance.MainSettings.Shortcut;
				Properties.MainSettings.Default.ShowTips = Config.Instance.MainSettings.ShowTips;
				Properties.MainSettings.Default.SourceItemPresenterGridSettings = Config.Instance.MainSettings.SourceItemPresenterGridSettings;
				Properties.MainSettings.Default.TableViewGridSettings = Config.Instance.MainSettings.TableViewGridSettings;
				Properties.MainSettings.Default.TimeApprox = Config.Instance.MainSettings.TimeApprox;
				Properties.MainSettings.Default.TodoGridSettings = Config.Instance.MainSettings.TodoGridSettings;
				
				//CommonSyncSettings
				Properties.CommonSyncSettings.Default.Master = Config.Instance.CommonSyncSettings.Master;
				// The remaining groups follow the same pattern: each property of the group is
				// copied from the matching section of Config.Instance.
				Properties.CommonSyncSettings.Default.TimeForm = Config.Instance.CommonSyncSettings.TimeForm;
				Properties.CommonSyncSettings.Default.TimeTo = Config.Instance.CommonSyncSettings.TimeTo;
				Properties.CommonSyncSettings.Default.Type = Config.Instance.CommonSyncSettings.Type;

				//EasyProjectsSettings
				Properties.EasyProjectsSettings.Default.AskForSync = Config.Instance.EasyProjectsSettings.AskForSync;
				Properties.EasyProjectsSettings.Default.ServerURL = Config.Instance.EasyProjectsSettings.ServerURL;
				Properties.EasyProjectsSettings.Default.ShowInfoPage = Config.Instance.EasyProjectsSettings.ShowInfoPage;

				//FreshBooksSettings
				Properties.FreshBooksSettings.Default.AskForSync = Config.Instance.FreshBooksSettings.AskForSync;
				Properties.FreshBooksSettings.Default.ServerURL = Config.Instance.FreshBooksSettings.ServerURL;
				Properties.FreshBooksSettings.Default.ShowInfoPage = Config.Instance.FreshBooksSettings.ShowInfoPage;
				Properties.FreshBooksSettings.Default.Token = Config.Instance.FreshBooksSettings.Token;

				//Multitimer
				Properties.MultiTimerSettings.Default.FormLocation = Config.Instance.MultiTimerSettings.FormLocation;
				Properties.MultiTimerSettings.Default.IsShowing = Config.Instance.MultiTimerSettings.IsShowing;

				//Report
				Properties.ReportSettings.Default.Footer = Config.Instance.ReportSettings.Footer;
				Properties.ReportSettings.Default.FooterAlign = Config.Instance.ReportSettings.FooterAlign;
				Properties.ReportSettings.Default.Header = Config.Instance.ReportSettings.Header;
				Properties.ReportSettings.Default.HeaderAlign = Config.Instance.ReportSettings.HeaderAlign;
				Properties.ReportSettings.Default.Heigth = Config.Instance.ReportSettings.Heigth;
				Properties.ReportSettings.Default.Left = Config.Instance.ReportSettings.Left;
				Properties.ReportSettings.Default.LogoAlign = Config.Instance.ReportSettings.LogoAlign;
				Properties.ReportSettings.Default.LogoPath = Config.Instance.ReportSettings.LogoPath;
				Properties.ReportSettings.Default.LogoPlace = Config.Instance.ReportSettings.LogoPlace;
				Properties.ReportSettings.Default.MarkTaxable = Config.Instance.ReportSettings.MarkTaxable;
				Properties.ReportSettings.Default.Right = Config.Instance.ReportSettings.Right;
				Properties.ReportSettings.Default.ShowEmptyLogs = Config.Instance.ReportSettings.ShowEmptyLogs;
				Properties.ReportSettings.Default.SummaryInvoiceNumber = Config.Instance.ReportSettings.SummaryInvoiceNumber;
				Properties.ReportSettings.Default.Width = Config.Instance.ReportSettings.Width;

				//TaxSettings
				Properties.TaxSettings.Default.Tax1 = Config.Instance.TaxSettings.Tax1;
				// Tax rates and their names are copied as pairs, Tax1 with Tax1Name and Tax2 with
				// Tax2Name, along with TaxType.
				Properties.TaxSettings.Default.Tax1Name = Config.Instance.TaxSettings.Tax1Name;
				Properties.TaxSettings.Default.Tax2 = Config.Instance.TaxSettings.Tax2;
				Properties.TaxSettings.Default.Tax2Name = Config.Instance.TaxSettings.Tax2Name;
				Properties.TaxSettings.Default.TaxType = Config.Instance.TaxSettings.TaxType;
				
				// The flag is set before saving so it is written together with the copied values.
				// If the save did not happen, the next call would import the file again.
				Properties.MainSettings.Default.SettingsUpgradedFromOld = true;
				// This persists every group. When both migrations run in the same call, it also
				// writes the SettingsUpgraded flag set in the first block.
				SaveAllSettings();
			}
		}
	}
}
