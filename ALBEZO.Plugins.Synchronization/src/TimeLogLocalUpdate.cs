using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Generic class for update of local time entries for ALBEZO.
    /// </summary>
    internal abstract class TimeLogLocalUpdate<TFrom> : UpdateLocalSynchObject<TFrom, TimeEntry>
        where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// An approved entry throws AttemptOfEditApprovedObjectException, which the base class
        /// reports.
        /// </summary>
        public override void UpdateLocalObject(TimeEntry localObject)
        {
            if (TimeEntryService.UpdateTimeEntryInfo(localObject))
            {
                int index = AlbezoSynchObjectsCache.AllAlbezoTimeLogs.FindIndex(t => t.EntryLogID == localObject.EntryLogID);
                if (index >= 0)
                    AlbezoSynchObjectsCache.AllAlbezoTimeLogs[index] = localObject;
            }
        }

        protected override void MakeLocalObjectReferenses(ref TimeEntry locObj)
        {
            MakeTimeLogReferenses(ref locObj, GetAlbezoTask(), GetAlbezoUserTimeLogsCreator());
        }

        /// <summary>
        /// Gets the local task of the time entry
        /// </summary>
        protected abstract Task GetAlbezoTask();

        /// <summary>
        /// Gets the local user who logged the time entry
        /// </summary>
        protected abstract User GetAlbezoUserTimeLogsCreator();
    }
}
