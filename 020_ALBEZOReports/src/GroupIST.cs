namespace ALBEZO.Reports
{
    /// <summary>
    /// Grouping periods for reports that total time by calendar period.
    /// </summary>
    public enum GroupIST
    {
        Daily,
        Weekly,
        Monthly
    }
}
