/*
 * Updates the ALBEZO task matched to a changed WebLogger task. The one-argument constructor looks
 * up the task using the WebLogger object's Id as the key. The stored task feeds the converter, the
 * target description, and the category and status lookups. Each lookup picks the entry whose
 * identifier matches the existing task's CategoryID or Status, and throws ReferenceObjectNotFound
 * when none does. The project is resolved by the task's ProjectId as a row Id.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a changed WebLogger task onto the ALBEZO task that carries its row Id.
    /// </summary>
    class WLTaskLocalUpdate : TaskLocalUpdate<LocalEntities.Task>
    {
        #region Fields
        private LocalEntities.Task _wlTask;
        private BusinessLogic.Entities.Task _albezoExistingTask;
        #endregion

        #region Constructor
        public WLTaskLocalUpdate(LocalEntities.Task wlTask)
            : this(wlTask, GetAlbezoTaskByRowId(wlTask.Id))
        {
        }


        public WLTaskLocalUpdate(LocalEntities.Task wlTask, BusinessLogic.Entities.Task albezoExistingTask)
        {
            _wlTask = wlTask;
            _albezoExistingTask = albezoExistingTask;
        }

        #endregion

        #region Private methods
        
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Task locObj, LocalEntities.Task remoteObject)
        {
            // Writes the WebLogger Id into RowID through the ref parameter and logs the value.
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(
                    new LogItem(string.Format("\tInstalled task's local row Id: {0}", remoteObject.Id)));
        }

        #endregion

        #region Overrides

        public override LocalEntities.Task SynchronizableObject
        {
            get { return _wlTask; }
        }

        public override IEntityConverter<LocalEntities.Task, BusinessLogic.Entities.Task> GetConverter()
        {
            // There is no branch for a missing task: the converter receives whatever
            // GetExistingObject returns.
            return new WebLoggerTaskConverter(this.GetExistingObject());
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                return new SynchDescription
                {
                    ActionDescription = "update",
                    FromObjectDescription = string.Format("WebLogger Task '{0}', WL_ID = {1}", this.SynchronizableObject.InnerTask.Task.Name, this.SynchronizableObject.Id),
                    ToObjectDescription = string.Format("ALBEZO Task '{0}', ALBEZO_ID = {1}", this._albezoExistingTask.Title, this._albezoExistingTask.TaskID)
                };
            }
        }
        public override BusinessLogic.Entities.Task GetExistingObject()
        {
            return _albezoExistingTask;
        }

        public override DateTime? GetRemoteUpdateTimestamp()
        {
            // The server UTC change time is converted to local time, the same conversion
            // WLTaskLocalDelete uses before comparing.
            return this.SynchronizableObject.InnerTask.ChangeUTCTime.ToLocalTime();
        }

        public override BusinessLogic.Entities.Project GetAlbezoProject()
        {
            return GetAlbezoProjectByRowId(this.SynchronizableObject.InnerTask.Task.ProjectId);
        }

        public override BusinessLogic.Entities.Category GetAlbezoTaskCategory()
        {
            // Searches only the categories TaskService gives for this task. For example,
            // CategoryID 5 returns the category whose CategoryID is 5.
            foreach (Category c in ALBEZO.BusinessLogic.Operations.TaskService.GetCategoriesForTask(this._albezoExistingTask))
            {
                if (c.CategoryID == this._albezoExistingTask.CategoryID) return c;
            }
            throw new ReferenceObjectNotFound("Task Category not found");
        }

        public override BusinessLogic.Entities.Status GetALBEZOTaskStatus()
        {
            // Compares each Nubmer with the existing task's Status; GetExistingObject returns the
            // same _albezoExistingTask that was passed to the service.
            foreach (Status st in TaskService.GetStausesForTask(this._albezoExistingTask))
            {
                if (st.Nubmer == this.GetExistingObject().Status) return st;
            }
            throw new ReferenceObjectNotFound("Task status not found");
        }

        #endregion

    }
}
