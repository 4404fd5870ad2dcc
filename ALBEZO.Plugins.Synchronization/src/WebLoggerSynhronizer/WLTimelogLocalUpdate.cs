/*
 * Updates an existing ALBEZO time entry from a changed WebLogger time log. The entry comes from
 * the constructor and feeds the converter, GetExistingObject and the target description. Task and
 * user are resolved by using the time log's TaskId and UserId as row Ids. Among the update classes
 * here, it alone reports SupportObjectRestore as true and supplies a RestoreTimelog through
 * GetObjectRestorer.
 */
using System;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a changed WebLogger time log onto an existing ALBEZO time entry, which the caller must
    /// supply because there is no lookup constructor.
    /// </summary>
    class WLTimelogLocalUpdate : TimeLogLocalUpdate<LocalEntities.TimeLog>
    {
        #region Fields
        private LocalEntities.TimeLog _wlTimelog;
        private BusinessLogic.Entities.TimeEntry _albezoExistingTimelog;
        #endregion

        #region Constructor
        public WLTimelogLocalUpdate(LocalEntities.TimeLog wlTimelog, BusinessLogic.Entities.TimeEntry albezoExistingTimelog)
        {
            _wlTimelog = wlTimelog;
            _albezoExistingTimelog = albezoExistingTimelog;
        }
        #endregion

        #region Private methods
        
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.TimeEntry locObj, LocalEntities.TimeLog remoteObject)
        {
            // Writes the WebLogger Id into RowID through the ref parameter and logs the value.
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(
                    new LogItem(string.Format("\tInstalled timelog's local row Id: {0}", remoteObject.Id)));
        }

        #endregion

        #region Overrides

        public override LocalEntities.TimeLog SynchronizableObject
        {
            get { return _wlTimelog; }
        }

   
        public override IEntityConverter<LocalEntities.TimeLog, BusinessLogic.Entities.TimeEntry> GetConverter()
        {
            // Passes the stored entry directly; there is no separate branch for a null entry.
            return new WebLoggerTimelogConverter(this._albezoExistingTimelog);
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // The server timestamp in the description comes from GetRemoteUpdateTimestamp, so
                // it is in the same local time as the value the class exposes.
                return new SynchDescription
                {
                    ActionDescription = "update",
                    FromObjectDescription = string.Format("WebLogger Timelog '{0}', WL_ID = {1}, Server update timestamp: {2}", this.SynchronizableObject.InnerTimeLog.TimeLog.Description, this.SynchronizableObject.Id, this.GetRemoteUpdateTimestamp()),
                    ToObjectDescription = string.Format("ALBEZO Timelog '{0}', ALBEZO_ID = {1}", this._albezoExistingTimelog.Description, this._albezoExistingTimelog.EntryLogID)
                };
            }
        }
        public override BusinessLogic.Entities.TimeEntry GetExistingObject()
        {
            return _albezoExistingTimelog;
        }
        public override bool SupportObjectRestore
        {
            // Returns true for every instance, whatever state the time log is in.
            get{return true;}
        }

        public override IRestoreObject<BusinessLogic.Entities.TimeEntry> GetObjectRestorer()
        {
 	        // Each call creates a new restorer.
 	        return new RestoreTimelog();
        }

        public override DateTime? GetRemoteUpdateTimestamp()
        {
            // The server UTC change time is converted to local time.
            return this.SynchronizableObject.InnerTimeLog.ChangeUTCTime.ToLocalTime();
        }


        protected override ALBEZO.BusinessLogic.Entities.Task GetAlbezoTask()
        {
            // The log's TaskId is used as a row Id; the result is null when no ALBEZO task carries
            // it.
            return GetAlbezoTaskByRowId(SynchronizableObject.InnerTimeLog.TimeLog.TaskId);
        }
        protected override ALBEZO.BusinessLogic.Entities.User GetAlbezoUserTimeLogsCreator()
        {
            return GetAlbezoUserByRowId(this._wlTimelog.InnerTimeLog.TimeLog.UserId);
        }
        #endregion
    }
}
