/*
 * Inserts a WebLogger project as a new ALBEZO project. The project is linked to the ALBEZO
 * customer whose row Id equals the project's customer Id, and it gets the first new-project status
 * from the shared cache. CheckRemoteObjectExists reports the project as already present when an
 * ALBEZO project carries its row Id. MarkLocalObjectWithRemoteId copies the WebLogger Id into
 * RowID.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a WebLogger project with no local row yet as a new ALBEZO project.
    /// </summary>
    class WLProjectLocalInsert : ProjectLocalInsert<LocalEntities.Project>
    {
        #region Fields
        private LocalEntities.Project _wlProject;
        #endregion

        #region Constructor

        public WLProjectLocalInsert(LocalEntities.Project wlProject)
        {
            _wlProject = wlProject;
        }

        #endregion

        #region Private methods
        
        /// <summary>
        /// Stores the WebLogger Id in the new project's RowID through the ref parameter and logs
        /// it.
        /// </summary>
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Project locObj, LocalEntities.Project remoteObject)
        {
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(
                    new LogItem(string.Format("\tInstalled project's local row Id: {0}", remoteObject.Id)));
        }

        #endregion

        #region Overrides

        public override LocalEntities.Project SynchronizableObject
        {
            get { return _wlProject; }
        }


        public override IEntityConverter<LocalEntities.Project, BusinessLogic.Entities.Project> GetConverter()
        {
            return new WebLoggerProjectConverter();
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // Only the source side is filled in; ToObjectDescription stays unset because no
                // ALBEZO project exists before the insert.
                return new SynchDescription { ActionDescription = "insert",
                                             FromObjectDescription = string.Format("WebLogger Project {0}, ID = {1}", this.SynchronizableObject.InnertProject.Project.Name, this.SynchronizableObject.InnertProject.RowId),
                                             };
            }
        }

        public override BusinessLogic.Entities.Customer GetALBEZOCustomer()
        {
            // The WebLogger customer Id is used as a row Id, so this finds a customer only if an
            // ALBEZO customer already carries that RowID; otherwise the lookup result is returned
            // as is.
            return GetAlbezoCustoemrByRowId(this.SynchronizableObject.InnertProject.Project.CustomerId);
        }

        public override BusinessLogic.Entities.NewProjectStatus GetNewProjectStatus()
        {
            // Takes the first entry of the cached list, so every project inserted here gets that
            // same status. An empty list throws rather than returning null.
            List<ALBEZO.BusinessLogic.Entities.NewProjectStatus> notProjectStatuses = AlbezoSynchObjectsCache.AllAlbezoNewProjectStatuses;
            if (notProjectStatuses.Count > 0)
            {
                return notProjectStatuses[0];
            }
            else throw new Exception("No NewProjectStatuses found"); 
        }

        protected override bool CheckRemoteObjectExists(ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.Project synchronizableObject)
        {
            // An ALBEZO project with the same row Id means the project is already present.
            return GetAlbezoProjectByRowId(synchronizableObject.InnertProject.RowId) != null;
        }

        #endregion
    }
}
