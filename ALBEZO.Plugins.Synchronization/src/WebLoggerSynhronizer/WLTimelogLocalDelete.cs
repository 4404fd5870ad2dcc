/*
 * Local delete of a time entry driven by a WebLogger time log. The existing ALBEZO entry is either
 * passed in or looked up in the cache by the log's row id. GetExistingObject hands that entry to
 * the inherited delete logic.
 */
using System.Windows.Forms;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    internal class WLTimelogLocalDelete : TimeLogLocalDelete
    {
        private BusinessLogic.Entities.TimeEntry _albezoExistingtimeEntry;
        private LocalEntities.TimeLog _wlTimelog;

        /// <summary>
        /// Finds the existing entry among the cached ALBEZO time logs by the time log's inner row
        /// id, then chains to the two-argument constructor.
        /// </summary>
        public WLTimelogLocalDelete(LocalEntities.TimeLog wlTimelog)
            : this(wlTimelog, LocalSynchObject<LocalEntities.TimeLog, BusinessLogic.Entities.TimeEntry>.GetLocalObjectByRemote<BusinessLogic.Entities.TimeEntry>(wlTimelog.InnerTimeLog.RowId, AlbezoSynchObjectsCache.AllAlbezoTimeLogs))
        {
        }

        public WLTimelogLocalDelete(LocalEntities.TimeLog wlTimelog, BusinessLogic.Entities.TimeEntry albezoExistingtimeEntry)
        {
            _wlTimelog = wlTimelog;
            _albezoExistingtimeEntry = albezoExistingtimeEntry;
        }

        public override BusinessLogic.Entities.TimeEntry GetExistingObject()
        {
            return _albezoExistingtimeEntry;
        }

        public override void DeleteLocalObject(BusinessLogic.Entities.TimeEntry localObj)
        {
            base.DeleteLocalObject(localObj);
        }
    }
}
