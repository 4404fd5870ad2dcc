using System;
using System.Collections;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Generic class for update of local projects for ALBEZO
    /// </summary>
    /// <typeparam name="TFrom"></typeparam>
    internal abstract class ProjectLocalUpdate<TFrom> : UpdateLocalSynchObject<TFrom, Project>
        where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// Generic class for project's updates comparing
        /// </summary>
        private class ProjectComparer : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Orders projects by ProjectID; casts throw InvalidCastException for non-Project
            /// arguments.
            /// </summary>
            public int Compare(object x, object y)
            {
                return ((Project)x).ProjectID.CompareTo(((Project)y).ProjectID);
            }

            #endregion
        }

        /// <summary>
        /// Defines if a current ALBEZO object supports restoring in local database
        /// </summary>
        public override bool SupportObjectRestore
        {
            // Projects cannot be restored, so GetObjectRestorer returns null to match.
            get { return false; }
        }

        /// <summary>
        /// Gets an object restorer appropriate to each concrete implementation of a UpdateLocalSynchObject
        /// </summary>
        /// <returns></returns>
        public override IRestoreObject<Project> GetObjectRestorer()
        {
            return null; // not supported
        }

        /// <summary>
        /// Updates an object
        /// </summary>
        /// <returns></returns>
        public override void UpdateLocalObject(Project localObject)
        {
            // The cache is updated only when the service reports success.
            if (ProjectService.UpdateProjectInfo(localObject))
            {
                int index = AlbezoSynchObjectsCache.AllAlbezoProjects.FindIndex(delegate(Project p) {
                    return p.ProjectID == localObject.ProjectID;
                });
                // The argument replaces the cached entry by reference; if no cached project has
                // this ProjectID, index is -1 and the indexer throws ArgumentOutOfRangeException.
                AlbezoSynchObjectsCache.AllAlbezoProjects[index] = localObject;
            }
        }

        /// <summary>
        /// Makes some references operations with an object
        /// (for example of removing references to other objects)
        /// </summary>
        /// <param name="locObj"></param>
        protected override void MakeLocalObjectReferenses(ref Project locObj)
        {
            // rebuild customer id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO project's Customer-");
            // Customer is resolved before status; a missing customer stops the update before any
            // status lookup.
            Customer albezoCustomer = GetALBEZOCustomer();
            if (albezoCustomer != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoCustomer.CustomerID));
                locObj.CustomerID = albezoCustomer.CustomerID;
            }
            else
            {
                // albezo Customer not found
                SynchronizationContext.Logger.WriteMessageLine(String.Format("not found"));
                throw new ReferenceObjectNotFound();
            }
            // rebuild project status
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO project's Status-");
            // On update the status is looked up as a Status and its Nubmer is stored, unlike
            // NewStatusID on insert.
            Status albezoStatus = GetALBEZOProjectStatus();
            if (albezoStatus != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, number = {0}", albezoStatus.Nubmer));
                locObj.Status = albezoStatus.Nubmer;
            }
            else
            {
                // albezo Status not found
                SynchronizationContext.Logger.WriteMessageLine(String.Format("not found"));
                throw new ReferenceObjectNotFound();
            }
        }

        /// <summary>
        /// Gets an ALBEZO's project's reference customer
        /// </summary>
        /// <returns></returns>
        public abstract Customer GetALBEZOCustomer();

        /// <summary>
        /// Gets an ALBEZO's project's status
        /// </summary>
        /// <returns></returns>
        public abstract Status GetALBEZOProjectStatus();
    }
}
