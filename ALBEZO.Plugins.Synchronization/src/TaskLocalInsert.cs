using System;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Generic for inserting of local tasks for ALBEZO
    /// </summary>
    /// <typeparam name="TFrom"></typeparam>
    internal abstract class TaskLocalInsert<TFrom> : InsertLocalSynchObject<TFrom, Task>, ILocalBilling
        where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// Starts with an empty AlbezoBilling; it can be replaced through LocalBilling before the
        /// converter is built.
        /// </summary>
        private AlbezoBilling _localBilling = new AlbezoBilling();
        #region ILocalBilling Members
        public AlbezoBilling LocalBilling
        {
            get { return _localBilling; }
            set { _localBilling = value; }
        }
        #endregion
        private Task _task;

        /// <summary>
        /// Inserts an object
        /// </summary>
        /// <returns></returns>
        public override void InsertLocalObject(Task localObject)
        {
            // A null result leaves InsertedObject null and the cache unchanged.
            _task = TaskService.AddNewTask(localObject);
            if (_task != null)
            {
                AlbezoSynchObjectsCache.AllAlbezoTasks.Add(_task);
            }
        }

        /// <summary>
        /// Gets an ALBEZO task object
        /// </summary>
        /// <returns></returns>
        public override Task InsertedObject
        {
            get { return _task; }
        }

        /// <summary>
        /// Validates that task's Reference objects are valid in local database
        /// </summary>
        /// <param name="localObject"></param>
        /// <returns></returns>
        protected override bool ValidateReferenseObjects(Task localObject)
        {
            // Reference problems show up in MakeLocalObjectReferenses as ReferenceObjectNotFound.
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return true;
        }

        /// <summary>
        /// Makes some work for system to be able to operate an object.
        /// For example:
        /// Removing Id's by Id's of related objects
        /// </summary>
        /// <returns></returns>
        protected override void MakeLocalObjectReferenses(ref Task locObj)
        {
            // rebuild Task's project id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO task's Project-");
            // Order matters: project, then category, then status. The first one missing throws,
            // and the later lookups are skipped.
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
            // rebuild task category id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO task's Category-");
            // Concrete category lookups depend on the project as well, so the project must resolve
            // first.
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

            // rebuild task status id
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO task's NewTaskStatus-");
            NewTaskStatus albezoStatus = GetALBEZONewTaskStatus();
            if (albezoStatus != null)
            {
                SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoStatus.NewStatusID));
                // On insert the status stored is NewTaskStatus.NewStatusID; the update path uses
                // Status.Nubmer.
                locObj.Status = albezoStatus.NewStatusID;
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
        public abstract NewTaskStatus GetALBEZONewTaskStatus();
    }
}
