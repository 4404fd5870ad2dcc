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
        // tax 2 on the taxable amount (Tax_1) or on it with tax 1 (Tax_2)
        Percent = Tax_1, Value = Tax_2, FromTaxableAmount = Tax_1, FromTaxableAmountAndFirstTax = Tax_2,
        Tax2_ON_Total_WithOUT_Tax1 = Tax_1, Tax2_ON_Total_WITH_Tax1 = Tax_2,
        /// <summary>
        /// A fixed amount
        /// </summary>
        Fixed = 2,
        NotCumulative = Tax_1, Cumulative = Tax_2
    }
}
