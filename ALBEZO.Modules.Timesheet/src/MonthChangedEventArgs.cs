using System;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The month selected in the monthly view.
    /// </summary>
    public class MonthChangedEventArgs : EventArgs
    {
        public Month Month { get; set; }
    }
}
