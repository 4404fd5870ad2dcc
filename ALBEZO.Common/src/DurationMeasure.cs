namespace ALBEZO.Common
{
    /// <summary>
    /// Duration measure mode.
    /// </summary>
    public enum DurationMeasure
    {
        /// <summary>
        /// Minutes
        /// </summary>
        Minutes = 1,
        /// <summary>
        /// FractionsOfHour
        /// </summary>
        FractionsOfHour = 2,
        Time = Minutes,
        Decimal = FractionsOfHour,
        TimeSpan = Minutes,
        HoursMinutes = Minutes,
        FractionOfHour = FractionsOfHour
    }
}
