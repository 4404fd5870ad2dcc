namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{

    /// <summary>
    /// Concrete implementation of ProjectLocalDelete for EP synch objects
    /// </summary>
    internal class EPProjectLocalDelete : ProjectLocalDelete
    {
        /// <summary>
        /// Both arguments are ignored.
        /// </summary>
        public EPProjectLocalDelete(API.Project epProject, BusinessLogic.Entities.Project albezoProject)
        {
        }
        
        public override BusinessLogic.Entities.Project GetExistingObject()
        {
            // Always null, so Synchronize finds nothing and deletes nothing.
            return null;
        }
    }
}
