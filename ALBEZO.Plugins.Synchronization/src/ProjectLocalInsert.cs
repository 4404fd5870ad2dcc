using System;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Generic for adding of local projects for ALBEZO
    /// </summary>
    /// <typeparam name="TFrom"></typeparam>
    internal abstract class ProjectLocalInsert<TFrom> : InsertLocalSynchObject<TFrom, Project>
        where TFrom: IRemoteSynchronizableEntity
    {        
        /// <summary>
        /// Holds the result of the last insert; stays null until InsertLocalObject runs.
        /// </summary>
        private Project _project = null;

        /// <summary>
        /// Inserts an object
        /// </summary>
        /// <returns></returns>
        public override void InsertLocalObject(Project localObject)
        {
            // The cache receives the object returned by the service, not the argument, so cached
            // entries carry what the service gave back. As with tasks, a null result is not added
            // to the cache.
            _project = ProjectService.AddNewProject(localObject);
            if (_project != null)
                AlbezoSynchObjectsCache.AllAlbezoProjects.Add(_project);
        }

        /// <summary>
        /// Gets an ALBEZO project object
        /// </summary>
        /// <returns></returns>
        public override Project InsertedObject
        {
            // Null before InsertLocalObject has run.
            get { return _project; }
        }

        /// <summary>
        /// Validates that project's Reference objects are valid in local database
        /// </summary>
        /// <param name="localObject"></param>
        /// <returns></returns>
        protected override bool ValidateReferenseObjects(Project localObject)
        {
            // No reference check is done here; MakeLocalObjectReferenses throws instead when a
            // reference cannot be resolved.
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return true;
        }

        /// <summary>
        /// Makes some work for system to be able to operate an object.
        /// For example:
        /// Removing Id's by Id's of related objects
        /// </summary>
        /// <returns></returns>
        protected override void MakeLocalObjectReferenses(ref Project locObj)
        {
            // rebuild customer id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO project's Customer-");
            // The customer must be resolved first: if it is missing, the status lookup is skipped
            // and the insert fails with ReferenceObjectNotFound.
            Customer albezoCustomer = GetALBEZOCustomer();
            if (albezoCustomer != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoCustomer.CustomerID));
                locObj.CustomerID = albezoCustomer.CustomerID;
            }
            else {
                // albezo Customer not found
                SynchronizationContext.Logger.WriteMessageLine(String.Format("not found"));
                throw new ReferenceObjectNotFound();
            }
            // rebuild project status id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO project's NewStatus-");
            NewProjectStatus albezoStatus = GetNewProjectStatus();
            if (albezoStatus != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoStatus.NewStatusID));
                // On insert the status comes from NewProjectStatus.NewStatusID; the update path
                // uses Status.Nubmer instead.
                locObj.Status = albezoStatus.NewStatusID;
            }
            else {
                // albezo Status not found
                SynchronizationContext.Logger.WriteMessageLine(String.Format("not found"));
                throw new ReferenceObjectNotFound();
            }
        }

        public abstract Customer GetALBEZOCustomer();

        /// <summary>
        /// Gets new project status
        /// </summary>
        public abstract NewProjectStatus GetNewProjectStatus();
    }
}
