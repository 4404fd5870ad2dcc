namespace ALBEZO.Reports
{
    /// <summary>
    /// Grouping periods for reports that total time by calendar period.
    /// </summary>
    public enum GroupIST
    {
        Daily,
        Weekly,
        Monthly,
        /// <summary>
        /// The report wizard's three subtotal choices for the detailed reports, top to bottom:
        /// by day, by week, by month.
        /// </summary>
        Task = Daily,
        Category = Weekly,
        Day = Monthly
    }
}
