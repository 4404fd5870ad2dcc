/*
 * Loads users, customers, projects, tasks, task and project statuses, categories and time entries
 * from the business services into static lists shared by the whole process. ALBEZOChanges reads
 * those lists to pick the entities inserted, updated or deleted between a synchronization anchor
 * and a cutoff time, and returns clones of them. Fill must run before any ALBEZOChanges getter,
 * because the getters use the static lists directly and they are null until filled. The local user
 * insert, update and delete classes edit AllAlbezoUsers in place, so the cache tracks those
 * changes until the next Fill replaces every list.
 */
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using Task=ALBEZO.BusinessLogic.Entities.Task;
using Solvetix.Core;
using System;
using System.Linq;
using ALBEZO.Common;

namespace ALBEZO.Plugins.Synchronization
{
    public class AlbezoSynchObjectsCache
    {
        /// <summary>
        /// Each list is replaced by a new one on every Fill, so references taken earlier keep
        /// pointing at the old contents.
        /// </summary>
        public static List<User> AllAlbezoUsers { get; set; }
        public static List<Customer> AllAlbezoCustomers { get; set; }
        public static List<Project> AllAlbezoProjects { get; set; }
        public static List<Task> AllAlbezoTasks { get; set; }
        public static List<NewTaskStatus> AllAlbezoNewTaskStatuses { get; set; }
        public static List<NewProjectStatus> AllAlbezoNewProjectStatuses { get; set; }
        public static List<NewCategory> AllAlbezoCategoriesCollection { get; set; }
        /// <summary>
        /// This is a separate list built from AllAlbezoTimeLogs with ToList. Adding or removing
        /// entries in AllAlbezoTimeLogs does not show here until Fill runs again, though both lists
        /// share the same entry objects.
        /// </summary>
        public static List<TimeEntry> AllTimeLogsForCurrentUser { get; set; }
        public static List<TimeEntry> AllAlbezoTimeLogs { get; set; }

        /// <summary>
        /// GetAlbezoTimeLogsForCurrentUser filters AllAlbezoTimeLogs, so that list has to be filled
        /// before it.
        /// </summary>
        public static void Fill()
        {
            AllAlbezoUsers = GetAlbezoUsers();
            AllAlbezoCustomers = GetAlbezoCustomers();
            AllAlbezoProjects = GetAlbezoProjects();
            AllAlbezoTasks = GetAllTasks();
            AllAlbezoNewTaskStatuses = GetAlbezoNewTaskStatuses();
            AllAlbezoNewProjectStatuses = GetAlbezoNewProjectStatuses();
            AllAlbezoCategoriesCollection = GetAlbezoCategoriesCollection();
            AllAlbezoTimeLogs = GetAllAlbezoTimeLogs();

            AllTimeLogsForCurrentUser = GetAlbezoTimeLogsForCurrentUser();
        }


        /// <summary>
        /// Copies what the service returns into a new List, so the cache can be indexed, added to
        /// and removed from whatever collection type the service yields.
        /// </summary>
        private static List<User> GetAlbezoUsers()
        {
            List<User> albezoUsers = new List<User>();
            foreach (User item in UserService.GetUsers(true))
            {
                albezoUsers.Add(item);
            }
            return albezoUsers;
        }

        private static List<Customer> GetAlbezoCustomers()
        {
            List<Customer> albezoCustomers = new List<Customer>();
            foreach (Customer item in CustomerService.GetAllCustomers(true))
            {
                albezoCustomers.Add(item);
            }
            return albezoCustomers;
        }

        private static List<Project> GetAlbezoProjects()
        {
            List<Project> albezoProjects = new List<Project>();
            foreach (Project item in ProjectService.GetAllProject())
            {
                albezoProjects.Add(item);
            }
            return albezoProjects;
        }

        private static List<Task> GetAllTasks()
        {
            List<Task> albezoProjects = new List<Task>();
            foreach (Task item in TaskService.GetAllTasks())
            {
                albezoProjects.Add(item);
            }
            return albezoProjects;
        }


        private static List<NewTaskStatus> GetAlbezoNewTaskStatuses()
        {
            List<NewTaskStatus> _albezoNewTaskStatuses = new List<NewTaskStatus>();
            foreach (NewTaskStatus item in NewTasksStatusService.GetAllStatuses())
                _albezoNewTaskStatuses.Add(item);
            return _albezoNewTaskStatuses;
        }

        private static List<NewProjectStatus> GetAlbezoNewProjectStatuses()
        {
            List<NewProjectStatus> _albezoNewProjectStatus = new List<NewProjectStatus>();
            foreach (NewProjectStatus item in NewProjectsStatusService.GetAllStatuses())
                _albezoNewProjectStatus.Add(item);
            return _albezoNewProjectStatus;
        }


        /// <summary>
        /// Categories arrive as DataRows rather than entities. Each row is mapped onto a fresh
        /// NewCategory through MapperHelper, whose ref parameter is typed object, which is why
        /// tmpObj is declared as object and cast back.
        /// </summary>
        private static List<NewCategory> GetAlbezoCategoriesCollection()
        {
            List<NewCategory> _albezoCategories = new List<NewCategory>();
            object tmpObj;
            foreach (System.Data.DataRow item in NewCategoriesService.GetAllCategories())
            {
                tmpObj = new NewCategory();
                MapperHelper.AssignPropertyValuesFromDR(item, ref tmpObj);
                _albezoCategories.Add((NewCategory)tmpObj);
            }
            return _albezoCategories;
        }

        private static List<TimeEntry> GetAllAlbezoTimeLogs()
        {
            List<TimeEntry> albezoCustomers = new List<TimeEntry>();
            foreach (TimeEntry item in TimeEntryService.GetAllTimeEntries())
            {
                albezoCustomers.Add(item);
            }
            return albezoCustomers;
        }

