namespace ALBEZO.Common.FunctionalConfiguration
{
    /// <summary>
    /// Configured module.
    /// </summary>
    public enum ConfiguredModule
    {
        /// <summary>
        /// Time Tracking
        /// </summary>
        TimeTracking = 0,
        /// <summary>
        /// Expenses
        /// </summary>
        Expenses = 1,
        /// <summary>
        /// Invoices
        /// </summary>
        Invoices = 2,
        /// <summary>
        /// Reports
        /// </summary>
        Reports = 3,
        Timesheet = TimeTracking, ExpensesCenter = Expenses, Invoice = Invoices, InvoiceModule = Invoices
    }
}
