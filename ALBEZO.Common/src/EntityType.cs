namespace ALBEZO.Common
{
    /// <summary>
    /// Entity type.
    /// </summary>
    public enum EntityType
    {
        /// <summary>
        /// Time Log
        /// </summary>
        TimeLog,
        /// <summary>
        /// Expenses
        /// </summary>
        Expenses,
        /// <summary>
        /// Inventory
        /// </summary>
        Inventory,
        /// <summary>
        /// None (an invoice item of no entity)
        /// </summary>
        None,
        TimeEntry = TimeLog, Timelog = TimeLog, Expense = Expenses, ExpenseEntry = Expenses
    }
}