        /// <summary>
        /// Keeps the cached time entries whose UserID equals the current user's UserId. It reads
        /// AllAlbezoTimeLogs, so LINQ throws ArgumentNullException if that list has not been filled
        /// yet.
        /// </summary>
        private static List<TimeEntry> GetAlbezoTimeLogsForCurrentUser()
        {
            return (from tl in AlbezoSynchObjectsCache.AllAlbezoTimeLogs
                     where tl.UserID == NavigationHelper.CurrentUser.UserId
                     select tl).ToList();
        }

        /// <summary>
        /// Classifies cached entities against a time window. A timestamp counts only when it is
        /// strictly after the anchor and strictly before excludeFrom.
        /// </summary>
        internal class ALBEZOChanges
        {
            /// <summary>
            /// The lower bound of the change window, exposed as SynchAnchor.
            /// </summary>
            private DateTime _anchor;
            private DateTime _excludeFrom;
            private DateTime _excludeTo;

            public ALBEZOChanges(DateTime anchor, DateTime excludeFrom, DateTime excludeTo)
            {
                _anchor = anchor;
                _excludeFrom = excludeFrom;
                _excludeTo = excludeTo;
            }

            public DateTime SynchAnchor
            {
                get { return _anchor; }
            }

            #region "Changes extraction for all entity types"
            public List<User> GetUsers(SynchObjectChangeType objectChangeType)
            {
                return this.ApplyFilterForCollection(AlbezoSynchObjectsCache.AllAlbezoUsers, objectChangeType);
            }

            public List<Customer> GetCustomers(SynchObjectChangeType objectChangeType)
            {
                return this.ApplyFilterForCollection(AlbezoSynchObjectsCache.AllAlbezoCustomers, objectChangeType);
            }

            public List<Project> GetProjects(SynchObjectChangeType objectChangeType)
            {
                return this.ApplyFilterForCollection(AlbezoSynchObjectsCache.AllAlbezoProjects, objectChangeType);
            }

            public List<Task> GetTasks(SynchObjectChangeType objectChangeType)
            {
                return this.ApplyFilterForCollection(AlbezoSynchObjectsCache.AllAlbezoTasks, objectChangeType);
            }

            public List<TimeEntry> GetAllTimeLogs(SynchObjectChangeType objectChangeType)
            {
                return this.ApplyFilterForCollection(AlbezoSynchObjectsCache.AllAlbezoTimeLogs, objectChangeType);
            }

            public List<TimeEntry> GetTimeLogsForCurrentUser(SynchObjectChangeType objectChangeType)
            {
                return this.ApplyFilterForCollection(AlbezoSynchObjectsCache.AllTimeLogsForCurrentUser, objectChangeType);
            }
            #endregion

            #region "Changes filtering for particular collection"

            /// <summary>
            /// Treats SynchObjectChangeType as bit flags. An entity is kept when every bit of its
            /// own change type is present in the requested mask, so a mask of Inserted|Updated
            /// keeps Updated entities and drops Deleted ones. Every entity is cloned, including
            /// ones that are dropped. Callers get clones, so editing results never touches the
            /// cached objects.
            /// </summary>
            private List<T> ApplyFilterForCollection<T>(List<T> collection, SynchObjectChangeType objectChangeType)
                where T : SynchronizableEntity
            {
                List<T> filteredCollection = new List<T>();
                collection.ForEach(delegate(T tmpEntity)
                {
                    SynchObjectChangeType tmpObjChangeType = this.GetEntitySynchChangeType<T>(tmpEntity);
                    T tmpClonedEntity = (T)tmpEntity.Clone();
                    if ((objectChangeType & tmpObjChangeType) == tmpObjChangeType)
                        filteredCollection.Add(tmpClonedEntity);
                });
                return filteredCollection;
            }

            /// <summary>
            /// Checks run in a fixed order, and the first match wins. A deleted entity with a RowID
            /// whose delete time falls in the window comes first. Next is any entity with a RowID
            /// updated in the window, which also catches deleted entities whose deletion lies
            /// outside it. Last is a non-deleted entity without a RowID inserted in the window.
            /// Each timestamp is cast to DateTime only after the earlier conditions of its branch
            /// hold, so it must have a value there. Example: anchor 10:00, excludeFrom 12:00, RowID
            /// set, not deleted, UpdateTimestamp 11:00 gives Updated, while 12:00 gives Unchanged.
            /// </summary>
            private SynchObjectChangeType GetEntitySynchChangeType<T>(T entityObject)
                where T : SynchronizableEntity
            {
                if (entityObject.IsDeleted && entityObject.RowID != null
                    && CanEncluded((DateTime)entityObject.DeleteTimestamp, SynchAnchor, _excludeFrom))
                    return SynchObjectChangeType.Deleted;
                else if (entityObject.RowID != null
                    && CanEncluded((DateTime)entityObject.UpdateTimestamp, SynchAnchor, _excludeFrom))
                    return SynchObjectChangeType.Updated;
                else if (!entityObject.IsDeleted && entityObject.RowID == null
                    && CanEncluded((DateTime)entityObject.InsertTimestamp, SynchAnchor, _excludeFrom))
                    return SynchObjectChangeType.Inserted;
                else
                    return SynchObjectChangeType.Unchanged;
            }

            private static bool CanEncluded(DateTime timeStamp, DateTime anchor, DateTime excludeFrom)
            {
                // Both bounds are exclusive, so a timestamp equal to the anchor or to excludeFrom
                // is not included.
                return timeStamp.CompareTo(anchor) > 0 && timeStamp.CompareTo(excludeFrom) < 0;
            }
            #endregion
        }
    }
}
