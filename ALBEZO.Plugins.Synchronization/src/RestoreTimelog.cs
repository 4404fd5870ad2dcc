using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Brings a deleted time entry back with the remote data, unless its task is gone.
    /// </summary>
    internal class RestoreTimelog : IRestoreObject<TimeEntry>
    {
        /// <summary>
        /// False when the entry's task is missing or deleted locally; the entry then stays deleted.
        /// </summary>
        public bool Restore(TimeEntry objectToRestore)
        {
            Task task = AlbezoSynchObjectsCache.AllAlbezoTasks.Find(t => t.TaskID == objectToRestore.TaskID);
            if (task == null || task.IsDeleted)
                return false;
            // The mapper's update clears the delete flag and its timestamp.
            if (!TimeEntryService.UpdateTimeEntryInfoSync(objectToRestore))
                return false;
            int index = AlbezoSynchObjectsCache.AllAlbezoTimeLogs.FindIndex(t => t.EntryLogID == objectToRestore.EntryLogID);
            if (index >= 0)
                AlbezoSynchObjectsCache.AllAlbezoTimeLogs[index] = objectToRestore;
            return true;
        }
    }
}
