using System.Collections.Generic;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The months of a year, the selected one and the weeks of the selected month.
    /// </summary>
    public class MonthlyModel
    {
        public int Year { get; set; }

        public List<Month> ThisYearMonths { get; set; }

        public Month SelectedMonth { get; set; }

        public WeeklyModel WeeklyModel { get; set; }
    }
}
