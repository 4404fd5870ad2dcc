using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Properties;
using ALBEZO.Controls;
using ALBEZO.Controls.Grid;
using ALBEZO.Modules.Timesheet;
using Rensatix.Windows.UI.Framework;
using SourceGrid3;
using Xunit;

namespace ALBEZO.Tests.Timesheet
{
    /// <summary>
    /// The timesheet module as the main window makes it (its view on the landing panel, the
    /// commands of the Actions values), on a new database with the administrator logged in.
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
    }
}
