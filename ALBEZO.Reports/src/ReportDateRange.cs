namespace ALBEZO.Reports
{
    /// <summary>
    /// Preset date ranges a report can cover; SelectedPeriod uses explicit From and To dates.
    /// </summary>
    public enum ReportDateRange
    {
        AllDates,
        SelectedPeriod,
        Yesterday,
        ThisWeek,
        ThisMonth,
        LastWeek,
        LastMonth,
        ThisYear,
        LastYear,
        Today,
        // the name the timesheet's day navigator gives
        Select = SelectedPeriod,
        // the older to-do list's spelling
        Lastyear = LastYear
    }
}
