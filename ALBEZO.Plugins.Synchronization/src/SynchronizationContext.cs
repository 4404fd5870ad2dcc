/*
 * Exposes one Logger, created once, that synchronization classes write progress to.
 */
namespace ALBEZO.Plugins.Synchronization
{
    static class SynchronizationContext
    {
        private static readonly Logger _logger = new Logger();
        public static Logger Logger
        {
            get { return _logger; }       
        }
    }
}
