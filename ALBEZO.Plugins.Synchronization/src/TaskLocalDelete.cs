using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Delete an existing ALBEZO task (with its subtasks and time entries) through ALBEZO_API
    /// BusinessLogic
    /// </summary>
    internal abstract class TaskLocalDelete : DeleteLocalSynchObject<Task>
    {
        public override void DeleteLocalObject(Task localObj)
        {
            // The cache is changed only after the service reports success.
            if (TaskService.DeleteTask(localObj))
            {
                int index = AlbezoSynchObjectsCache.AllAlbezoTasks.FindIndex(t => t.TaskID == localObj.TaskID);
                AlbezoSynchObjectsCache.AllAlbezoTasks.RemoveAt(index);
            }
        }
    }
}
