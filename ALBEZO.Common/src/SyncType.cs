using System;

namespace ALBEZO.Common
{
    /// <summary>
    /// Synchronization Type 
    /// </summary>
    public enum SyncType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Type FreshBooks
        /// </summary>
        FreshBooks,
        /// <summary>
        /// Type EasyProjects
        /// </summary>
        EasyProjects
    }
}
