/*
 * Keeps one running timer per task in _started, keyed by TaskID, holding the task and its start
 * time. StartFavoriteTask adds a timer, and StopTimer ends them all. For each timer, StopTimer
 * saves a time entry through TimeEntryService from the start time to now, drops the timer and
 * raises TimeLogCreated with the new entry. Instance gives one shared controller, created on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// The timers started from the tray menu's favourite tasks, one per task. Stopping saves what
    /// each has run as a time entry of the current user for today.
    /// </summary>
    public class TimerController
    {
        private static TimerController _instance;
        private readonly Dictionary<int, KeyValuePair<Task, DateTime>> _started = new Dictionary<int, KeyValuePair<Task, DateTime>>();

        public event EventHandler<TimeLogEventArgs> TimeLogCreated;
        public event EventHandler<TimeLogEventArgs> TimeLogUpdated;
        public event EventHandler<EventArgs> FavoriteTaskUpdated;

        public static TimerController Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new TimerController();
                return _instance;
            }
        }

        public bool IsStarted
        {
            get { return _started.Count > 0; }
        }

        public bool IsTaskWorking(Task task)
        {
            return _started.ContainsKey(task.TaskID);
        }

        public void StartFavoriteTask(FavoriteTaskInfo fTaskInfo, Form owner)
        {
            // A task that is already running keeps its first start time.
            if (!IsTaskWorking(fTaskInfo.TaskForFTask))
                _started.Add(fTaskInfo.TaskForFTask.TaskID, new KeyValuePair<Task, DateTime>(fTaskInfo.TaskForFTask, DateTime.Now));
        }

        public void StopTimer()
        {
            // Iterates a copy, because removing from the dictionary while enumerating it would
            // throw InvalidOperationException.
            foreach (KeyValuePair<Task, DateTime> started in new List<KeyValuePair<Task, DateTime>>(_started.Values))
            {
                Task task = started.Key;
                DateTime now = DateTime.Now;
                // The elapsed time is added to today's midnight; e.g. a timer started at 09:00 and
                // stopped at 10:30 gives today at 01:30 as the duration.
                TimeEntry entry = TimeEntryService.AddNewTimeEntry(0, NavigationHelper.CurrentUser.UserId, task.ProjectID, task.CategoryID, task.TaskID,
                    string.Empty, DateTime.Today.Add(now - started.Value), DateTime.Today, started.Value, now, task.Billable, false);
                _started.Remove(task.TaskID);
                if (TimeLogCreated != null)
                    TimeLogCreated(this, new TimeLogEventArgs(entry));
            }
        }
    }
}
