/*
 * Exception derived from SyncException whose only constructor takes a message.
 */
namespace ALBEZO.Plugins.Synchronization
{
    class SyncInitException : SyncException
    {
        public SyncInitException(string message): base(message)
        {
        }
    }
}
