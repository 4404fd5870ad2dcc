using System;
using System.Collections;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Generic class for update of local tasks for ALBEZO
    /// </summary>
    /// <typeparam name="TFrom"></typeparam>
    internal abstract class TaskLocalUpdate<TFrom> : UpdateLocalSynchObject<TFrom, Task>, ILocalBilling
        where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// Starts with an empty AlbezoBilling; the setter lets a caller supply billing before
        /// conversion.
        /// </summary>
        private AlbezoBilling _localBilling = new AlbezoBilling();
        #region ILocalBilling Members
        public AlbezoBilling LocalBilling
        {
            get { return _localBilling; }
            set { _localBilling = value; }
        }
        #endregion
        /// <summary>
        /// / Gets an index of ALBEZO Task in array by Task.Id
        /// </summary>
        /// <param name="array"></param>
        /// <param name="tgrAlbezoTask"></param>
        /// <returns></returns>
        protected int GetIndex(ArrayList array, Task tgrAlbezoTask)
        {
            // Linear scan by TaskID; -1 when absent. Items must be Task, or the foreach cast
            // throws InvalidCastException.
            int index = 0;
            foreach (Task t in array)
            {
                if (t.TaskID == tgrAlbezoTask.TaskID)
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Defines if a current ALBEZO object supports restoring in local database
        /// </summary>
        public override bool SupportObjectRestore
        {
            // Tasks cannot be restored, so GetObjectRestorer returns null.
            get { return false; }
        }

        /// <summary>
        /// Gets an object restorer appropriate to each concrete implementation of a UpdateLocalSynchObject
        /// </summary>
        /// <returns></returns>
        public override IRestoreObject<Task> GetObjectRestorer()
        {
            return null; // not supported
        }

        /// <summary>
        /// Updates an object
        /// </summary>
        /// <returns></returns>
        public override void UpdateLocalObject(Task localObject)
        {
            // The cache is replaced only when the service reports success.
            if (TaskService.UpdateTaskInfo(localObject))
            {
                int index = AlbezoSynchObjectsCache.AllAlbezoTasks.FindIndex(delegate (Task t) {
                    return t.TaskID == localObject.TaskID;
                });
                // If the task is not cached, index is -1 and the assignment throws
                // ArgumentOutOfRangeException.
                AlbezoSynchObjectsCache.AllAlbezoTasks[index] = localObject;
            }
        }

        /// <summary>
        /// Makes some references operations with an object
        /// (for example of removing references to other objects)
        /// </summary>
        /// <param name="locObj"></param>
        protected override void MakeLocalObjectReferenses(ref Task locObj)
        {
            // rebuild task's project id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO task's Project-");
            // Project first, then category, then status. Any missing reference throws
            // ReferenceObjectNotFound and aborts the update.
            BusinessLogic.Entities.Project albezoProject = GetAlbezoProject();
            if (albezoProject != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoProject.ProjectID));
                locObj.ProjectID = albezoProject.ProjectID;
            }
            else
            {
                // albezo Project not found
                SynchronizationContext.Logger.WriteMessageLine(String.Format("not found"));
                throw new ReferenceObjectNotFound();
            }
            // rebuild task's category id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO task's Category-");
            Category albezoCategory = GetAlbezoTaskCategory();
            if (albezoCategory != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoCategory.CategoryID));
                locObj.CategoryID = albezoCategory.CategoryID;
            }
            else
            {
                // albezo Category not found
                SynchronizationContext.Logger.WriteMessageLine(String.Format("not found"));
                throw new ReferenceObjectNotFound();
            }
            // rebuild task's status id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO task's Status-");
            // On update the task status is a Status whose Nubmer is stored; insert uses
            // NewTaskStatus.NewStatusID.
            Status albezoStatus = GetALBEZOTaskStatus();
            if (albezoStatus != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoStatus.Nubmer));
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
        /// Gets an ALBEZO's task's reference project
        /// </summary>
        /// <returns></returns>
        public abstract Project GetAlbezoProject();

        /// <summary>
        /// Gets an ALBEZO's task's reference category
        /// </summary>
        /// <returns></returns>
        public abstract Category GetAlbezoTaskCategory();

        /// <summary>
        /// Gets an ALBEZO's task's status
        /// </summary>
        /// <returns></returns>
        public abstract Status GetALBEZOTaskStatus();
    }
}
