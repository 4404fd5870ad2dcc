/*
 * Exercises the program's own settings, user and upgrade code on a first-start database, as the
 * administrator with the lowest id. The class derives from FirstStartDatabase, and xUnit builds a
 * new instance for each test, so that setup runs again per test. The Database collection keeps
 * these tests from running in parallel with other tests in that collection. Dialogs that a click
 * opens are answered by OnDialog, which must be armed before the click, and private controls are
 * reached through Field and AllControls. Settings and registry values the tests change are put
 * back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using MainSettings = ALBEZO.Common.Properties.MainSettings;
using ALBEZO.Controls;
using ALBEZO.DataFacade;
using ALBEZO.GUI;
using ALBEZO.GUI.SettingsPages;
using ALBEZO.Modules.Invoices;
using Infragistics.Win.UltraWinTree;
using Microsoft.Win32;
using RenmeVio.ALBEZO.Timer.DataProvider;
using RenmeVio.ALBEZO.Timer.ViewModel;
using Xunit;

namespace ALBEZO.Tests.Program
{
    /// <summary>
    /// The program's own jobs on a new database: Preferences and its lists page, user details,
    /// the timer window's providers and the upgrade of an older database.
    /// </summary>
    [Collection("Database")]
    public class ProgramJobsTests : FirstStartDatabase
    {
        /// <summary>
        /// The registry key whose ConnectionString value the Preferences database page shows.
        /// </summary>
        private const string ConnectionStringKey = @"Software\RenmeVio\ALBEZO\Access\DB ver.6.1";

        public ProgramJobsTests()
        {
            // CurrentUser is static, so each test sets it again; the role changes the tests make
            // apply to this object.
            NavigationHelper.CurrentUser = UserService.GetAdminWithMinId();
        }

        [Fact]
        public void PreferencesListTheGeneralPageForAUserTheRolePagesForAnAdministratorAndOkSavesAChange()
        {
            NavigationHelper.CurrentUser.RoleId = Roles.User;
            // A plain user sees only the General group's pages, plus the page of the module passed
            // in.
            Assert.Equal(new[] { "General: Time tracking & timer, System", "Module: Module page" }, PreferencesTree(new List<Type> { typeof(ModulePage) }));

            NavigationHelper.CurrentUser.RoleId = Roles.Administrator;
            // The database page shows the connection string that the first start records.
            object recorded;
            // The value found here is kept and replaced by the test database's connection string.
            // The finally block deletes the key and writes any kept value back.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConnectionStringKey))
            {
                recorded = key.GetValue("ConnectionString");
                key.SetValue("ConnectionString", Gateway.ConnectionString);
            }
            bool hide = MainSettings.Default.IsHideThenMinimazed;
            try
            {
                Assert.Equal(new[] { "General: System, Database, Date Lockout",
                    "Default lists: Categories & statuses, To-do list priorities, Payment terms",
                    "Reports: Layout & logo", "Invoices: Company info, Customize, Taxes" }, PreferencesTree(new InvoiceModule().ModuleOptionsPage));

                // The first control in panelOptionsHolder is the page that holds the checkbox.
                // Flipping it and pressing OK must save the flipped value.
                using (OptionsForm form = new OptionsForm(new List<Type>()))
                {
                    form.Show();
                    CheckBox box = Field<CheckBox>(Field<Panel>(form, "panelOptionsHolder").Controls[0], "_cbHideThenMinimazed");
                    box.Checked = !hide;
                    Field<Button>(form, "buttonOk").PerformClick();
                }
                Assert.Equal(!hide, MainSettings.Default.IsHideThenMinimazed);
                // The settings the save left at their defaults read back as such, so the time
                // tracking page (a user's first page) still loads.
                MainSettings.Default.Reload();
                new TimeTrackingAndTimerPage().LoadSettings();
            }
            finally
            {
                MainSettings.Default.IsHideThenMinimazed = hide;
                MainSettings.Default.Save();
                // Deleting the key also drops the values Mono keeps for the key the page left open
                // (a later read would miss what DbUtility writes).
                Registry.LocalMachine.DeleteSubKey(ConnectionStringKey, false);
                // A null value means the key held none before, so the key stays deleted.
                if (recorded != null)
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConnectionStringKey))
                        key.SetValue("ConnectionString", recorded);
            }
        }

        /// <summary>The groups and pages listed, each page opened.</summary>
        private static string[] PreferencesTree(List<Type> modulePages)
        {
            // Selecting each page node opens its page, so a page that fails to load fails here.
            // The result is one "Group: page, page" string per group.
            using (OptionsForm form = new OptionsForm(modulePages))
            {
                form.Show();
                foreach (UltraTreeNode page in Field<UltraTree>(form, "treeViewOptionsGroup").Nodes.Cast<UltraTreeNode>().SelectMany(group => group.Nodes.Cast<UltraTreeNode>()))
                    page.Selected = true;
                return Field<UltraTree>(form, "treeViewOptionsGroup").Nodes.Cast<UltraTreeNode>()
                    .Select(group => group.Text + ": " + string.Join(", ", group.Nodes.Cast<UltraTreeNode>().Select(page => page.Text)))
                    .ToArray();
            }
        }

        [Fact]
        public void ACategoryAddedOnTheListsPageIsSavedForNewAndExistingProjects()
        {
            CategoriesAndStatusesPage page = new CategoriesAndStatusesPage();
            page.LoadSettings();
            // This is armed before the click; the answer comes from Application.Idle once a
            // visible RequestForm exists.
            AnswerNextRequest("Design");
            Field<Button>(page, "_btnAdd").PerformClick();

            // The new category must reach both the category list and the project categories, and
            // it must show in the page's list view.
            Assert.Contains("Design", NewCategoriesService.GetAllCategories().Cast<System.Data.DataRow>().Select(r => (string)r["Name"]));
            Assert.Contains("Design", NewCategoriesService.GetAllProjectsCategories().Cast<System.Data.DataRow>().Select(r => (string)r["Name"]));
            Assert.Contains("Design", Field<ListView>(page, "_lvCategories").Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void UserDetailsAreSavedOnlyWhenValid()
        {
            EditUserFrom form = new EditUserFrom(UserService.GetUserByID(1), false);
            form.Show();
            UserDetailsView view = Field<UserDetailsView>(form, "_userDetailsView");
            Field<TextBox>(view, "_txtDisplayName").Text = "Jane Admin";
            // An address without a domain is invalid, so the first OK must leave the stored name
            // at the first-start value, Administrator.
            Field<TextBox>(view, "_txtEmail").Text = "jane@";
            Field<Button>(form, "_btnOK").PerformClick();
            Assert.Equal("Administrator", UserService.GetUserByID(1).DisplayName);

            Field<TextBox>(view, "_txtEmail").Text = "jane@example.com";
            Field<Button>(form, "_btnOK").PerformClick();
            User saved = UserService.GetUserByID(1);
            Assert.Equal("Jane Admin", saved.DisplayName);
            Assert.Equal("jane@example.com", saved.Email);
            // Only the valid OK sets the dialog result to OK.
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        /// <summary>
        /// The window itself is WPF (absent on Mono); its view model runs on the providers the
        /// program hands it: the user's tasks, and the tracking mode that Preferences sets.
        /// </summary>
        [Fact]
        public void TheTimerWindowsViewModelRunsOnTheProgramsProviders()
        {
            // The setting is put back in finally. The model reads it on each access of
            // IsFromToMode, as the flip after construction shows.
            bool fromTo = MainSettings.Default.IsFromTo;
            try
            {
                MainSettings.Default.IsFromTo = false;
                MultiTimerViewModel model = new MultiTimerViewModel(new CachingTaskTimerDataProvider(NavigationHelper.CurrentUser.UserId),
                    new MultiTimerSettingsProvider(), new ShowTaskDetailsProvider());
                // The first-start database gives this user exactly one task, Sample Task.
                Assert.Equal("Sample Task", model.DataProvider.GetTasks().Single().Name);
                Assert.False(model.IsFromToMode);

                MainSettings.Default.IsFromTo = true;
                Assert.True(model.IsFromToMode);
            }
            finally
            {
                MainSettings.Default.IsFromTo = fromTo;
            }
        }

        /// <summary>
        /// The upgraded Address joins Address1, then City, State and ZIP separated by spaces, then
        /// Address2, with CRLF between these parts; a null Address2 leaves a trailing CRLF.
        /// </summary>
        [Theory]
        [InlineData("Suite 5", "1 Main St\r\nSpringfield IL 62701\r\nSuite 5")]
        [InlineData(null, "1 Main St\r\nSpringfield IL 62701\r\n")]
        public void AnOlderDatabaseIsUpgradedAndKeepsItsRows(string address2, string address)
        {
            MakeOlderDatabase();
            // The placeholder is bound to the value; the cast to object lets ?? fall back to
            // DBNull.Value for a null address.
            Gateway.DataProvider.ExecuteNonQuery(Gateway.DataProvider.GetGenericCommand("UPDATE TT_CustomerDetails SET Address2 = ?", (object)address2 ?? DBNull.Value));
            ExporterHelper helper = new ExporterHelper();
            // The 4.3 version stamp makes IsDBCorrect report the database as not current.
            Assert.False(helper.IsDBCorrect());

            // This is armed before DoUpgrade, which opens the upgrade wizard.
            AnswerUpgradeWizard("rbUpgrade");
            helper.DoUpgrade();

            Assert.True(helper.IsDBCorrect());
            // The row added to the older schema must survive the upgrade.
            TimeEntry entry = (TimeEntry)TimeEntryService.GetAllTimeEntriesForUser(1)[0];
            Assert.Equal("kept entry", entry.Description);
            Assert.Equal(address, Convert.ToString(Gateway.DataProvider.ExecuteScalar("SELECT Address FROM TT_CustomerDetails")));
        }

        [Fact]
        public void DecliningTheUpgradePutsTheOlderDatabaseBack()
        {
            MakeOlderDatabase();
            ExporterHelper helper = new ExporterHelper();

            AnswerUpgradeWizard("rbDonot");
            helper.DoUpgrade();

            // Declining leaves the version at 4.3 and keeps the older rows readable.
            Assert.Equal("4.3", helper.LocalVersion);
            Assert.Equal("kept entry", ((TimeEntry)TimeEntryService.GetAllTimeEntriesForUser(1)[0]).Description);
        }

        /// <summary>
        /// A 4.3 database: the address in separate columns, and a time entry.
        /// </summary>
        private static void MakeOlderDatabase()
        {
            // Adds the separate address columns and fills them for every customer row. It then
            // stamps the version 4.3 and adds one entry for user 1 whose duration is two hours
            // past midnight of today.
            foreach (string column in new[] { "Address1", "Address2", "City", "State", "ZIP" })
                Gateway.DataProvider.ExecuteNonQuery("ALTER TABLE TT_CustomerDetails ADD " + column + " TEXT");
            Gateway.DataProvider.ExecuteNonQuery(Gateway.DataProvider.GetGenericCommand(
                "UPDATE TT_CustomerDetails SET Address1 = ?, Address2 = ?, City = ?, State = ?, ZIP = ?", "1 Main St", "Suite 5", "Springfield", "IL", "62701"));
            Gateway.DataProvider.ExecuteNonQuery("UPDATE Version SET Version = '4.3'");
            TimeEntry entry = new TimeEntry();
            entry.UserID = 1;
            entry.TaskID = 1;
            entry.ProjectID = 1;
            entry.Description = "kept entry";
            entry.EntryDate = DateTime.Today;
            entry.Duration = DateTime.Today.AddHours(2);
            TimeEntryService.AddNewTimeEntry(entry);
        }

        /// <summary>
        /// When the upgrade wizard opens, picks the choice and presses Finish.
        /// </summary>
        private static void AnswerUpgradeWizard(string choice)
        {
            // The wizard is found by its type name DBExport, the radio button by its field name
            // (rbUpgrade or rbDonot), and Finish by its text anywhere in the control tree.
            OnDialog("DBExport", form =>
            {
                Field<RadioButton>(form, choice).Checked = true;
                AllControls(form).OfType<Button>().First(b => b.Text == "Finish").PerformClick();
            });
        }

        private static void AnswerNextRequest(string value)
        {
            OnDialog("RequestForm", form =>
            {
                ((RequestForm)form).Value = value;
                // Setting DialogResult on a modal form closes it and returns from its ShowDialog.
                form.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>
        /// Hooks Application.Idle and, on each idle pass, looks for a visible form with that type
        /// name. The handler removes itself before answering, so it answers at most one form, and
        /// it stays attached until such a form appears.
        /// </summary>
        private static void OnDialog(string name, Action<Form> answer)
        {
            EventHandler idle = null;
            idle = delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == name && f.Visible);
                if (form == null)
                    return;
                Application.Idle -= idle;
                answer(form);
            };
            Application.Idle += idle;
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField gives null for an unknown name, so a renamed private field fails here with
            // a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Yields every descendant control depth first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }
    }

    /// <summary>
    /// A module's options page, as IModuleOptions hands it to Preferences.
    /// </summary>
    [OptionsPageDescription("Module", "Module page", "Module_Page")]
    public class ModulePage : OptionsPageBase
    {
    }
}
