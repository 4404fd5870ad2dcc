using System;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Lookups shared by the synch objects: the local object that carries a remote row id, found
    /// in the ALBEZO cache (AlbezoSynchObjectsCache.Fill must have run).
    /// </summary>
    internal abstract class CommonSynchronizationHelpers
    {
        /// <summary>
        /// The object of the collection whose RowID is the remote row id, or null.
        /// </summary>
        public static T GetLocalObjectByRemote<T>(Guid remoteRowId, List<T> localObjects)
            where T : SynchronizableEntity
        {
            return localObjects.Find(o => o.RowID != null && o.RowID.Value == remoteRowId);
        }

        public static User GetAlbezoUserByRowId(Guid rowId)
        {
            return GetLocalObjectByRemote(rowId, AlbezoSynchObjectsCache.AllAlbezoUsers);
        }

        public static Customer GetAlbezoCustoemrByRowId(Guid rowId)
        {
            return GetLocalObjectByRemote(rowId, AlbezoSynchObjectsCache.AllAlbezoCustomers);
        }

        public static Project GetAlbezoProjectByRowId(Guid rowId)
        {
            return GetLocalObjectByRemote(rowId, AlbezoSynchObjectsCache.AllAlbezoProjects);
        }

        public static Task GetAlbezoTaskByRowId(Guid rowId)
        {
            return GetLocalObjectByRemote(rowId, AlbezoSynchObjectsCache.AllAlbezoTasks);
        }

        public static TimeEntry GetAlbezoTimeLogByRowId(Guid rowId)
        {
            return GetLocalObjectByRemote(rowId, AlbezoSynchObjectsCache.AllAlbezoTimeLogs);
        }

        /// <summary>
        /// The project's copy of the category with this row id; with no row id, the project's
        /// first category (the one a new task of the project gets).
        /// </summary>
        public static Category GetAlbezoTaskCategoryByRowId(Guid? categoryRowId, int projectId)
        {
            CategoryCollection categories = ProjectService.GetProjectCategories(projectId);
            if (categoryRowId == null)
                return categories.Count > 0 ? (Category)categories[0] : null;
            NewCategory newCategory = GetLocalObjectByRemote(categoryRowId.Value, AlbezoSynchObjectsCache.AllAlbezoCategoriesCollection);
            if (newCategory == null)
                return null;
            foreach (Category category in categories)
            {
                if (string.Equals(category.Name, newCategory.Name, StringComparison.OrdinalIgnoreCase))
                    return category;
            }
            return null;
        }

        /// <summary>
        /// Points a time entry at its local task (and the task's project and category) and at its
        /// creator; a missing one is logged and throws ReferenceObjectNotFound.
        /// </summary>
        protected static void MakeTimeLogReferenses(ref TimeEntry locObj, Task albezoTask, User albezoUser)
        {
            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO timelog's Task-");
            if (albezoTask == null)
            {
                SynchronizationContext.Logger.WriteMessageLine("not found");
                throw new ReferenceObjectNotFound("Timelog's task not found");
            }
            SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoTask.TaskID));
            locObj.TaskID = albezoTask.TaskID;
            locObj.ProjectID = albezoTask.ProjectID;
            locObj.CategoryID = albezoTask.CategoryID;

            SynchronizationContext.Logger.WriteMessage("\tGet ALBEZO timelog's User-");
            if (albezoUser == null)
            {
                SynchronizationContext.Logger.WriteMessageLine("not found");
                throw new ReferenceObjectNotFound("Timelog's user not found");
            }
            SynchronizationContext.Logger.WriteMessageLine(String.Format("found, id = {0}", albezoUser.UserId));
            locObj.UserID = albezoUser.UserId;
        }

        // EP synchronization: the status lookups of the EP synch objects

        public static NewProjectStatus GetAlbezoNewProjectStatusByRowId(Guid rowId)
        {
            return GetLocalObjectByRemote(rowId, AlbezoSynchObjectsCache.AllAlbezoNewProjectStatuses);
        }

        public static NewTaskStatus GetAlbezoNewTaskStatusByRowId(Guid rowId)
        {
            return GetLocalObjectByRemote(rowId, AlbezoSynchObjectsCache.AllAlbezoNewTaskStatuses);
        }

        /// <summary>
        /// The project's copy (numbered with its NewStatusID) of the project status with this row id.
        /// </summary>
        public static Status GetAlbezoProjectStatusByRowId(Guid rowId, int projectId)
        {
            NewProjectStatus newStatus = GetAlbezoNewProjectStatusByRowId(rowId);
            return newStatus == null ? null : NewProjectsStatusService.GetStatusByNumber(new Project { ProjectID = projectId, Status = newStatus.NewStatusID });
        }

        /// <summary>
        /// The project's copy (numbered with its NewStatusID) of the task status with this row id.
        /// </summary>
        public static Status GetAlbezoTaskStatusByRowId(Guid rowId, int projectId)
        {
            NewTaskStatus newStatus = GetAlbezoNewTaskStatusByRowId(rowId);
            return newStatus == null ? null : NewTasksStatusService.GetStatusByNumber(projectId, newStatus.NewStatusID);
        }
    }
}
