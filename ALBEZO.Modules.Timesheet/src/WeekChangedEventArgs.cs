using System;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The week selected in the weekly view.
    /// </summary>
    public class WeekChangedEventArgs : EventArgs
    {
        public Week Week { get; set; }
    }
}
