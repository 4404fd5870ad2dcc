/*
 * Runs the WPF timer's caching data provider and view model against a first-start database,
 * checking results through the business services rather than the provider. A favourite flag and a
 * timed entry are written through the view model, then read back from the services and, after
 * ReloadTasksCache, from the provider's task list.
 */
using System;
using System.Linq;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using RenmeVio.ALBEZO.Timer;
using RenmeVio.ALBEZO.Timer.DataProvider;
using RenmeVio.ALBEZO.Timer.ViewModel;
using Xunit;
using TimerTask = RenmeVio.ALBEZO.Timer.Model.Task;

namespace ALBEZO.Tests.Wpf
{
    // The WPF timer's job on a first-start database: the task list, a favourite, and an entry that
    // is saved on a pause and updated on the next.
    [Collection("Database")]
    public class TimerDataProviderTests : FirstStartDatabase
    {
        [Fact]
        public void TimedTaskIsSavedOnPauseAndUpdatedOnTheNext()
        {
            // The 1 given here is the user id the later service checks pass.
            var provider = new CachingTaskTimerDataProvider(1);
            var model = new MultiTimerViewModel(provider, new TimerTests.Settings(), null);
            Task sample = (Task)TaskService.GetAllTasks()[0];
            TimerTask task = provider.GetTasks().Single(t => t.Id == sample.TaskID);
            Project project = ProjectService.GetProjectByID(sample.ProjectID);
            Assert.Equal(sample.Title, task.Name);
            Assert.Equal(project.Name, task.ProjectName);
            Assert.Equal(CustomerService.GetCustomerByID(project.CustomerID).CompanyName, task.CustomerName);
            Assert.False(task.IsFavorite);
            Assert.Null(task.TodayTaskDuration);

            task.IsFavorite = true;
            model.UpdateFavoriteTaskCommand.Execute(task);
            Assert.True(FavoriteTaskService.IsFavoriteForUser(sample.TaskID, 1));

            // Ids of entries already there, so the one this test adds can be picked out.
            var before = TimeEntryService.GetAllTimeEntriesForUser(1).Cast<TimeEntry>().Select(e => e.EntryLogID).ToList();
            model.SelectedTask = task;
            // Two runs set to 90 and then 150 seconds yield a single new entry of 150 seconds,
            // 00:02:30, so the second stop updates the entry the first saved.
            model.Timer.Start();
            model.Timer.TimeCounter.Duration = 90;
            model.Timer.Stop();
            model.Timer.Start();
            model.Timer.TimeCounter.Duration = 150;
            model.Timer.Stop();

            TimeEntry entry = TimeEntryService.GetAllTimeEntriesForUser(1).Cast<TimeEntry>().Single(e => !before.Contains(e.EntryLogID));
            Assert.Equal(sample.TaskID, entry.TaskID);
            Assert.Equal(sample.ProjectID, entry.ProjectID);
            Assert.Equal(DateTime.Today, entry.EntryDate);
            Assert.Equal(new TimeSpan(0, 2, 30), entry.Duration.TimeOfDay);
            // No start time is stored for an entry timed this way.
            Assert.Equal(DBNull.Value, entry.From);

            // The cache is read again so the favourite and today's 150 seconds come from stored
            // data.
            provider.ReloadTasksCache();
            task = provider.GetTasks().Single(t => t.Id == sample.TaskID);
            Assert.True(task.IsFavorite);
            Assert.Equal(150, task.TodayTaskDuration);
        }
    }
}
