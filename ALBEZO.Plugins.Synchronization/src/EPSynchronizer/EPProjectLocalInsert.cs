using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
      
    /// <summary>
    /// Concrete implementation of ProjectLocalInsert for EP synch objects
    /// </summary>
    internal class EPProjectLocalInsert : ProjectLocalInsert<API.Project>
    {        
        /// <summary>
        /// The remote project supplies the name, ID, customer and status keys for the lookups
        /// below.
        /// </summary>
        readonly API.Project _epProject;

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="epProject"></param>
        public EPProjectLocalInsert(API.Project epProject)
        {
            _epProject = epProject;
        }

        /// <summary>
        /// Marks inserting local object with remote id(id of EP object)
        /// </summary>
        /// <param name="locObj"></param>
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Project locObj, API.Project remoteObject)
        {
            // Records the remote project's ID on the local object so later runs can match the two.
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
            // Built without an existing local project, unlike the update path, which passes the
            // local record in.
            return new AlbezoProjectConverter();
        }

        public override Customer GetALBEZOCustomer()
        {
            // CustomerID is nullable; .Value throws InvalidOperationException when the remote
            // project has no customer.
            Customer albezoCust = GetAlbezoCustoemrByRowId(
                                        EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.CustomerID.Value));
            return albezoCust;
        }

        public override NewProjectStatus GetNewProjectStatus()
        {
            // The remote status key is converted to a local row id before lookup; a null result
            // makes the insert throw ReferenceObjectNotFound.
            NewProjectStatus status = GetAlbezoNewProjectStatusByRowId(EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.ProjectStatusID));
            return status;
        }

        /// <summary>
        /// Gets object describing a synchornization process for логгирования
        /// </summary>
        public override SynchDescription SynchObjectDescription
        {
            get {
                // A new description is built on each read; the target side is empty because no
                // local object exists yet.
                return
                    new SynchDescription
                    {
                        FromObjectDescription = string.Format("EP Project '{0}', EPID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
                        ToObjectDescription = String.Empty,
                        ActionDescription = "insert",
                    }; 
            }
        }
    }
}
