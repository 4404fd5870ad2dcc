namespace ALBEZO.Common
{
    /// <summary>
    /// Rate types. When counting invoice item amount we use current rate type.
    /// </summary>
    public enum RateTypes
    {
        /// <summary>
        /// Time-Based
        /// </summary>
        TimeBased = 1,
        /// <summary>
        /// Fixed Cost
        /// </summary>
        FixedCost = 2,
        /// <summary>
        /// User Rate
        /// </summary>
        UserRate  = 3
    }
}
