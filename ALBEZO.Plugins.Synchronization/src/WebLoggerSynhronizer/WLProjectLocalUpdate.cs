/*
 * Updates the ALBEZO project matched to a changed WebLogger project. The one-argument constructor
 * looks up the project using the WebLogger object's Id as the key. The stored project then feeds
 * the converter, the target description, GetExistingObject and the status lookup. The owning
 * customer is resolved by the project's customer Id, and the remote change time is returned in
 * local time.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a changed WebLogger project onto the ALBEZO project that carries its row Id.
    /// </summary>
    class WLProjectLocalUpdate : ProjectLocalUpdate<LocalEntities.Project>
    {
        #region Fields
        private LocalEntities.Project _wlProject;
        private Project _albezoExistingProject;
        #endregion

        #region Constructor

        /// <summary>
        /// The lookup key is the WebLogger object's Id, passed to the row Id lookup.
        /// </summary>
        public WLProjectLocalUpdate(LocalEntities.Project wlProject)
            : this(wlProject, GetAlbezoProjectByRowId(wlProject.Id))
        {
            
        }

        public WLProjectLocalUpdate(LocalEntities.Project wlProject, Project albezoExistingProject)
        {
            _wlProject = wlProject;
            _albezoExistingProject = albezoExistingProject;
        }

        #endregion

        #region Private methods
        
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
            // There is no branch for a missing project: the converter receives whatever
            // GetExistingObject returns.
            return new WebLoggerProjectConverter(this.GetExistingObject());
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                return new SynchDescription
                {
                    ActionDescription = "update",
                    FromObjectDescription = string.Format("WebLogger Project '{0}', WL_ID = {1}", this.SynchronizableObject.InnertProject.Project.Name, this.SynchronizableObject.Id),
                    ToObjectDescription = string.Format("ALBEZO Project '{0}', ALBEZO_ID = {1}", this._albezoExistingProject.Name, this._albezoExistingProject.ProjectID)
                };
            }
        }
        public override BusinessLogic.Entities.Project GetExistingObject()
        {
            return _albezoExistingProject;
        }

        public override DateTime? GetRemoteUpdateTimestamp()
        {
            // The server UTC change time is converted to local time, as in the project delete
            // check.
            return this.SynchronizableObject.InnertProject.ChangeUTCTime.ToLocalTime();
        }

        public override BusinessLogic.Entities.Customer GetALBEZOCustomer()
        {
            // Resolves the owning customer by row Id, so a project moved to another customer is
            // linked to that customer's ALBEZO record.
            return GetAlbezoCustoemrByRowId(this.SynchronizableObject.InnertProject.Project.CustomerId);
        }

        public override BusinessLogic.Entities.Status GetALBEZOProjectStatus()
        {
            // Walks the statuses available for the existing project and returns the one whose
            // Nubmer equals the project's Status value. For example, Status 3 returns the status
            // with Nubmer 3. When nothing matches, it throws instead of returning null.
            foreach (Status st in ProjectService.GetStausesForProject(this.GetExistingObject().ProjectID))
            {
                if (st.Nubmer == this.GetExistingObject().Status) return st;
            }
            throw new Exception("Project's status not found");
        }

        #endregion
    }
}
