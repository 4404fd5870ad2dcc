namespace ALBEZO.Common
{
    /// <summary>
    /// Quarters.
    /// </summary>
    public enum Quarters
    {
        /// <summary>
        /// First
        /// </summary>
        First = 1,
        /// <summary>
        /// Second
        /// </summary>
        Second = 2,
        /// <summary>
        /// Third
        /// </summary>
        Third = 3,
        /// <summary>
        /// Fourth
        /// </summary>
        Fourth = 4 
    }
}
