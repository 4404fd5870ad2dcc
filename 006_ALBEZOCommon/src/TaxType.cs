namespace ALBEZO.Common
{
    /// <summary>
    /// Tax type.
    /// </summary>
    public enum TaxType
    {
        /// <summary>
        /// Tax_1
        /// </summary>
        Tax_1 = 0,
        /// <summary>
        /// Tax_2
        /// </summary>
        Tax_2 = 1,
        NotCumulative = Tax_1, Cumulative = Tax_2
    }
}
