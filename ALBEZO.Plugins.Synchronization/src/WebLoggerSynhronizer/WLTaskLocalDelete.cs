/*
 * Deletes the ALBEZO task matched by row Id to a WebLogger task removed on the server. The
 * one-argument constructor resolves the task through the inner task's RowId. DeleteLocalObject
 * calls the base delete only when the server change time, converted to local time, is later than
 * the local UpdateTimestamp; otherwise it logs a warning and leaves the task.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Deletes the ALBEZO task for a task removed on the server, unless the local copy changed later.
    /// </summary>
    class WLTaskLocalDelete : TaskLocalDelete
    {
        #region Fields
        private LocalEntities.Task _wlTask;
        private BusinessLogic.Entities.Task _albezoTask;
        #endregion

        #region Constructor

        public WLTaskLocalDelete(LocalEntities.Task wlTask)
            :this(wlTask, GetAlbezoTaskByRowId(wlTask.InnerTask.RowId))
        {
        }

        public WLTaskLocalDelete(LocalEntities.Task wlTask, BusinessLogic.Entities.Task albezoTask)
        {
            _wlTask = wlTask;
            _albezoTask = albezoTask;
        }
        #endregion

        #region Overrides


        public override BusinessLogic.Entities.Task GetExistingObject()
        {
            return _albezoTask;
        }


        public override void DeleteLocalObject(BusinessLogic.Entities.Task localObj)
        {
            // The comparison is strict. For example, a server delete at 09:00 and a local update
            // at 09:00 keep the task and log a warning.
            if (this._wlTask.InnerTask.ChangeUTCTime.ToLocalTime() > localObj.UpdateTimestamp)
            {
                base.DeleteLocalObject(localObj);
            }
            else
            {
                SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("Task should be restored by timestamp: local update is '{0}', server delete is {1}",
                                                            localObj.UpdateTimestamp, this._wlTask.InnerTask.ChangeUTCTime.ToLocalTime()), MessageLevel.Warning));

            }
        }

        #endregion

       
    }
}
