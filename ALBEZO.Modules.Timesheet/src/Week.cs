using System;
using ALBEZO.Common;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// A week shown in a month of the calendar. Year and Month are those of the month it is shown
    /// in; the week number is counted in that year, so the week holding the 1st of January is week
    /// 1 even when it starts in December.
    /// </summary>
    public class Week
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public int WeekNumber { get; set; }

        /// <summary>
        /// The first day of the week (the day of week the settings start weeks on).
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// True when the week starts in one year and ends in the next.
        /// </summary>
        public bool IsCrossingYear { get; set; }

        public TimeStorage WeekHours { get; set; }
    }
}
