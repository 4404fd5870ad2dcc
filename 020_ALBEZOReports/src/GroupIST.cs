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
        Day = Daily,
        /// <summary>
        /// By task
        /// </summary>
        Task = 3,
        /// <summary>
        /// By category
        /// </summary>
        Category = 4
    }
}
