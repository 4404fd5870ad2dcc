/*
 * Signs in the lowest-id administrator, fills ObjectsTree and picks the first task. Two paths are
 * then checked. In the first, a TimeEntry is handed to TimeEntryPane through SetEntity, stored by
 * SaveEntity and read back through TimeEntryService. In the second, a favourite task is added
 * through FavoriteTaskService and looked up through CacheFavoriteTasks.Instance.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Controls;
using Xunit;

namespace ALBEZO.Tests.Controls
{
    /// <summary>
    /// The time entry pane and the favourites cache on a new database, as the tray menu's
    /// "Add time entry" and favourite tasks use them, with the administrator logged in.
    /// </summary>
    [Collection("Database")]
    public class TimeEntryPaneTests : FirstStartDatabase
    {
        private readonly Task _task;

        public TimeEntryPaneTests()
        {
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            UserService.LogInEx(admin.UserName, admin.Password, true, ref current);
            NavigationHelper.CurrentUser = current;
            ObjectsTree.FillData();
            _task = (Task)TaskService.GetAllTasks()[0];
        }

        [Fact]
        public void EntrySetOnThePaneIsSavedForTheCurrentUser()
        {
            Project project = (Project)ObjectsTree.AllProjects[_task.ProjectID];
            TimeEntry entry = new TimeEntry();
            entry.ProjectID = project.ProjectID;
            entry.TaskID = _task.TaskID;
            entry.Description = "Design review";
            // Duration is held as a DateTime whose time of day is the length, 1:45 here; only
            // TimeOfDay is compared after saving.
            entry.Duration = DateTime.Today.AddHours(1).AddMinutes(45);
            // The entry is set at 14:00 yesterday, but the saved EntryDate is expected to be
            // yesterday at midnight, so the time part is dropped on save.
            entry.EntryDate = DateTime.Today.AddDays(-1).AddHours(14);

            TimeEntryPane pane = new TimeEntryPane();
            pane.SetEntity(entry);
            // SetEntity is expected to select the customer and task objects held in ObjectsTree,
            // which Assert.Same checks by reference.
            Assert.Same(ObjectsTree.Customers[project.CustomerID], pane.EntityPane.SelectedCustomer);
            Assert.Same(ObjectsTree.AllTasks[_task.TaskID], pane.EntityPane.SelectedTask);
            pane.SaveEntity();

            // Index 0 assumes the entry just saved is the first one returned for the current user.
            TimeEntry saved = (TimeEntry)TimeEntryService.GetAllTimeEntriesForUser(NavigationHelper.CurrentUser.UserId)[0];
            Assert.Equal(_task.TaskID, saved.TaskID);
            Assert.Equal("Design review", saved.Description);
            Assert.Equal(DateTime.Today.AddDays(-1), saved.EntryDate);
            Assert.Equal(new TimeSpan(1, 45, 0), saved.Duration.TimeOfDay);
        }

        [Fact]
        public void FavouritesOfTheCurrentUserAreCached()
        {
            FavoriteTaskService.AddFavoriteTask(NavigationHelper.CurrentUser.UserId, _task.TaskID);

            // The cache is read straight after the favourite is added through the service and is
            // expected to include it already.
            Assert.True(CacheFavoriteTasks.Instance.IsTaskFavorite(_task));
            Assert.Equal(_task.TaskID, CacheFavoriteTasks.Instance.GetFavoriteTaskByTask(_task).TaskID);
        }
    }
}
