/*
 * Extends TimeLogEventArgs with a writable Cancel flag. Each new instance starts with the flag
 * false, so a handler can set it for the code that raised the event to read.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;


namespace ALBEZO.Modules.Timesheet
{
    public class TimeLogCancelEventArgs : TimeLogEventArgs
    {
        bool cancel;

        public TimeLogCancelEventArgs(TimeEntry timeLog)
            : base(timeLog)
        {
            Cancel = false;
        }

        public bool Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
                cancel = value;
            }
        }
    }
}
