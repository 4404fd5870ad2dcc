namespace ALBEZO.Common
{
    /// <summary>
    /// When the synchronization starts.
    /// </summary>
    public enum SyncProcessStartedType
    {
        /// <summary>
        /// Manual synchronization.
        /// </summary>
        Manual = 0,
        /// <summary>
        /// Synchronization after loading.
        /// </summary>
        AfterLoading = 1,
        /// <summary>
        /// Synchronization before closing.
        /// </summary>
        BaforeClosing = 2,
        /// <summary>
        /// Not set yet.
        /// </summary>
        Unknown = 3
    }
}
