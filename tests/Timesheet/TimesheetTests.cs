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
using ALBEZO.Common.Properties;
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
    public class TimesheetTests : FirstStartDatabase
    {
        private readonly Task _task;
        private TimesheetView _view;

        public TimesheetTests()
        {
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            UserService.LogInEx(admin.UserName, admin.Password, true, ref current);
            NavigationHelper.CurrentUser = current;
            ObjectsTree.FillData();
            _task = (Task)TaskService.GetAllTasks()[0];
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
                if (GUIHelper.Manager.Commands[action.ToString()] == null)
                    GUIHelper.Manager.Commands.Add(new Command(action.ToString(), delegate { }));
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new ThreadSynchronizationContext());
        }

        private TimesheetView ShowTimesheet()
        {
            Shell.ViewManager = new ViewManager(new Panel());
            new TimesheetModule().OnLoad();
            _view = (TimesheetView)Shell.ViewManager.LastView;
            return _view;
        }

        private static T Find<T>(Control parent) where T : Control
        {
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
            int column = grid.Columns.Cast<DataGridColumn>().ToList().FindIndex(c => tag.Equals(c.Tag));
            return new CellContext(grid, new Position(row + grid.FixedRows, column)).DisplayText;
        }

        /// <summary>
        /// A row of the grid with the task the task editor puts in (its project, category, rates
        /// and names) and a duration.
        /// </summary>
        private DataRowView NewRow(BaseGrid grid, DateTime duration)
        {
            DataRowView row = grid.DataSource.AddNew();
            row["TaskID"] = _task.TaskID;
            row["ProjectId"] = _task.ProjectID;
            row["CategoryId"] = _task.CategoryID;
            row["CustomerId"] = ((Project)ObjectsTree.AllProjects[_task.ProjectID]).CustomerID;
            row["RateType"] = _task.RateType;
            row["TaskHourlyRate"] = (object)_task.Rate ?? DBNull.Value;
            row["TaskFixedAmount"] = (object)_task.Amount ?? DBNull.Value;
            row["UserRate"] = NavigationHelper.CurrentUser.Rate;
            row["TaskName"] = _task.Title;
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
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        /// <summary>
        /// The table view shown with its rows loaded.
        /// </summary>
        private BaseGrid ShowTable(int rows)
        {
            TimesheetView view = ShowTimesheet();
            view.SelectPane(1, false);
            BaseGrid grid = Find<BaseGrid>(view.Panes[1]);
            Pump(() => grid.DataSource != null && grid.GetRows().Count == rows);
            return grid;
        }

        private TimeEntry Log(int userId, DateTime day, TimeSpan duration, bool billable)
        {
            return TimeEntryService.AddNewTimeEntry(0, userId, _task.ProjectID, _task.CategoryID, _task.TaskID, "", DateTime.Today.Add(duration), day,
                day.AddHours(9), day.AddHours(9).Add(duration), billable, false);
        }

        private static TimeEntry Stored(int id)
        {
            return (TimeEntry)TimeEntryService.Mapper.Find(id);
        }

        /// <summary>
        /// Clicks the button of a group operation shown over the table.
        /// </summary>
        private static void Run<T>(Control view) where T : Control
        {
            Control button = Find<Control>(Find<T>(view));
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Answers the dialog the next step opens (a confirmation, the task choice) from within its
        /// modal loop.
        /// </summary>
        private static void Answer(Func<Form, bool> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Visible && answer(form))
                    {
                        timer.Dispose();
                        return;
                    }
            };
            timer.Start();
        }

        private static bool ClickButton(Form form, string text)
        {
            Button button = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void EntryLoggedInTheDailyLoggerIsSavedForTheCurrentUserAndShowsInTheWeek()
        {
            TimesheetView view = ShowTimesheet();
            DailyLoggerView logger = (DailyLoggerView)view.Panes[0];
            BaseGrid grid = Find<BaseGrid>(logger);

            DataRowView row = NewRow(grid, DateTime.Today.AddHours(2).AddMinutes(30));

            TimeEntry saved = (TimeEntry)TimeEntryService.GetAllTimeEntriesForUser(NavigationHelper.CurrentUser.UserId)[0];
            Assert.Equal(DateTime.Today, saved.EntryDate);
            Assert.Equal(new TimeSpan(2, 30, 0), saved.Duration.TimeOfDay);
            Assert.Equal(new TimeSpan(2, 30, 0), new TimeSpan(Find<WeeklyView>(logger).Model.SelectedWeek.WeekHours.Hours, Find<WeeklyView>(logger).Model.SelectedWeek.WeekHours.Minutes, 0));

            row.BeginEdit();
            row["Description"] = "Design review";
            row.EndEdit();
            Assert.Equal("Design review", Shown(grid, 0, "Description"));
            Assert.Equal("02:30", Shown(grid, 0, "Duration"));
        }

        [Fact]
        public void RowAddedEditedAndDeletedInTheTableIsStored()
        {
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

            row.Delete();
            Assert.True(Stored(added.EntryLogID).IsDeleted);
            Assert.Empty(grid.GetRows());
        }

        [Fact]
        public void CheckedLogsAreApprovedUnapprovedMovedAndDeleted()
        {
            Task other = new Task { Title = "Testing", ProjectID = _task.ProjectID, CategoryID = _task.CategoryID, Status = _task.Status,
                EstStartDate = DateTime.Today, EstEndTime = DateTime.Today, Rate = 0m, RateType = _task.RateType };
            other = TaskService.AddNewTask(other);
            ObjectsTree.FillData();
            TimeEntry first = Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(1, 0, 0), true);
            TimeEntry second = Log(NavigationHelper.CurrentUser.UserId, DateTime.Today, new TimeSpan(2, 0, 0), true);
            BaseGrid grid = ShowTable(2);
            Control table = _view.Panes[1];
            grid.GetRows()[0][BaseGrid.CheckColumnName] = true;

            Run<ApproveTimeLogs>(table);
            Assert.True(Stored(first.EntryLogID).Approved);
            Assert.False(Stored(second.EntryLogID).Approved);

            Run<UnapproveTimeLogs>(table);
            Assert.False(Stored(first.EntryLogID).Approved);

            grid.SelectAll();
            Answer(form => form is SelectTaskForm && SelectTask((SelectTaskForm)form, other.TaskID));
            Run<MoveTimeLogsToTask>(table);
            Assert.Equal(other.TaskID, Stored(first.EntryLogID).TaskID);
            Assert.Equal(other.TaskID, Stored(second.EntryLogID).TaskID);

            Answer(form => ClickButton(form, "Yes"));
            Run<DeleteTimeLogsFromGrid>(table);
            Assert.True(Stored(first.EntryLogID).IsDeleted);
            Assert.True(Stored(second.EntryLogID).IsDeleted);
        }

        private static bool SelectTask(SelectTaskForm form, int taskId)
        {
            TreeView tree = AllControls(form).OfType<TreeView>().First();
            TreeNode node = Nodes(tree.Nodes).First(n => n.Tag is Task && ((Task)n.Tag).TaskID == taskId);
            tree.SelectedNode = node;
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
