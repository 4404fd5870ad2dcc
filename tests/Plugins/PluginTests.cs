/*
 * Drives the administration plug-ins through the main window's menus and checks what they do to
 * the database. Each test calls Run with a job name and a role. Run writes a throwaway config,
 * creates an application domain on it, hands over the job and role through SetData, runs InDomain
 * there with DoCallBack, and reads back one string stored under "result". InDomain prepares the
 * database, the current user and the folders, builds the main form and branches on the job. Work,
 * Listed and Click do the clicking; they find menu items through MenuItems and private controls
 * through Field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.DataFacade;
using ALBEZO.GUI;
using Xunit;

namespace ALBEZO.Tests.Plugins
{
    /// <summary>
    /// The plug-ins as the main window loads them from the test folder, for a user of a first-start
    /// database; each case runs in its own application domain (commands and menus are
    /// process-wide). The menu items are clicked and the modal dialogs worked as a user would:
    /// a timer finds each expected dialog among the open forms and acts on it. The restart the
    /// restore and import end with runs an empty script in the place of ALBEZO.exe.
    /// </summary>
    [Collection("Database")]
    public class PluginTests
    {
        [Theory]
        [InlineData(Roles.Administrator, "Export Time Entries to CSV...,Import Data from an Earlier Version...,Restore Database...")]
        [InlineData(Roles.User, "")]
        public void APlugInIsLoadedOnlyForTheRolesItNames(Roles role, string items)
        {
            // With the Menus job, the result is the Restore, Import and Export items with
            // ampersands removed, sorted and comma-joined; a plain user gets none of them, hence
            // the empty string.
            Assert.Equal(items, Run("Menus", role));
        }

        [Fact]
        public void ABackupIsMadeAndListedByTheRestoreDialog()
        {
            // The pattern is anchored over the whole joined list, so it also requires exactly one
            // listed backup; a second name would add a comma and break the match.
            Assert.Matches(@"^ALBEZO \d{4}-\d\d-\d\d \d\d-\d\d-\d\d\.mdb$", Run("Backup", Roles.Administrator));
        }

        [Fact]
        public void RestoringABackupBringsBackAnEntryDeletedAfterIt()
        {
            // The result is the entry's IsDeleted flag after the restore. False means the backup's
            // copy, taken before the deletion, is back.
            Assert.Equal("False", Run("Restore", Roles.Administrator));
        }

        [Fact]
        public void ImportReadsTheRowsOfAnEarlierDatabase()
        {
            // The result is the listed file name, then a colon, then the first customer's company
            // name after the import.
            Assert.Equal("ALBEZO.mdb:Earlier Customer", Run("Import", Roles.Administrator));
            // A listed file that cannot be read when Restore is clicked leaves the current database.
            Assert.Equal("ALBEZO.mdb:" + DefaultDataService.DefaultCustomerName, Run("ImportUnreadable", Roles.Administrator));
        }

        [Fact]
        public void ExportWritesTheEntriesOfTheChosenUsersAndDatesOnly()
        {
            // The lines are joined with "\n" inside the domain, so this split gives the header
            // plus one line per exported entry.
            string[] lines = Run("Export", Roles.Administrator).Split('\n');
            Assert.Equal("User,Customer,Project,Task,Description,EntryDate,From,To,Duration,Billable", lines[0]);
            // Of the three entries added, Ann's is excluded by user and the February one by date,
            // which leaves one line.
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("\"Administrator\",\"" + DefaultDataService.DefaultCustomerName + "\",", lines[1]);
            Assert.Contains(",\"in January\",", lines[1]);
            Assert.EndsWith(",01:30,True", lines[1]);
        }

        private static string Run(string job, Roles role)
        {
            // A fresh GUID in the name keeps configs of separate runs apart; the config declares
            // the framework section with an empty module list.
            string config = Path.Combine(Path.GetTempPath(), "albezo-plugins-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config,
                "<configuration><configSections><section name=\"RensatixConfig\" type=\"Rensatix.Windows.UI.Framework.FrameworkConfigSectionHanlder, Rensatix.Windows.UI.Framework\"/></configSections>" +
                "<RensatixConfig><modules></modules></RensatixConfig></configuration>");
            // The domain uses the test run's base directory, so it loads the same assemblies, but
            // it reads the temporary config.
            AppDomain domain = AppDomain.CreateDomain("plug-ins", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config
            });
            try
            {
                // DoCallBack takes a parameterless static delegate, so the job and role cross into
                // the domain as domain data, and the answer comes back the same way.
                domain.SetData("job", job);
                domain.SetData("role", role);
                domain.DoCallBack(InDomain);
                return (string)domain.GetData("result");
            }
            finally
            {
                // The domain is unloaded and the config deleted even when the job throws; the
                // exception from DoCallBack still reaches the test.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void InDomain()
        {
            using (Database database = new Database())
            {
                User user = UserService.GetUserByID(1);
                // The role is set on user 1 before the main form is built, and the Menus case
                // reads the menus right after construction.
                user.RoleId = (Roles)AppDomain.CurrentDomain.GetData("role");
                NavigationHelper.CurrentUser = user;
                string dbPath = new ExporterHelper().DbPath;
                // Backups go to the database folder, which is where the restore dialog searches
                // when no folder is given.
                ALBEZO.Common.Properties.MainSettings.Default.PathToDBBackup = Path.GetDirectoryName(dbPath);
                NavigationHelper.WorkingFolder = Path.Combine(Path.GetDirectoryName(dbPath), "program");
                Directory.CreateDirectory(NavigationHelper.WorkingFolder);
                // The restart that ends a restore or import runs this script, which exits at once.
                // chmod must finish before any click, hence WaitForExit.
                File.WriteAllText(Path.Combine(NavigationHelper.WorkingFolder, "ALBEZO.exe"), "#!/bin/sh\nexit 0\n");
                System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(NavigationHelper.WorkingFolder, "ALBEZO.exe") + "\"").WaitForExit();

                using (ALBEZOMainForm form = new ALBEZOMainForm())
                {
                    string result;
                    switch ((string)AppDomain.CurrentDomain.GetData("job"))
                    {
                        case "Menus":
                            // Ampersand mnemonics are removed before filtering, and the names are
                            // sorted so the joined string does not depend on menu order.
                            result = string.Join(",", MenuItems(form).Select(i => i.Text.Replace("&", ""))
                                .Where(t => t.StartsWith("Restore") || t.StartsWith("Import") || t.StartsWith("Export")).OrderBy(t => t));
                            break;
                        case "Backup":
                            Click(form, "Back Up Database");
                            result = string.Join(",", Listed(form, "Restore Database...", null, false));
                            break;
                        case "Restore":
                            // The entry is added, backed up, then marked deleted. Restoring the
                            // backup must bring back its undeleted state, which is read through
                            // the mapper afterwards.
                            Task task = (Task)TaskService.GetAllTasks()[0];
                            TimeEntry entry = TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID, task.TaskID, "kept",
                                DateTime.Today.AddHours(1), DateTime.Today, null, null, true, false);
                            Click(form, "Back Up Database");
                            TimeEntryService.SetIsDeleted(entry.EntryLogID, true);
                            Listed(form, "Restore Database...", null, true);
                            result = ((TimeEntry)TimeEntryService.Mapper.Find(entry.EntryLogID)).IsDeleted.ToString();
                            break;
                        case "Export":
                            Task sample = (Task)TaskService.GetAllTasks()[0];
                            // Ann's January entry and the administrator's February entry are there
                            // to be filtered out, by user and by date range respectively.
                            User ann = UserService.AddNewUser(new User { DisplayName = "Ann", UserName = "ann", Password = "x", RoleId = Roles.User });
                            foreach (Tuple<int, string, DateTime> log in new[] { Tuple.Create(1, "in January", new DateTime(2021, 1, 5)),
                                Tuple.Create(1, "in February", new DateTime(2021, 2, 10)), Tuple.Create(ann.UserId, "Ann's", new DateTime(2021, 1, 6)) })
                                TimeEntryService.AddNewTimeEntry(0, log.Item1, sample.ProjectID, sample.CategoryID, sample.TaskID, log.Item2,
                                    DateTime.Today.AddHours(1).AddMinutes(30), log.Item3, null, null, true, false);
                            ALBEZO.Controls.ObjectsTree.FillData();
                            string csv = Path.Combine(Path.GetDirectoryName(dbPath), "entries.csv");
                            // The wizard's private controls are set through reflection: only the
                            // administrator is selected, the selected-period range runs from 1 to
                            // 31 January 2021, and the output file is named. Then Next and Finish
                            // are pressed.
                            Work<ALBEZO.Plugins.ExportWizard>(form, "Export Time Entries to CSV...", delegate(ALBEZO.Plugins.ExportWizard wizard)
                            {
                                Field<ListView>(wizard, "_lvUsers").Items.Cast<ListViewItem>().Single(i => i.Text == "Administrator").Selected = true;
                                Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(wizard, "_cmbDateRange").Value = ALBEZO.Reports.ReportDateRange.SelectedPeriod;
                                Field<DateTimePicker>(wizard, "_dtpFrom").Value = new DateTime(2021, 1, 1);
                                Field<DateTimePicker>(wizard, "_dtpTo").Value = new DateTime(2021, 1, 31);
                                Field<TextBox>(wizard, "_txtFileName").Text = csv;
                                // Next and Finish are looked up by their text among the buttons of
                                // the single FlowLayoutPanel inside the _wizard control.
                                Button[] buttons = Field<Control>(wizard, "_wizard").Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().ToArray();
                                buttons.Single(b => b.Text == "&Next >").PerformClick();
                                buttons.Single(b => b.Text == "&Finish").PerformClick();
                            });
                            result = string.Join("\n", File.ReadAllLines(csv));
                            break;
                        default:
                            // Both Import and ImportUnreadable land here. A copy of the current
                            // database is put in a folder of its own, and its customer is renamed
                            // to Earlier Customer over OleDb, so a successful import shows in the
                            // company name.
                            string earlier = Path.Combine(Path.GetDirectoryName(dbPath), "earlier");
                            Directory.CreateDirectory(earlier);
                            File.Copy(dbPath, Path.Combine(earlier, "ALBEZO.mdb"));
                            using (OleDbSqlite.OleDbConnection connection = new OleDbSqlite.OleDbConnection(
                                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(earlier, "ALBEZO.mdb")))
                            {
                                connection.Open();
                                new OleDbSqlite.OleDbCommand("UPDATE TT_CustomerDetails SET CompanyName = 'Earlier Customer'", connection).ExecuteNonQuery();
                            }
                            // For ImportUnreadable, the copy is deleted after it is listed and
                            // selected but before Restore is clicked, so the company name must
                            // stay the default one.
                            string listed = string.Join(",", Listed(form, "Import Data from an Earlier Version...", earlier, true,
                                (string)AppDomain.CurrentDomain.GetData("job") == "Import" ? null : (Action)delegate
                                {
                                    File.Delete(Path.Combine(earlier, "ALBEZO.mdb"));
                                }));
                            result = listed + ":" + ((Customer)CustomerService.GetAllCustomers(false)[0]).CompanyName;
                            break;
                    }
                    // The result is stored before the form and the database are disposed.
                    AppDomain.CurrentDomain.SetData("result", result);
                }
            }
        }

        /// <summary>
        /// Opens the restore or import dialog from its menu item, lets it search (the folder given,
        /// else the backup folder) and gives the names it lists; with run, the first listed is
        /// restored or imported (the question about a backup answered No).
        /// </summary>
        private static List<string> Listed(Form form, string menuItem, string folder, bool run, Action beforeClick = null)
        {
            List<string> names = new List<string>();
            Work<ALBEZO.Plugins.RestoreDBDialog>(form, menuItem, delegate(ALBEZO.Plugins.RestoreDBDialog dialog)
            {
                // OnActivated is protected, so it is called through reflection to run the dialog's
                // activation handling; a folder, if given, is set only afterwards.
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { EventArgs.Empty });
                if (folder != null)
                    Field<TextBox>(dialog, "_txtFolderPath").Text = folder;
                ListView list = Field<ListView>(dialog, "_lvDB");
                // The file name is read from the fifth sub-item from the end, so this depends on
                // the column layout of _lvDB.
                names.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.SubItems[i.SubItems.Count - 5].Text));
                // Without run, the dialog is closed so that the Click inside Work returns.
                if (!run)
                {
                    dialog.Close();
                    return;
                }
                list.Items[0].Selected = true;
                if (beforeClick != null)
                    beforeClick();
                // The Restore click is posted rather than made here, so the tick returns and the
                // timer can answer the message box the click opens. Afterwards the dialog is
                // closed if it is still visible, so its modal loop ends.
                dialog.BeginInvoke(new MethodInvoker(delegate
                {
                    Field<Button>(dialog, "_btnRestore").PerformClick();
                    if (dialog.Visible)
                        dialog.Close();
                }));
            });
            return names;
        }

        /// <summary>
        /// Clicks the menu item and works the dialog of type T it opens; message boxes are answered
        /// No. (Acts that open a dialog needing answers are posted, so that the timer goes on.)
        /// </summary>
        private static void Work<T>(Form form, string menuItem, Action<T> act) where T : Form
        {
            // A WinForms timer ticks on the UI thread, including inside the modal loop that Click
            // enters when the menu item shows a dialog, so the act runs while Click is still
            // blocked.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form open = Application.OpenForms.Cast<Form>().LastOrDefault();
                // Tag marks a dialog as worked, so the act runs once per dialog even though the
                // timer keeps ticking.
                if (open is T && open.Tag == null)
                {
                    open.Tag = "worked";
                    act((T)open);
                }
                else if (open != null && open.GetType().Name == "MessageBoxForm")
                    open.DialogResult = DialogResult.No;
            };
            timer.Start();
            Click(form, menuItem);
            // The timer is disposed only after Click returns, that is, once every dialog the click
            // opened has closed.
            timer.Dispose();
        }

        private static T Field<T>(object form, string name)
        {
            // Reads a private instance field by name. GetField gives null for a name that does not
            // exist, which ends in a NullReferenceException here.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void Click(Form form, string text)
        {
            // Single throws unless exactly one menu item has that text once ampersands are
            // removed.
            MenuItems(form).Single(i => i.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// For each ToolStrip under parent at any depth, yields the items one level below its
        /// drop-down items; items of deeper submenus are not yielded.
        /// </summary>
        private static IEnumerable<ToolStripItem> MenuItems(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is ToolStrip)
                    foreach (ToolStripItem item in ((ToolStrip)child).Items)
                        if (item is ToolStripDropDownItem)
                            foreach (ToolStripItem menuItem in ((ToolStripDropDownItem)item).DropDownItems)
                                yield return menuItem;
                foreach (ToolStripItem item in MenuItems(child))
                    yield return item;
            }
        }

        private class Database : FirstStartDatabase
        {
        }
    }
}
