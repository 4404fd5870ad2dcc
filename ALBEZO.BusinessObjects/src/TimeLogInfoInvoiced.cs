/*
 * Pairs a time entry with a flag saying whether it has been invoiced, mirroring the expense
 * wrapper. Both values are plain read-write properties without checks.
 */
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.BusinessObjects
{
    public class TimeLogInfoInvoiced 
    {
        private TimeEntry TimeLogs;
        private bool IsInvoiced;

        public ALBEZO.BusinessLogic.Entities.TimeEntry TimeLog
        {
            get { return TimeLogs; }
            set { TimeLogs = value; }
        }
        public bool Invoiced
        {
            get { return IsInvoiced; }
            set { IsInvoiced = value; }
        }
    }
}
