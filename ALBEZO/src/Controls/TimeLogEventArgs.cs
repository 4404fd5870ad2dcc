using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
    /// <summary>
    /// A time entry that was created, saved, updated or deleted.
    /// </summary>
    public class TimeLogEventArgs : EventArgs
    {
        private readonly TimeEntry _timeLog;

        public TimeLogEventArgs(TimeEntry timeLog)
        {
            _timeLog = timeLog;
        }

        public TimeEntry TimeLog
        {
            get { return _timeLog; }
        }
    }
}
