using System;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// A synchronization failure; a failed run is reported as one of these, with the original
    /// error as inner exception.
    /// </summary>
    class SyncException : Exception
    {
        public SyncException()
            : base()
        {
        }

        public SyncException(string message)
            : base(message)
        {
        }

        public SyncException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
