/*
 * Fills a temporary user folder with one saved report, then builds the reports list view over it
 * and drives its private handlers by reflection. 'Weekly' is saved before the view exists, so the
 * view finds it when it first reads the folder; later saves have to reach the list through the
 * folder watcher. Each case picks an item with Select, calls the handler that a user action would
 * run, and checks both the folder's files and the list's items. Dispose frees the view, then the
 * database fixture, then removes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Modules;
using ALBEZO.Reports;
using Xunit;

namespace ALBEZO.Tests.Reports
{
    /// <summary>
    /// The reports module's list of saved reports (ALBEZO.Modules.Reports ReportsView) over the user's report folder:
    /// the create entry first, then one item per saved report; rename and delete of a report.
    /// </summary>
    [Collection("Database")]
    public class ReportsViewTests : FirstStartDatabase, IDisposable
    {
        private readonly string _reportFolder = Path.Combine(Path.GetTempPath(), "albezo-reports-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly ReportsView _view;
        private readonly ListView _list;

        public ReportsViewTests()
        {
            NavigationHelper.CurrentUser = UserService.GetUserByID(1);
            Directory.CreateDirectory(_reportFolder);
            // Set before SaveReport and before the view is built, so both use the temporary
            // folder.
            typeof(NavigationHelper).GetField("_userApplicationDataFolder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, _reportFolder);

            SaveReport("Weekly");

            _view = new ReportsView();
            _list = (ListView)typeof(ReportsView).GetField("_lstvPage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_view);
            // Creates the view's handle without showing it.
            _view.CreateControl();
        }

        /// <summary>Saves a report as the wizard's last step does.</summary>
        private static void SaveReport(string name)
        {
            // GenerateMetaData writes the file as FileName plus '.xml' into the current user
            // folder.
            SummaryTimesheetReport report = new SummaryTimesheetReport { FileName = name, AllowedUsers = "0,", From = DateTime.Today, To = DateTime.Today };
            report.AddCustomer((Customer)CustomerService.GetAllCustomers(false)[0]);
            ReportMetadataGeneratorFactory.CreateForReport(report).GenerateMetaData(report);
        }

        void IDisposable.Dispose()
        {
            _view.Dispose();
            Dispose();
            Directory.Delete(_reportFolder, true);
        }

        private void Invoke(string method, params object[] args)
        {
            typeof(ReportsView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_view, args);
        }

        private ListViewItem Select(string name)
        {
            // Only the named item ends up selected; Single throws if no item, or more than one,
            // has that name.
            _list.SelectedItems.Clear();
            ListViewItem item = _list.Items.Cast<ListViewItem>().Single(i => i.Text == name);
            item.Selected = true;
            Assert.Equal(name, _list.SelectedItems[0].Text);
            return item;
        }

        [Fact]
        public void SavedReportsAreListedAfterTheCreateEntry()
        {
            Assert.Equal("Create a new report", _list.Items[0].Text);
            // Items after the create entry, minus the empty-text ones, must be just the one saved
            // report.
            Assert.Equal(new[] { "Weekly" }, _list.Items.Cast<ListViewItem>().Skip(1).Select(i => i.Text).Where(t => t != ""));
        }

        /// <summary>
        /// The folder's watcher lists a report saved while the list is shown, through the list's
        /// own thread: not before that thread handles its messages.
        /// </summary>
        [Fact]
        public void AReportSavedWhileTheListIsShownIsListedOnItsThread()
        {
            SaveReport("Monthly");
            // No messages are handled during the sleep, so the item must not be there yet, even if
            // the watcher saw the file.
            System.Threading.Thread.Sleep(1000);
            Assert.DoesNotContain("Monthly", _list.Items.Cast<ListViewItem>().Select(i => i.Text));

            // Pumps messages for up to ten seconds until the item shows up.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!_list.Items.Cast<ListViewItem>().Any(i => i.Text == "Monthly") && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.Contains("Monthly", _list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void RenameMovesTheReportFile()
        {
            ListViewItem item = Select("Weekly");

            // Acts as a finished in-place edit that renames the item to 'Monthly'.
            Invoke("_lstvPage_AfterLabelEdit", _list, new LabelEditEventArgs(item.Index, "Monthly"));

            Assert.True(File.Exists(_reportFolder + "Monthly.xml"));
            Assert.False(File.Exists(_reportFolder + "Weekly.xml"));
            Assert.IsType<SummaryTimesheetReport>(ReportRestorerFactory.CreateRestorer(_reportFolder + "Monthly.xml").RestoreFromMetaData());
        }

        [Fact]
        public void DeleteAfterConfirmationRemovesTheReportAndItsItem()
        {
            Select("Weekly");
            // Answers the confirmation with OK once it shows.
            Timer confirm = new Timer { Interval = 200 };
            confirm.Tick += delegate
            {
                // A Windows Forms timer ticks on this thread, so it runs inside the confirmation's
                // message loop while DeleteReport waits. The forms are copied to a list because
                // closing one changes that collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button button in form.Controls.OfType<Button>().Where(b => b.Text == "OK"))
                    {
                        // Stopped first so that no later tick clicks another OK.
                        confirm.Stop();
                        button.PerformClick();
                    }
            };
            confirm.Start();

            Invoke("DeleteReport", _list, EventArgs.Empty);

            Assert.False(File.Exists(_reportFolder + "Weekly.xml"));
            Assert.DoesNotContain("Weekly", _list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("Create a new report", _list.Items[0].Text);
        }
    }
}
