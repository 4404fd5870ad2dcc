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
    }
}
