using System.Collections.Generic;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The weeks of a month, the selected one and the days of the selected week.
    /// </summary>
    public class WeeklyModel
    {
        public List<Week> ThisMonthWeeks { get; set; }

        public Week SelectedWeek { get; set; }

        public DailyTimeLogsModel DailyTimeLogsModel { get; set; }
    }
}
