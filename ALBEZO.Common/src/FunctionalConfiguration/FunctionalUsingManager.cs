namespace ALBEZO.Common.FunctionalConfiguration
{
    /// <summary>
    /// The functional configuration: which parts of the program are used, from the settings the
    /// configuration wizard writes.
    /// </summary>
    public static class FunctionalUsingManager
    {
        public static bool IsInvoiceUsing
        {
            get { return Properties.MainSettings.Default.IsInvoiceUsing; }
        }

        public static bool IsTodoListUsing
        {
            get { return Properties.MainSettings.Default.IsTodoListUsing; }
        }

        public static bool IsExpensesUsing
        {
            get { return Properties.MainSettings.Default.IsExpensesUsing; }
        }

        public static bool IsApproveUsing
        {
            get { return Properties.MainSettings.Default.IsApproveUsing; }
        }
    }
}
