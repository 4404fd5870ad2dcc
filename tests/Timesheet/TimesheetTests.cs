/*
 * Builds the timesheet module the way the main window does and exercises its daily logger pane and
 * its table pane. The tests cover adding, editing and deleting rows, group operations on checked
 * rows, filters, the approval setting, duration totals and an operation added from outside. The
 * constructor logs in the administrator, fills the object tree, and takes the first task as the
 * one every row and log uses. It also registers a no-op command for each Actions value still
 * missing and installs a context that posts to this thread. Helpers show the module on a fresh
 * panel, find controls depth-first, pump window messages until the grid's rows arrive, and answer
 * modal dialogs from the idle event. Dispose restores the previous context before the database is
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using MainSettings = ALBEZO.Common.Properties.MainSettings;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.Filters;
using ALBEZO.Controls.Grid;
using ALBEZO.GUI;
using ALBEZO.Modules.Timesheet;
using Rensatix.Windows.UI.Framework;
using SourceGrid3;
using Task = ALBEZO.BusinessLogic.Entities.Task;
using Xunit;

namespace ALBEZO.Tests.Timesheet
{
    /// <summary>
    /// The timesheet module as the main window makes it (its view on the landing panel, the
    /// commands of the Actions values, the windows' thread posting to itself as the Launcher sets
    /// it), on a new database with the administrator logged in.
    /// </summary>
    [Collection("Database")]
    public class TimesheetTests : FirstStartDatabase, IDisposable
    {
        /// <summary>
        /// Captured before the constructor replaces the context, so Dispose can put it back.
        /// </summary>
        private readonly SynchronizationContext _otherContext = SynchronizationContext.Current;
        /// <summary>
        /// The first task of the new database; NewRow and Log put every entry on it.
        /// </summary>
        private readonly Task _task;
        /// <summary>
        /// Set by ShowTimesheet and by the exported-operation test; the other tests reach the panes
        /// through it.
        /// </summary>
        private TimesheetView _view;

        public TimesheetTests()
        {
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            // LogInEx fills current with the logged-in user, which then becomes the program's
            // current user.
            UserService.LogInEx(admin.UserName, admin.Password, true, ref current);
            NavigationHelper.CurrentUser = current;
            // Loads the object tree that NewRow reads the task's project from. Tests that add a
            // task or user fill it again.
            ObjectsTree.FillData();
            _task = (Task)TaskService.GetAllTasks()[0];
            // Names already registered, for example by an earlier test, are skipped, so the same
            // command is never added twice.
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
                if (GUIHelper.Manager.Commands[action.ToString()] == null)
                    GUIHelper.Manager.Commands.Add(new Command(action.ToString(), delegate { }));
            // With AutoInstall off, creating the first control does not replace the context set on
            // the next line with a Windows Forms one.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new ThreadSynchronizationContext());
        }

        /// <summary>
        /// The runner calls this explicit implementation through IDisposable. Inside it, Dispose()
        /// can only resolve to the inherited public Dispose, which removes the database after the
        /// context and AutoInstall are restored.
        /// </summary>
        void IDisposable.Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(_otherContext);
            WindowsFormsSynchronizationContext.AutoInstall = true;
            Dispose();
        }

        private TimesheetView ShowTimesheet()
        {
            // A new panel and view manager each time, so the view taken as LastView is the one
            // this call's OnLoad added.
            Shell.ViewManager = new ViewManager(new Panel());
            new TimesheetModule().OnLoad();
            _view = (TimesheetView)Shell.ViewManager.LastView;
            return _view;
        }

        private static T Find<T>(Control parent) where T : Control
        {
            // Depth-first in control order: a child is tested before its own children, the first
            // match wins, and null comes back when there is none.
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    return (T)child;
                T found = Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static string Shown(BaseGrid grid, int row, string tag)
        {
            // The column is found by its Tag, and FixedRows skips the header rows: with one fixed
            // row, data row 0 is grid row 1.
            int column = grid.Columns.Cast<DataGridColumn>().ToList().FindIndex(c => tag.Equals(c.Tag));
            return new CellContext(grid, new Position(row + grid.FixedRows, column)).DisplayText;
        }

        /// <summary>
        /// A row of the grid with the task the task editor puts in (its project, category, rates
        /// and names) and a duration.
        /// </summary>
        private DataRowView NewRow(BaseGrid grid, DateTime duration)
        {
            // AddNew opens a row on the grid's data source and the values below fill it. EndEdit
            // commits it, and the tests expect that commit to store the entry.
            DataRowView row = grid.DataSource.AddNew();
            row["TaskID"] = _task.TaskID;
            row["ProjectId"] = _task.ProjectID;
            row["CategoryId"] = _task.CategoryID;
            row["CustomerId"] = ((Project)ObjectsTree.AllProjects[_task.ProjectID]).CustomerID;
            row["RateType"] = _task.RateType;
            // Boxing a null nullable gives null, so the ?? puts DBNull in the column when the task
            // has no rate or amount.
            row["TaskHourlyRate"] = (object)_task.Rate ?? DBNull.Value;
            row["TaskFixedAmount"] = (object)_task.Amount ?? DBNull.Value;
            row["UserRate"] = NavigationHelper.CurrentUser.Rate;
            row["TaskName"] = _task.Title;
            // The duration is a DateTime whose time of day is the length, for example today at
            // 02:30 for two and a half hours.
            row["Duration"] = duration;
            row.EndEdit();
            return row;
        }

        /// <summary>
        /// Runs the windows' messages until the condition holds (the table view loads its rows on a
        /// BackgroundWorker).
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            // Ten seconds at most. On timeout the loop just stops, and the caller's assertions
            // report the failure.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents lets the loaded rows and posted callbacks reach the controls on this
                // thread.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One more pass after the loop, so messages queued by the last change are handled
            // before the test goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// The table view shown with its rows loaded.
        /// </summary>
        private BaseGrid ShowTable(int rows)
        {
            TimesheetView view = ShowTimesheet();
            // Pane 1 is the table; pane 0 is the daily logger.
            view.SelectPane(1, false);
            BaseGrid grid = Find<BaseGrid>(view.Panes[1]);
            // Waits until a data source exists and holds the expected number of rows.
            Pump(() => grid.DataSource != null && grid.GetRows().Count == rows);
            return grid;
        }

        private TimeEntry Log(int userId, DateTime day, TimeSpan duration, bool billable)
        {
            // The entry starts at 09:00 and ends after its duration, so a 1 h 45 min log runs from
            // 09:00 to 10:45 and carries the same length as its time-of-day duration. Its
            // description is empty.
            return TimeEntryService.AddNewTimeEntry(0, userId, _task.ProjectID, _task.CategoryID, _task.TaskID, "", DateTime.Today.Add(duration), day,
                day.AddHours(9), day.AddHours(9).Add(duration), billable, false);
        }

        private static TimeEntry Stored(int id)
        {
            // Reads the entry again by id, so changes made through the grid or an operation are
            // checked in storage.
            return (TimeEntry)TimeEntryService.Mapper.Find(id);
        }

        /// <summary>
        /// Clicks the button of a group operation shown over the table.
        /// </summary>
        private static void Run<T>(Control view) where T : Control
        {
            // Find<Control> on the operation returns its first child, which is taken as its
            // button.
            Control button = Find<Control>(Find<T>(view));
            // OnClick is protected on Control, so it is invoked by reflection. This raises Click
            // on any control type, not only on a Button.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Answers the dialog the next step opens (a confirmation, the task choice) from within its
        /// modal loop.
        /// </summary>
        private static void Answer(Func<Form, bool> answer)
        {
            // Declared before it is assigned, so the handler can remove itself.
            EventHandler idle = null;
            idle = delegate
            {
                // Copied to a list because answering can close forms and change OpenForms while it
                // is being read. Only visible modal forms on this thread are offered; an answer of
                // false means keep waiting.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Visible && form.Modal && !form.InvokeRequired && answer(form))
                    {
                        Application.Idle -= idle;
                        return;
                    }
            };
            // Idle fires inside the dialog's modal message loop, so the handler must be registered
            // before the step that opens the dialog.
            Application.Idle += idle;
        }

        private static bool ClickButton(Form form, string text)
        {
            // Mnemonic markers are dropped before comparing, so "&Yes" matches "Yes".
            Button button = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            // False tells Answer the form was not the one expected, so it keeps listening.
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                // A lazy pre-order walk over every descendant, with parents before their children.
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void EntryLoggedInTheDailyLoggerIsSavedForTheCurrentUserAndShowsInTheWeek()
        {
            TimesheetView view = ShowTimesheet();
            // Pane 0 is the daily logger; its grid takes the new row.
            DailyLoggerView logger = (DailyLoggerView)view.Panes[0];
            BaseGrid grid = Find<BaseGrid>(logger);
            Assert.Equal("Select all", AllControls(logger).OfType<CheckBox>().Single(box => box.Name == "_cbSelectAll").Text);

            DataRowView row = NewRow(grid, DateTime.Today.AddHours(2).AddMinutes(30));

            // Index 0 is safe because this is the only entry for this user in the new database.
            TimeEntry saved = (TimeEntry)TimeEntryService.GetAllTimeEntriesForUser(NavigationHelper.CurrentUser.UserId)[0];
            Assert.Equal(DateTime.Today, saved.EntryDate);
            Assert.Equal(new TimeSpan(2, 30, 0), saved.Duration.TimeOfDay);
            // The weekly view's total for the selected week equals this one entry.
            Assert.Equal(new TimeSpan(2, 30, 0), new TimeSpan(Find<WeeklyView>(logger).Model.SelectedWeek.WeekHours.Hours, Find<WeeklyView>(logger).Model.SelectedWeek.WeekHours.Minutes, 0));

            // Editing through BeginEdit and EndEdit updates the shown cells, and the duration is
            // displayed as hours and minutes.
            row.BeginEdit();
            row["Description"] = "Design review";
            row.EndEdit();
            Assert.Equal("Design review", Shown(grid, 0, "Description"));
            Assert.Equal("02:30", Shown(grid, 0, "Duration"));
        }

        [Fact]
        public void RowAddedEditedAndDeletedInTheTableIsStored()
        {
            // No entries exist yet, so the table is shown empty.
            BaseGrid grid = ShowTable(0);

            DataRowView row = NewRow(grid, DateTime.Today.AddHours(1));
            TimeEntry added = (TimeEntry)TimeEntryService.GetAllTimeEntriesForUser(NavigationHelper.CurrentUser.UserId)[0];
            Assert.Equal(DateTime.Today, added.EntryDate);

            row.BeginEdit();
            row["Description"] = "Planning";
            row["Duration"] = DateTime.Today.AddHours(3);
            row.EndEdit();
            Assert.Equal("Planning", Stored(added.EntryLogID).Description);
            Assert.Equal(new TimeSpan(3, 0, 0), Stored(added.EntryLogID).Duration.TimeOfDay);

            // Deleting the row marks the stored entry as deleted rather than removing it, and the
            // grid drops the row.
            row.Delete();
            Assert.True(Stored(added.EntryLogID).IsDeleted);
            Assert.Empty(grid.GetRows());
        }

        [Fact]
        public void CheckedLogsAreApprovedUnapprovedMovedAndDeleted()
        {
            // A second task on the same project and category serves as the target of the move. The
            // tree is refilled so the task choice dialog can list it.
            Task other = new Task { Title = "Testing", ProjectID = _task.ProjectID, CategoryID = _task.CategoryID, Status = _task.Status,
                EstStartDate = DateTime.Today, EstEndTime = DateTime.Today, Rate = 0m, RateType = _task.RateType };
            other = TaskService.AddNewTask(other);
            ObjectsTree.FillData();
            TimeEntry first = Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(1, 0, 0), true);
            TimeEntry second = Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(2, 0, 0), true);
            BaseGrid grid = ShowTable(2);
            Control table = _view.Panes[1];
            // Only the first row is checked, so approving touches only the first entry.
            grid.GetRows()[0][BaseGrid.CheckColumnName] = true;

            Run<ApproveTimeLogs>(table);
            Assert.True(Stored(first.EntryLogID).Approved);
            Assert.False(Stored(second.EntryLogID).Approved);

            Run<UnapproveTimeLogs>(table);
            Assert.False(Stored(first.EntryLogID).Approved);

            // Both rows are selected for the move and the delete.
            grid.SelectAll();
            // Registered before Run because the task choice opens modally inside it. The answer
            // picks the new task and presses OK.
            Answer(form => form is SelectTaskForm && SelectTask((SelectTaskForm)form, other.TaskID));
            Run<MoveTimeLogsToTask>(table);
            // The action leaves its closed dialog to the collector; it goes here, before the next tests' dialogs.
            foreach (Form form in Application.OpenForms.Cast<Form>().OfType<SelectTaskForm>().ToList())
                form.Dispose();
            Assert.Equal(other.TaskID, Stored(first.EntryLogID).TaskID);
            Assert.Equal(other.TaskID, Stored(second.EntryLogID).TaskID);

            // The delete asks for confirmation; the handler presses Yes.
            Answer(form => ClickButton(form, "Yes"));
            Run<DeleteTimeLogsFromGrid>(table);
            Assert.True(Stored(first.EntryLogID).IsDeleted);
            Assert.True(Stored(second.EntryLogID).IsDeleted);
        }

        [Fact]
        public void DateRangeAndUserFiltersNarrowTheTable()
        {
            User ann = UserService.AddNewUser(new User { UserName = "ann", DisplayName = "Ann", Password = "", RoleId = Roles.User, IsEnabled = true });
            ObjectsTree.FillData();
            // Counts the days back to the start of the week. With today a Wednesday and weeks
            // starting on Monday, (3 - 1 + 7) % 7 = 2. The lastWeek entry falls on the day before,
            // the previous week's last day.
            DateTime weekStart = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek - (int)MainSettings.Default.DayOfWeekStart + 7) % 7));
            TimeEntry mine = Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(1, 0, 0), true);
            TimeEntry annS = Log(ann.UserId, DateTime.Today, new TimeSpan(2, 0, 0), true);
            TimeEntry lastWeek = Log(NavigationHelper.CurrentUser.UserId, weekStart.AddDays(-1), new TimeSpan(3, 0, 0), true);
            // Only two rows appear, because the default range leaves out the entry from the
            // previous week.
            BaseGrid grid = ShowTable(2);
            // Row ids are read from the grid on each call, so a Pump condition sees the rows after
            // each filter change.
            Func<List<int>> shown = () => grid.GetRows().ConvertAll(row => (int)row["EntryLogId"]);
            Assert.Equal(new[] { mine.EntryLogID, annS.EntryLogID }, shown().OrderBy(id => id));

            // The user filter reports a check once it is done, through its window (as shown).
            IntPtr handle = Find<LogUserFilter>(_view.Panes[1]).Handle;
            CheckedListBox users = AllControls(_view.Panes[1]).OfType<CheckedListBox>().First();
            // Checking the new user alone narrows the table to that user's entry.
            users.SetItemChecked(users.Items.Cast<User>().ToList().FindIndex(user => user.UserId == ann.UserId), true);
            Pump(() => shown().Count == 1);
            Assert.Equal(new[] { annS.EntryLogID }, shown());

            // Checking item 0 as well brings the table back to two rows.
            users.SetItemChecked(0, true);
            Pump(() => shown().Count == 2);
            ComboBox range = AllControls(Find<DateRangeFilter>(_view.Panes[1])).OfType<ComboBox>().First();
            // The combo's index is taken from the DateRangeKind value. Last week leaves only the
            // entry logged before weekStart.
            range.SelectedIndex = (int)DateRangeKind.LastWeek;
            Pump(() => shown().Count == 1);
            Assert.Equal(new[] { lastWeek.EntryLogID }, shown());
        }

        [Fact]
        public void ApproveColumnAndActionsAreLeftOutWhenApprovalIsOff()
        {
            // A global setting, saved here and restored in finally because later tests read it.
            bool approve = MainSettings.Default.IsApproveUsing;
            try
            {
                MainSettings.Default.IsApproveUsing = false;
                Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(1, 0, 0), true);
                // Each ShowTable builds a new view, which reads the setting when it is made.
                BaseGrid grid = ShowTable(1);
                Assert.DoesNotContain(grid.Columns.Cast<DataGridColumn>(), column => "Approved".Equals(column.Tag));
                // With approval off, the approve and unapprove operations report themselves
                // unsupported.
                Assert.False(Find<ApproveTimeLogs>(_view.Panes[1]).IsSupported);
                Assert.False(Find<UnapproveTimeLogs>(_view.Panes[1]).IsSupported);

                MainSettings.Default.IsApproveUsing = true;
                grid = ShowTable(1);
                Assert.Contains(grid.Columns.Cast<DataGridColumn>(), column => "Approved".Equals(column.Tag));
                Assert.True(Find<ApproveTimeLogs>(_view.Panes[1]).IsSupported);
            }
            finally
            {
                MainSettings.Default.IsApproveUsing = approve;
            }
        }

        [Fact]
        public void TotalsAreShownInBothDurationMeasures()
        {
            DurationMeasure measure = MainSettings.Default.DurationMeasure;
            try
            {
                // Hours and minutes first, with one billable log of 1 h 45 min and one
                // non-billable log of 30 min.
                MainSettings.Default.DurationMeasure = DurationMeasure.HoursMinutes;
                Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(1, 45, 0), true);
                Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(0, 30, 0), false);
                ShowTable(2);
                Control table = _view.Panes[1];
                Func<string, string> label = name => table.Controls.Find(name, true)[0].Text;
                // The totals follow the rows shown, after the load.
                Pump(() => label("lbDuration") != "00:00");
                // The labels show billable, non-billable and total time: 1:45 + 0:30 = 2:15.
                Assert.Equal(new[] { "01:45", "00:30", "02:15" }, new[] { label("lbbDuration"), label("lbnDuration"), label("lbDuration") });

                // Switching the measure updates the labels without a reload: 1 h 45 min is 1.75 h,
                // 30 min is 0.5 h, and the total is 2.25 h.
                MainSettings.Default.DurationMeasure = DurationMeasure.FractionOfHour;
                Assert.Equal(new[] { 1.75m, 0.5m, 2.25m }, new[] { label("lbbDuration"), label("lbnDuration"), label("lbDuration") }.Select(decimal.Parse));
            }
            finally
            {
                MainSettings.Default.DurationMeasure = measure;
            }
        }

        [Fact]
        public void OperationAnotherModuleExportsRunsOnTheCheckedLogsOfTheTable()
        {
            TimeEntry entry = Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(1, 0, 0), true);
            Shell.ViewManager = new ViewManager(new Panel());
            TimesheetModule module = new TimesheetModule();
            ExportedOperation exported = new ExportedOperation();
            // Checks that the operation's item type is the one the module takes.
            Assert.Equal(exported.ItemType, module.SupportedOperationsType);
            // Added before OnLoad, so the view built on load includes it among the table's
            // operations.
            module.AddItemOperations(new List<ALBEZO.Controls.ItemsOperations.IGroupOperation> { exported });
            module.OnLoad();
            _view = (TimesheetView)Shell.ViewManager.LastView;
            _view.SelectPane(1, false);
            BaseGrid grid = Find<BaseGrid>(_view.Panes[1]);
            Pump(() => grid.DataSource != null && grid.GetRows().Count == 1);
            // SelectAll checks the one row, so that row is passed to the operation.
            grid.SelectAll();

            // The operation's first child is the button built in its constructor, so Run clicks
            // it.
            Run<ExportedOperation>(_view.Panes[1]);
            Assert.Equal(new[] { entry.EntryLogID }, exported.Rows.ConvertAll(log => log.EntryLogID));
        }

        /// <summary>
        /// An operation on time logs as a module exports it (the invoice module's "Create
        /// invoice"): a button that takes the checked logs.
        /// </summary>
        public class ExportedOperation : ALBEZO.Controls.ItemsOperations.GroupOperationControl<TimeEntry>
        {
            /// <summary>
            /// The rows the last run received; null until the operation runs.
            /// </summary>
            public List<TimeEntry> Rows;

            public ExportedOperation()
            {
                Button button = new Button();
                // The click calls the base class's ExecuteOperation; the test expects
                // OperationImplementation to receive the checked rows.
                button.Click += delegate { ExecuteOperation(); };
                Controls.Add(button);
            }

            public override ALBEZO.Controls.ItemsOperations.ItemType ItemType { get { return ALBEZO.Controls.ItemsOperations.ItemType.TimeLog; } }
            /// <summary>
            /// Administrator only, in the Pro and Pro trial versions.
            /// </summary>
            protected override Roles[] SupportedRoles { get { return new[] { Roles.Administrator }; } }
            protected override Versions[] SupportedVersions { get { return new[] { Versions.Pro, Versions.ProTrial }; } }
            protected override bool ShowWaitWindow { get { return false; } }
            /// <summary>
            /// No confirmation, no wait window and every row accepted, so nothing stops the run for
            /// input.
            /// </summary>
            protected override bool ExecuteConfirmation() { return true; }
            public override bool ValidateRows(List<TimeEntry> rows) { return true; }
            /// <summary>
            /// Keeps the list it receives, so the test can compare ids.
            /// </summary>
            protected override void OperationImplementation(List<TimeEntry> rows, params object[] p) { Rows = rows; }
        }

        private static bool SelectTask(SelectTaskForm form, int taskId)
        {
            TreeView tree = AllControls(form).OfType<TreeView>().First();
            // Searches the whole tree in pre-order for the node tagged with that task.
            TreeNode node = Nodes(tree.Nodes).First(n => n.Tag is Task && ((Task)n.Tag).TaskID == taskId);
            tree.SelectedNode = node;
            // Returns false if the dialog has no OK button, so Answer keeps waiting.
            return ClickButton(form, "OK");
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }
    }
}
