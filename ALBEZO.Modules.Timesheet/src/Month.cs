using ALBEZO.Common;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// A month of the calendar with the hours the current user logged in it.
    /// </summary>
    public class Month
    {
        public int Year { get; set; }

        /// <summary>
        /// 1 for January to 12 for December.
        /// </summary>
        public int MonthNumber { get; set; }

        public TimeStorage MonthHours { get; set; }
    }
}
