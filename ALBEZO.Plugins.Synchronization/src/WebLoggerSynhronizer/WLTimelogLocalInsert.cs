/*
 * Inserts a WebLogger time log as a new ALBEZO time entry. The task and the creating user are
 * found by using the log's TaskId and UserId as row Ids, and the converter starts without an
 * existing entry. A time log counts as present when an ALBEZO time entry carries its inner row Id.
 * The description adds the server change time, converted to local time.
 */
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a WebLogger time log with no local row yet as a new ALBEZO time entry.
    /// </summary>
    class WLTimelogLocalInsert : TimeLogLocalInsert<LocalEntities.TimeLog>
    {
        #region Fields
        private LocalEntities.TimeLog _wlLocalTimelog;
        #endregion

        #region Constructor

        public WLTimelogLocalInsert(LocalEntities.TimeLog wlLocalTimelog)
        {
            _wlLocalTimelog = wlLocalTimelog;
        }

        #endregion

        #region Private methods
        
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.TimeEntry locObj, LocalEntities.TimeLog remoteObject)
        {
            // Copies the WebLogger Id into the entry's RowID through the ref parameter and logs it
            // with a tab indent.
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(
                    new LogItem(string.Format("\tInstalled timelog's local row Id: {0}", remoteObject.Id)));
        }

        #endregion

        #region Overrides

        public override LocalEntities.TimeLog SynchronizableObject
        {
            get { return _wlLocalTimelog; }
        }


        public override IEntityConverter<LocalEntities.TimeLog, BusinessLogic.Entities.TimeEntry> GetConverter()
        {
            return new WebLoggerTimelogConverter();
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // Only the source side is set, including the server time in local time; the target
                // stays unset because no entry exists yet.
                return new SynchDescription
                {
                    ActionDescription = "insert",
                    FromObjectDescription = string.Format("WebLogger Timelog {0}, ID = {1}, Server insert timestamp: {2}",
                                                    this.SynchronizableObject.InnerTimeLog.TimeLog.Description, this.SynchronizableObject.InnerTimeLog.RowId,
                                                    this.SynchronizableObject.InnerTimeLog.ChangeUTCTime.ToLocalTime())
                };
            }
        }

        protected override BusinessLogic.Entities.Task GetAlbezoTask()
        {
            // Writes the raw task Id, padded with spaces, to the log before the lookup runs.
            SynchronizationContext.Logger.WriteMessage(" " + SynchronizableObject.InnerTimeLog.TimeLog.TaskId + " ");
            // Returns the lookup result as is, so a TaskId that no ALBEZO task carries yields
            // null.
            return GetAlbezoTaskByRowId(SynchronizableObject.InnerTimeLog.TimeLog.TaskId);
        }

        protected override BusinessLogic.Entities.User GetAlbezoUserTimeLogsCreator()
        {
            // Reads the field directly instead of SynchronizableObject; both refer to the same
            // time log.
            return GetAlbezoUserByRowId(this._wlLocalTimelog.InnerTimeLog.TimeLog.UserId);
        }

        protected override bool CheckRemoteObjectExists(LocalEntities.TimeLog synchronizableObject)
        {
            // An ALBEZO time entry with the same row Id means the time log is already present.
            return GetAlbezoTimeLogByRowId(synchronizableObject.InnerTimeLog.RowId) != null;
        }

        #endregion
    }
}
