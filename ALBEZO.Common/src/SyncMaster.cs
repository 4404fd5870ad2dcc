namespace ALBEZO.Common
{
    /// <summary>
    /// Sync Master.
    /// </summary>
    public enum SyncMaster
    {
        /// <summary>
        /// No Master
        /// </summary>
        None = 0,
        /// <summary>
        /// Master ALBEZO
        /// </summary>
        ALBEZO = 1,
        /// <summary>
        /// Master FreshBook
        /// </summary>
        FreshBook = 2,
        /// <summary>
        /// Master EasyProjects
        /// </summary>
        EasyProjects = 3
    }
}
