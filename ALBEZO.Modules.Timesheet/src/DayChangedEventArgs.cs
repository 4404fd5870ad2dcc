using System;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The day selected in the daily view.
    /// </summary>
    public class DayChangedEventArgs : EventArgs
    {
        public Day Day { get; set; }
    }
}
