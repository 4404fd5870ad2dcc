namespace ALBEZO.Common
{
    /// <summary>
    /// Order in which tips are shown.
    /// </summary>
    public enum ShowTips
    {
        /// <summary>
        /// Normal order
        /// </summary>
        Normal,
        /// <summary>
        /// Shuffled order
        /// </summary>
        Shuffle
    };
}
