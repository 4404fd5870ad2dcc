/*
 * Contract for fetching tasks and writing timelogs and favorite flags; the three write methods
 * return void, so callers follow the results through the SaveTimelogComplete,
 * UpdateFavoriteTaskComplete and OperationFailed events.
 */
using System;
using System.Collections.Generic;
using RenmeVio.ALBEZO.Timer.Model;

namespace RenmeVio.ALBEZO.Timer.DataProvider
{
    public interface ITimerDataProvider
    {
        event EventHandler<OperationFailedEventArgs> OperationFailed;

        List<Task> GetTasks();
        void SaveTimelog(Timelog timelog);
        void SaveSplittedByMidnightTimelogs(Timelog yesterdayTimeLog, Timelog todayTimeLog);
        void UpdateFavoriteTask(Task task, bool newFavoriteValue);

        event EventHandler<TimelogEventArgs> SaveTimelogComplete;
        event EventHandler<EventArgs> UpdateFavoriteTaskComplete;
    }
}
