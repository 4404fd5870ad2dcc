using System;
using ALBEZO.Common;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// A day of the selected week with the hours the current user logged on it.
    /// </summary>
    public class Day
    {
        public DateTime Date { get; set; }

        /// <summary>
        /// The number of the week the day is shown in.
        /// </summary>
        public int WeekNumber { get; set; }

        public TimeStorage DayHours { get; set; }
    }
}
