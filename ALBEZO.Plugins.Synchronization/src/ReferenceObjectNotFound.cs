/*
 * Exception type derived from SyncException, created either with no arguments or with a message.
 */
namespace ALBEZO.Plugins.Synchronization
{
    class ReferenceObjectNotFound: SyncException
    {
        public ReferenceObjectNotFound()
            : base()
        {
        }
        public ReferenceObjectNotFound(string message)
            : base(message)
        {
        }
    }
}
