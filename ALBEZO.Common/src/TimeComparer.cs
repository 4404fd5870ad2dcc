namespace ALBEZO.Common
{
    /// <summary>
    /// Time comparer.
    /// </summary>
    public enum TimeComparer
    {
        /// <summary>
        /// Greater
        /// </summary>
        Greater = 0,
        /// <summary>
        /// Equals
        /// </summary>
        Equals = 1,
        /// <summary>
        /// Less
        /// </summary>
        Less = 2
    }
}
