/*
 * Inserts a WebLogger task as a new ALBEZO task. The parent project is found by using the task's
 * ProjectId as a row Id. The category is then requested for that project's ProjectID, and the
 * status is the first new-task status in the shared cache. A missing category or status throws. A
 * task counts as already present when an ALBEZO task carries the inner task's row Id.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a WebLogger task with no local row yet as a new ALBEZO task.
    /// </summary>
    class WLTaskLocalInsert : TaskLocalInsert<LocalEntities.Task>
    {
        #region Fields
        private LocalEntities.Task _wlLocalTask;
        #endregion

        #region Constructor

        public WLTaskLocalInsert(LocalEntities.Task wlLocalTask)
        {
            _wlLocalTask = wlLocalTask;
        }

        #endregion

        #region Private methods
        
        /// <summary>
        /// Copies the WebLogger Id into the new task's RowID through the ref parameter and logs it
        /// with a tab indent.
        /// </summary>
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Task locObj, LocalEntities.Task remoteObject)
        {
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(
                    new LogItem(string.Format("\tInstalled task's local row Id: {0}", remoteObject.Id)));
        }

        #endregion

        #region Overrides

        public override LocalEntities.Task SynchronizableObject
        {
            get { return _wlLocalTask; }
        }

   
        public override IEntityConverter<LocalEntities.Task, BusinessLogic.Entities.Task> GetConverter()
        {
            return new WebLoggerTaskConverter();
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // Only the source side is set; the target is left unset because no ALBEZO task
                // exists yet.
                return new SynchDescription { ActionDescription = "insert",
                                             FromObjectDescription = string.Format("WebLogger Task {0}, ID = {1}", this.SynchronizableObject.InnerTask.Task.Name, this.SynchronizableObject.InnerTask.RowId),
                                             };
            }
        }

        public override BusinessLogic.Entities.Project GetAlbezoProject()
        {
            // The task's ProjectId is matched against the row Ids of ALBEZO projects, so the
            // result is null when no project carries it.
            return GetAlbezoProjectByRowId(this.SynchronizableObject.InnerTask.Task.ProjectId);
        }

        public override BusinessLogic.Entities.Category GetAlbezoTaskCategory()
        {
            // Asks for a category of the resolved project with a null first argument; this throws
            // if GetAlbezoProject returns null.
            var category = GetAlbezoTaskCategoryByRowId(null, GetAlbezoProject().ProjectID);
            // A null category throws here instead of being handed to the base insert.
            if (category != null)
                return category;
            else throw new Exception("ALBEZO task's category not found");
        }

        public override BusinessLogic.Entities.NewTaskStatus GetALBEZONewTaskStatus()
        {
            // A null cache and an empty cache both throw; otherwise the first status is returned
            // on every call.
            List<ALBEZO.BusinessLogic.Entities.NewTaskStatus> notStatuses = AlbezoSynchObjectsCache.AllAlbezoNewTaskStatuses;
            if (notStatuses != null && notStatuses.Count > 0)
            {
                return notStatuses[0];
            }
            else throw new Exception("No NewTaskStatuses found");
        }

        protected override bool CheckRemoteObjectExists(ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.Task synchronizableObject)
        {
            // An ALBEZO task with the same row Id means the task is already present.
            return GetAlbezoTaskByRowId(synchronizableObject.InnerTask.RowId) != null;
        }

        #endregion
    }
}
