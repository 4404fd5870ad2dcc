using System.Collections.Generic;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The days of a week and the selected one, whose time logs the daily logger shows.
    /// </summary>
    public class DailyTimeLogsModel
    {
        public List<Day> ThisWeekDays { get; set; }

        public Day SelectedDay { get; set; }
    }
}
