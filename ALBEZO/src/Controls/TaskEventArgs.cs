using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Carries the task now chosen in an EntityPane, or null when none is.
    /// </summary>
    public class TaskEventArgs : EventArgs
    {
        private Task _task;

        public TaskEventArgs(Task task)
        {
            _task = task;
        }

        public Task Task
        {
            get { return _task; }
        }
    }
}
