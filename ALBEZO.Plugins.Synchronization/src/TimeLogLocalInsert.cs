using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Generic for inserting of local time entries for ALBEZO: the entry goes to its local task and
    /// creator, which must exist before it.
    /// </summary>
    internal abstract class TimeLogLocalInsert<TFrom> : InsertLocalSynchObject<TFrom, TimeEntry>
        where TFrom : IRemoteSynchronizableEntity
    {
        private TimeEntry _timeEntry;

        /// <summary>
        /// A null result leaves InsertedObject null and the cache unchanged.
        /// </summary>
        public override void InsertLocalObject(TimeEntry localObject)
        {
            _timeEntry = TimeEntryService.AddNewTimeEntry(localObject);
            if (_timeEntry != null)
            {
                AlbezoSynchObjectsCache.AllAlbezoTimeLogs.Add(_timeEntry);
            }
        }

        public override TimeEntry InsertedObject
        {
            get { return _timeEntry; }
        }

        protected override bool ValidateReferenseObjects(TimeEntry localObject)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return true;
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
