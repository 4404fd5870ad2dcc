/*
 * Keeps the user's task list in memory and writes time entries back through the program's static
 * services. The cache is filled the first time GetTasks needs it, again by the thread-pool timer
 * every five minutes, and whenever ReloadTasksCache is called. Every read or swap of tasksCache
 * happens under cacheLock, but the slow service reads run outside it. Each public operation
 * catches its own exceptions and reports them through OperationFailed instead of throwing, except
 * ReloadTasksCache and the timer callback. Save decides between adding and updating an entry by
 * whether the timelog already has an Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using ALBEZO.BusinessLogic.Operations;
using Entities = ALBEZO.BusinessLogic.Entities;
using RenmeVio.ALBEZO.Timer.Model;

namespace RenmeVio.ALBEZO.Timer.DataProvider
{
    /// <summary>
    /// The timer's data provider over the program's services: the user's task list is read into a
    /// cache, which GetTasks hands out and which is read anew every few minutes on a thread-pool
    /// thread (AutoRefreshBegin and AutoRefreshComplete tell of it) or by ReloadTasksCache. Time
    /// entries go to the time-entry service: a timelog without Id is added and takes the new
    /// entry's Id, one with Id updates that entry. Failures are reported through OperationFailed.
    /// </summary>
    public class CachingTaskTimerDataProvider : ITimerDataProvider
    {
        private static readonly TimeSpan AutoRefreshInterval = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Used both to read favourites and time entries and to save new entries, so one provider
        /// serves one user.
        /// </summary>
        private readonly int userId;
        private readonly object cacheLock = new object();
        /// <summary>
        /// Kept in a field so the timer stays referenced, and keeps firing, for as long as the
        /// provider lives.
        /// </summary>
        private readonly System.Threading.Timer autoRefreshTimer;
        private List<Task> tasksCache;

        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check even
        /// when nobody subscribed.
        /// </summary>
        public event EventHandler<OperationFailedEventArgs> OperationFailed = (sender, e) => { };
        public event EventHandler<TimelogEventArgs> SaveTimelogComplete = (sender, e) => { };
        public event EventHandler<EventArgs> UpdateFavoriteTaskComplete = (sender, e) => { };
        public event EventHandler AutoRefreshBegin = (sender, e) => { };
        public event EventHandler AutoRefreshComplete = (sender, e) => { };

        /// <param name="userId">The user whose time is logged and whose favourites are shown.</param>
        public CachingTaskTimerDataProvider(int userId)
        {
            this.userId = userId;
            // The first tick comes after one interval, not at once; until then only GetTasks fills
            // the cache.
            this.autoRefreshTimer = new System.Threading.Timer(this.AutoRefresh, null, AutoRefreshInterval, AutoRefreshInterval);
        }

        public List<Task> GetTasks()
        {
            try
            {
                lock (this.cacheLock)
                {
                    // Loading inside the lock lets concurrent first callers wait for one load. A
                    // failed load leaves the cache null, so the next call tries again.
                    if (this.tasksCache == null)
                    {
                        this.ReloadTasksCache();
                    }
                    // Callers get their own list, but it holds the same Task objects as the cache,
                    // so UpdateFavoriteTask's in-place change shows in lists already handed out.
                    return new List<Task>(this.tasksCache);
                }
            }
            catch (Exception e)
            {
                // A failure returns null rather than an empty list, so callers can tell the two
                // apart.
                this.OnOperationFailed(e);
                return null;
            }
        }

        /// <summary>
        /// Reads the open tasks with their project and customer names, the user's favourites and
        /// the seconds the user logged on each task today.
        /// </summary>
        public void ReloadTasksCache()
        {
            HashSet<int> favorites = new HashSet<int>();
            foreach (Entities.FavoriteTask favorite in FavoriteTaskService.GetFavoriteTasksForUser(this.userId))
            {
                favorites.Add(favorite.TaskID);
            }

            // Maps a task Id to the seconds logged on it today.
            Dictionary<int, int> todayDurations = new Dictionary<int, int>();
            foreach (Entities.TimeEntry entry in TimeEntryService.GetAllTimeEntriesForUser(this.userId))
            {
                if (!entry.IsDeleted && entry.EntryDate.Date == DateTime.Today)
                {
                    int seconds;
                    // When the task has no entry yet, seconds stays 0, so the first entry starts
                    // the sum.
                    todayDurations.TryGetValue(entry.TaskID, out seconds);
                    // Save stores a duration as a time of day on today's date, so it is read back
                    // as TimeOfDay seconds; 1 h 30 min, stored as 01:30, adds 5400.
                    todayDurations[entry.TaskID] = seconds + (int)entry.Duration.TimeOfDay.TotalSeconds;
                }
            }

            List<Task> tasks = new List<Task>();
            foreach (Entities.Task task in TaskService.GetAllTasks())
            {
                if (task.IsDeleted)
                {
                    continue;
                }

                Entities.Project project = ProjectService.GetProjectByID(task.ProjectID);
                Entities.Customer customer = CustomerService.GetCustomerByID(project.CustomerID);
                int todayDuration;
                tasks.Add(new Task
                {
                    Id = task.TaskID,
                    Name = task.Title,
                    ProjectName = project.Name,
                    CustomerName = customer.CompanyName,
                    IsFavorite = favorites.Contains(task.TaskID),
                    TodayTaskDuration = todayDurations.TryGetValue(task.TaskID, out todayDuration) ? todayDuration : (int?)null,
                    IsBillable = task.Billable
                });
            }

            // The finished list replaces the old one in a single assignment, so readers see either
            // the whole old list or the whole new one.
            lock (this.cacheLock)
            {
                this.tasksCache = tasks;
            }
        }

        public void SaveTimelog(Timelog timelog)
        {
            try
            {
                this.Save(timelog);
                this.SaveTimelogComplete(this, new TimelogEventArgs { Timelog = timelog });
            }
            catch (Exception e)
            {
                this.OnOperationFailed(e);
            }
        }

        /// <summary>
        /// Both parts are saved together or not at all. The part after midnight is a new entry:
        /// it comes as a copy of the part before, and so carries that part's Id.
        /// </summary>
        public void SaveSplittedByMidnightTimelogs(Timelog yesterdayTimeLog, Timelog todayTimeLog)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    this.Save(yesterdayTimeLog);
                    todayTimeLog.Id = null;
                    this.Save(todayTimeLog);
                    scope.Complete();
                }
                // Raised only after the scope is disposed, so only once the transaction has
                // completed, and it carries the part after midnight.
                this.SaveTimelogComplete(this, new TimelogEventArgs { Timelog = todayTimeLog });
            }
            catch (Exception e)
            {
                this.OnOperationFailed(e);
            }
        }

        public void UpdateFavoriteTask(Task task, bool newFavoriteValue)
        {
            try
            {
                if (newFavoriteValue)
                {
                    FavoriteTaskService.AddFavoriteTask(this.userId, task.Id);
                }
                else
                {
                    // Every favourite record of the task is deleted, duplicates included.
                    foreach (Entities.FavoriteTask favorite in FavoriteTaskService.GetFavoriteTasksForUser(this.userId))
                    {
                        if (favorite.TaskID == task.Id)
                        {
                            FavoriteTaskService.DeleteFavoriteTask(favorite);
                        }
                    }
                }

                // The cached Task objects are changed in place instead of the list being read
                // again.
                lock (this.cacheLock)
                {
                    if (this.tasksCache != null)
                    {
                        foreach (Task cached in this.tasksCache.Where(t => t.Id == task.Id))
                        {
                            cached.IsFavorite = newFavoriteValue;
                        }
                    }
                }
                this.UpdateFavoriteTaskComplete(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                this.OnOperationFailed(e);
            }
        }

        private void Save(Timelog timelog)
        {
            Entities.Task task = TaskService.GetTaskByID(timelog.Task.Id);
            // The duration in seconds becomes a time of day on today's date: 3600 seconds gives
            // today at 01:00.
            DateTime duration = DateTime.Today.AddSeconds(timelog.Duration);
            if (!timelog.Id.HasValue)
            {
                Entities.TimeEntry entry = TimeEntryService.AddNewTimeEntry(0, this.userId, task.ProjectID, task.CategoryID, task.TaskID,
                    timelog.Description, duration, timelog.Date, timelog.From, timelog.To, timelog.IsBillable, false);
                if (entry == null)
                {
                    throw new InvalidOperationException("The time entry could not be added.");
                }
                // The Id goes back into the caller's timelog, so saving the same timelog again
                // updates this entry instead of adding another.
                timelog.Id = entry.EntryLogID;
            }
            else
            {
                Entities.TimeEntry entry = (Entities.TimeEntry)TimeEntryService.Mapper.Find(timelog.Id.Value);
                entry.ProjectID = task.ProjectID;
                entry.CategoryID = task.CategoryID;
                entry.TaskID = task.TaskID;
                entry.Description = timelog.Description;
                entry.Duration = duration;
                entry.EntryDate = timelog.Date;
                // Optional times go to the entry as DBNull.Value when they are not set.
                entry.From = timelog.From.HasValue ? (object)timelog.From.Value : DBNull.Value;
                entry.To = timelog.To.HasValue ? (object)timelog.To.Value : DBNull.Value;
                entry.IsBillable = timelog.IsBillable;
                if (!TimeEntryService.UpdateTimeEntryInfo(entry))
                {
                    throw new InvalidOperationException("The time entry could not be updated.");
                }
            }
        }

        private void AutoRefresh(object state)
        {
            // Both events are raised on the timer's thread-pool thread, and AutoRefreshComplete is
            // raised even when the reload fails.
            this.AutoRefreshBegin(this, EventArgs.Empty);
            try
            {
                this.ReloadTasksCache();
            }
            catch (Exception)
            {
                // The cache stays as it was. This runs off the UI thread, where the window's
                // OperationFailed handler cannot show its message; GetTasks reports failures.
            }
            this.AutoRefreshComplete(this, EventArgs.Empty);
        }

        private void OnOperationFailed(Exception e)
        {
            this.OperationFailed(this, new OperationFailedEventArgs { ExceptionObject = e });
        }
    }
}
