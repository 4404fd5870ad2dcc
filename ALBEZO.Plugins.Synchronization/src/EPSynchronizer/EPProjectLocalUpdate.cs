using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
      
    /// <summary>
    /// Concrete implementation of ProjectLocalUpdate for EP synch objects
    /// </summary>
    internal class EPProjectLocalUpdate : ProjectLocalUpdate<API.Project>
    {
        API.Project _epProject;
        BusinessLogic.Entities.Project _albezoProject;

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="epProject"></param>
        public EPProjectLocalUpdate(API.Project epProject, BusinessLogic.Entities.Project albezoProject)
        {
            // Both projects are required; a null for either makes the constructor throw.
            if (epProject != null && albezoProject != null)
            {
                _epProject = epProject;
                _albezoProject = albezoProject;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Marks inserting local object with remote id(id of EP object)
        /// </summary>
        /// <param name="locObj"></param>
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Project locObj, API.Project remoteObject)
        {
            EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
        }

        public override API.Project SynchronizableObject
        {
            get { return _epProject; }
        }

        /// <summary>
        /// Gets concrete implementation of object converter (inherited from IEntityConverter)
        /// </summary>
        /// <returns></returns>
        public override IEntityConverter<API.Project, BusinessLogic.Entities.Project> GetConverter()
        {
            // The existing local project is passed in, unlike the insert path.
            return new AlbezoProjectConverter(_albezoProject);
        }

        public override Customer GetALBEZOCustomer()
        {
            // CustomerID is nullable; .Value throws InvalidOperationException when the remote
            // project has no customer.
            Customer albezoCust = GetAlbezoCustoemrByRowId(
                                        EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.CustomerID.Value));
            return albezoCust;
        }

        public override Status GetALBEZOProjectStatus()
        {
            // Status lookup is scoped by the local project's ProjectID as well as the converted
            // remote row id.
            Status status = 
                GetAlbezoProjectStatusByRowId(
                        EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.ProjectStatusID), 
                            _albezoProject.ProjectID);
            return status;
        }

        /// <summary>
        /// Gets an existing object in ALBEZO application
        /// </summary>
        public override BusinessLogic.Entities.Project GetExistingObject()
        {
            // The local project given to the constructor serves as the existing object; no lookup
            // is done.
            return _albezoProject;
        }

        ///<summary>
        /// Gets a ditto EP project timestamp
        ///</summary>
        public override DateTime? GetRemoteUpdateTimestamp()
        {
            // Null means no remote timestamp is available for this project.
            return null;
        }   

        /// <summary>
        /// Gets object describing a synchornization process for логгирования
        /// </summary>
        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // Both sides are described, so the log names the remote and local projects being
                // paired.
                return
                    new SynchDescription
                    {
                        FromObjectDescription 
                        = string.Format("EP Project '{0}', EP_ID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
                        ToObjectDescription 
                        = string.Format("ALBEZO Project '{0}', ALBEZO_ID = {1}", _albezoProject.Name, _albezoProject.ProjectID),
                        ActionDescription = "update",
                    };
            }
        }
    }
}
