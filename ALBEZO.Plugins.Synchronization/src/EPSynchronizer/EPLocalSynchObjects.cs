/*
 * Brings EP tasks and time entries into the local data as sync actions. Each class wraps one EP
 * object and, where there is one, its local counterpart. It supplies what its base class asks for:
 * a converter, lookups of the related local project, task, category, status and user, and a
 * description for the log. Every lookup goes through the row id that EPLocalObjectUtils derives
 * from an EP id, so a related object's local copy must already be stored with that row id.
 * EPTaskParentLocalUpdate throws when a parent's copy is missing. The update classes report no
 * remote update time.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    /// <summary>
    /// Concrete implementation of TaskLocalUpdate for EP synch objects
    /// </summary>
    internal class EPTaskLocalUpdate : TaskLocalUpdate<API.Task>
    {
        readonly API.Task _epTask;
        readonly BusinessLogic.Entities.Task _albezoTask;

        public EPTaskLocalUpdate(API.Task epTask, BusinessLogic.Entities.Task albezoTask)
        {
            // Nulls are rejected when the object is built, with an ArgumentException that has no
            // message, so the later members use both fields without checks.
            if (epTask == null || albezoTask == null)
                throw new ArgumentException();
            _epTask = epTask;
            _albezoTask = albezoTask;
        }

        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Task locObj, API.Task remoteObject)
        {
            EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
        }

        public override API.Task SynchronizableObject
        {
            get { return _epTask; }
        }

        public override IEntityConverter<API.Task, BusinessLogic.Entities.Task> GetConverter()
        {
            // Each call gives a new converter over a new clone of _albezoTask. LocalBilling comes
            // from the base class and sets the rate fields.
            return new AlbezoTaskConverter(LocalBilling, _albezoTask);
        }

        public override BusinessLogic.Entities.Project GetAlbezoProject()
        {
            // The EP project id becomes a row id with only its first four bytes set. EP id 42
            // gives 0000002a-0000-0000-0000-000000000000.
            return GetAlbezoProjectByRowId(EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.ProjectID));
        }

        public override Category GetAlbezoTaskCategory()
        {
            // A task without an EP category passes null to the lookup. Either way, the category is
            // looked up within the existing local task's project.
            Guid? taskRemoteCatId = null;
            if (SynchronizableObject.CategoryID.HasValue)
                taskRemoteCatId = EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.CategoryID.Value);
            return GetAlbezoTaskCategoryByRowId(taskRemoteCatId, _albezoTask.ProjectID);
        }

        public override Status GetALBEZOTaskStatus()
        {
            // TaskStatusID is read without a null check, so every EP task maps to some status row
            // id, looked up within the local task's project.
            return GetAlbezoTaskStatusByRowId(EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.TaskStatusID), _albezoTask.ProjectID);
        }

        public override BusinessLogic.Entities.Task GetExistingObject()
        {
            return _albezoTask;
        }

        /// <summary>
        /// EP tasks carry no update time.
        /// </summary>
        public override DateTime? GetRemoteUpdateTimestamp()
        {
            return null;
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // Built fresh on each read from the current EP and local values, for the sync log.
                return new SynchDescription
                {
                    FromObjectDescription = string.Format("EP Task '{0}', EP_ID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
                    ToObjectDescription = string.Format("ALBEZO Task '{0}', ALBEZO_ID = {1}", _albezoTask.Title, _albezoTask.TaskID),
                    ActionDescription = "update",
                };
            }
        }
    }

    /// <summary>
    /// Points a local task at the local copy of its EP parent task (none: ParentID 0). Run for
    /// every task on every sync, as EP tells no change of a task's parent.
    /// </summary>
    internal class EPTaskParentLocalUpdate : CommonSynchronizationHelpers, ISynchronize
    {
        readonly API.Task _epTask;
        readonly BusinessLogic.Entities.Task _albezoTask;

        /// <summary>
        /// Unlike the update classes, nulls are not rejected here; a null argument fails later in
        /// Synchronize or in the description.
        /// </summary>
        public EPTaskParentLocalUpdate(API.Task epTask, BusinessLogic.Entities.Task albezoTask)
        {
            _epTask = epTask;
            _albezoTask = albezoTask;
        }

        public void Synchronize()
        {
            // 0 stands for no parent and is written when EP has no ParentID.
            int parentId = 0;
            if (_epTask.ParentID.HasValue)
            {
                // The parent's local copy must already exist under its derived row id. This step
                // therefore works only once the parent task has been stored, and throws otherwise.
                BusinessLogic.Entities.Task parent = GetAlbezoTaskByRowId(EPLocalObjectUtils.ConvertToLocalRowId(_epTask.ParentID.Value));
                if (parent == null)
                    throw new ReferenceObjectNotFound("Task's parent not found");
                parentId = parent.TaskID;
            }
            // The task is saved and logged only when the parent actually changed, so an unchanged
            // parent costs no database write.
            if (_albezoTask.ParentID != parentId)
            {
                _albezoTask.ParentID = parentId;
                // Saves the task object as this class holds it, so the other field values it
                // carries are written along with the new parent.
                TaskService.UpdateTaskInfo(_albezoTask);
                SynchronizationContext.Logger.WriteMessageLine(string.Format("parent set: {0}", parentId));
            }
        }

        public SynchDescription SynchObjectDescription
        {
            get
            {
                return new SynchDescription
                {
                    FromObjectDescription = string.Format("EP Task '{0}', EP_ID = {1}", _epTask.Name, _epTask.ID),
                    ToObjectDescription = string.Format("ALBEZO Task '{0}', ALBEZO_ID = {1}", _albezoTask.Title, _albezoTask.TaskID),
                    ActionDescription = "update parent",
                };
            }
        }
    }

    /// <summary>
    /// Inserts an EP time entry of the current EP user as a time entry of the current local user.
    /// </summary>
    internal class EPTimeLogLocalInsert : TimeLogLocalInsert<API.TimeEntry>
    {
        readonly API.TimeEntry _epTimeEntry;

        /// <summary>
        /// No null check: a null entry fails only when a member reads it.
        /// </summary>
        public EPTimeLogLocalInsert(API.TimeEntry epTimeEntry)
        {
            _epTimeEntry = epTimeEntry;
        }

        protected override void MarkLocalObjectWithRemoteId(ref TimeEntry locObj, API.TimeEntry remoteObject)
        {
            EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
        }

        public override API.TimeEntry SynchronizableObject
        {
            get { return _epTimeEntry; }
        }

        public override IEntityConverter<API.TimeEntry, TimeEntry> GetConverter()
        {
            // An insert always maps onto a brand-new local entry, never onto an existing one.
            return new AlbezoTimeLogConverter();
        }

        protected override BusinessLogic.Entities.Task GetAlbezoTask()
        {
            // The EP task id is turned into a row id, so the task's local copy must already be
            // stored.
            return GetAlbezoTaskByRowId(EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.TaskID));
        }

        protected override User GetAlbezoUserTimeLogsCreator()
        {
            // Reuses the helper of EPTimeLogLocalUpdate, so inserted and updated entries are given
            // the same local user.
            return EPTimeLogLocalUpdate.GetCurrentAlbezoUser();
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                return new SynchDescription
                {
                    FromObjectDescription = string.Format("EP TimeEntry '{0}', EPID = {1}", SynchronizableObject.Description, SynchronizableObject.ID),
                    ToObjectDescription = string.Empty,
                    ActionDescription = "insert",
                };
            }
        }
    }

    internal class EPTimeLogLocalUpdate : TimeLogLocalUpdate<API.TimeEntry>
    {
        readonly API.TimeEntry _epTimeEntry;
        readonly TimeEntry _albezoTimeEntry;

        public EPTimeLogLocalUpdate(API.TimeEntry epTimeEntry, TimeEntry albezoTimeEntry)
        {
            if (epTimeEntry == null || albezoTimeEntry == null)
                throw new ArgumentException();
            _epTimeEntry = epTimeEntry;
            _albezoTimeEntry = albezoTimeEntry;
        }

        /// <summary>
        /// The local user of the EP user: the one logged in.
        /// </summary>
        internal static User GetCurrentAlbezoUser()
        {
            // Picks the first cached user whose UserId equals the logged-in user's. The result is
            // null when no cached user matches.
            return AlbezoSynchObjectsCache.AllAlbezoUsers.Find(u => u.UserId == NavigationHelper.CurrentUser.UserId);
        }

        public override bool SupportObjectRestore
        {
            // Restore is not offered; GetObjectRestorer returns null to match.
            get { return false; }
        }

        public override IRestoreObject<TimeEntry> GetObjectRestorer()
        {
            return null;
        }

        protected override void MarkLocalObjectWithRemoteId(ref TimeEntry locObj, API.TimeEntry remoteObject)
        {
            EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
        }

        public override API.TimeEntry SynchronizableObject
        {
            get { return _epTimeEntry; }
        }

        public override IEntityConverter<API.TimeEntry, TimeEntry> GetConverter()
        {
            // The converter works on a clone of the existing entry, so its ids and unmapped fields
            // keep their values while the date, duration, description and billable flag are
            // overwritten.
            return new AlbezoTimeLogConverter(_albezoTimeEntry);
        }

        protected override BusinessLogic.Entities.Task GetAlbezoTask()
        {
            return GetAlbezoTaskByRowId(EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.TaskID));
        }

        protected override User GetAlbezoUserTimeLogsCreator()
        {
            return GetCurrentAlbezoUser();
        }

        public override TimeEntry GetExistingObject()
        {
            return _albezoTimeEntry;
        }

        /// <summary>
        /// EP time entries carry no update time.
        /// </summary>
        public override DateTime? GetRemoteUpdateTimestamp()
        {
            return null;
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                return new SynchDescription
                {
                    FromObjectDescription = string.Format("EP TimeEntry '{0}', EP_ID = {1}", SynchronizableObject.Description, SynchronizableObject.ID),
                    ToObjectDescription = string.Format("ALBEZO TimeEntry '{0}', ALBEZO_ID = {1}", _albezoTimeEntry.Description, _albezoTimeEntry.EntryLogID),
                    ActionDescription = "update",
                };
            }
        }
    }

    /// <summary>
    /// Holds only the local entry to remove, which GetExistingObject hands to the base class.
    /// </summary>
    internal class EPTimeLogLocalDelete : TimeLogLocalDelete
    {
        readonly TimeEntry _albezoTimeEntry;

        public EPTimeLogLocalDelete(API.TimeEntry epTimeEntry, TimeEntry albezoTimeEntry)
        {
            _albezoTimeEntry = albezoTimeEntry;
        }

        public override TimeEntry GetExistingObject()
        {
            return _albezoTimeEntry;
        }
    }
}
