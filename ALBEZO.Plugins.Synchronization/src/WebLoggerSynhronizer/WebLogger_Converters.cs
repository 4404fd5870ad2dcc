/*
 * Converts between business-layer entities and the sync service's contract types in both
 * directions. Two small converters map wrapped service tasks and time logs onto a business Task or
 * TimeEntry. AlbezoEntityFinder looks up business entities by local ID, and the abstract
 * AlbezoToWlEntityConver turns lists of inserted, updated and deleted entities into one
 * EntityChanges batch, logging each step. Subclasses for users, customers, projects, tasks and
 * time entries build one change object per entity, and those with parents resolve the parent's
 * RowID through a finder. Inserts get a new RowID written onto the entity itself, so a child sees
 * its parent's new RowID only if the parent was converted first and the finder holds the same
 * entity objects.
 */
using System;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZOWebLogger.SyncService;
using ALBEZOWebLogger.SyncService.Contract;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities;
using ALBEZO.Common;
using User = ALBEZO.BusinessLogic.Entities.User;
using Customer = ALBEZO.BusinessLogic.Entities.Customer;
using Project = ALBEZO.BusinessLogic.Entities.Project;
using Task = ALBEZO.BusinessLogic.Entities.Task;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    #region Left for future use

    /// <summary>
    /// Copies only the wrapped service task's name into Title; every other field of the target
    /// keeps whatever it had when the converter was built.
    /// </summary>
    internal class WebLoggerTaskConverter : IEntityConverter<LocalEntities.Task, ALBEZO.BusinessLogic.Entities.Task>
    {
        /// <summary>
        /// Single target instance: each Convert call writes onto it and returns the same reference,
        /// so a second call overwrites what the first returned.
        /// </summary>
        private BusinessLogic.Entities.Task _albezoTask;

        public WebLoggerTaskConverter()
        {
            _albezoTask = new BusinessLogic.Entities.Task();
        }

        public WebLoggerTaskConverter(ALBEZO.BusinessLogic.Entities.Task albezoExistingTask)
        {
            // Works on the result of Clone cast with as, not on the passed task; a Clone result of
            // another type leaves the field null.
            _albezoTask = albezoExistingTask.Clone() as BusinessLogic.Entities.Task;
        }
        #region IConverter<Task,BusinessLogic.Entities.Task> Members

        /// <summary>
        /// Reaches through fromObject.InnerTask.Task, so both wrapper layers must be non-null.
        /// </summary>
        public BusinessLogic.Entities.Task Convert(LocalEntities.Task fromObject)
        {
            _albezoTask.Title = fromObject.InnerTask.Task.Name;
            return _albezoTask;
        }

        #endregion
    }

    /// <summary>
    /// Maps a wrapped service time log onto a TimeEntry, whose Duration is a DateTime carrying the
    /// minute count as its time of day.
    /// </summary>
    internal class WebLoggerTimelogConverter : IEntityConverter<LocalEntities.TimeLog, BusinessLogic.Entities.TimeEntry>
    {
        private BusinessLogic.Entities.TimeEntry _albezoTimelog;

        public WebLoggerTimelogConverter()
        {
            _albezoTimelog = new BusinessLogic.Entities.TimeEntry();
            // Seeds Duration with today's midnight so ConvertToTimeFormat has a date part to build
            // on when no existing entry was given.
            _albezoTimelog.Duration = DateTime.Today;
        }
        public WebLoggerTimelogConverter(ALBEZO.BusinessLogic.Entities.TimeEntry albezoExistingTimelog)
        {
            _albezoTimelog = albezoExistingTimelog.Clone() as BusinessLogic.Entities.TimeEntry;
        }

        #region Converter<TimeLog,TimeEntry> Members

        public BusinessLogic.Entities.TimeEntry Convert(LocalEntities.TimeLog fromObject)
        {
            // Plain field copies from the inner service time log; only Duration needs a
            // conversion.
            _albezoTimelog.EntryDate = fromObject.InnerTimeLog.TimeLog.Date;
            // The service sends whole minutes; for example 90 becomes the current Duration's date
            // at 01:30.
            _albezoTimelog.Duration = ConvertToTimeFormat(fromObject.InnerTimeLog.TimeLog.Duration); ;
            _albezoTimelog.Description = fromObject.InnerTimeLog.TimeLog.Description;
            _albezoTimelog.IsBillable = fromObject.InnerTimeLog.TimeLog.IsBillable;
            _albezoTimelog.Approved = fromObject.InnerTimeLog.TimeLog.IsApproved;
            return _albezoTimelog;
        }

        
        /// <summary>
        /// Keeps only the date of the current Duration and adds the minutes to its midnight; for
        /// example a Duration at 14:00 with 150 minutes gives that same day at 02:30, and 1500
        /// minutes rolls over to 01:00 the next day.
        /// </summary>
        private DateTime ConvertToTimeFormat(int minutes)
        {
            return new DateTime(_albezoTimelog.Duration.Year, _albezoTimelog.Duration.Month, _albezoTimelog.Duration.Day).AddMinutes(minutes);
           
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Looks up business entities by their local integer ID within a fixed list, so converters can
    /// resolve a parent's RowID.
    /// </summary>
    internal class AlbezoEntityFinder<TAlbezoEntity>
        where TAlbezoEntity : SynchronizableEntity
    {
        /// <summary>
        /// Either the caller's own list or a new combined list, depending on the constructor used.
        /// </summary>
        private List<TAlbezoEntity> _allAlbezoObjetcs;

        public AlbezoEntityFinder(List<TAlbezoEntity> allAlbezoObjetcs)
        {
            _allAlbezoObjetcs = allAlbezoObjetcs;
        }

        /// <summary>
        /// Builds a new list in the order inserted, deleted, updated, unchanged; later changes to
        /// the source lists are not seen, but the entity objects are shared, so RowIDs assigned to
        /// them later are visible here.
        /// </summary>
        public AlbezoEntityFinder(List<TAlbezoEntity> allAlbezoObjetcsInserted, List<TAlbezoEntity> allAlbezoObjetcsDeleted,
            List<TAlbezoEntity> allAlbezoObjetcsUpdated, List<TAlbezoEntity> allAlbezoObjectUnchanged)
        {
            List<TAlbezoEntity> albezoObjects = new List<TAlbezoEntity>();
            albezoObjects.AddRange(allAlbezoObjetcsInserted);
            albezoObjects.AddRange(allAlbezoObjetcsDeleted);
            albezoObjects.AddRange(allAlbezoObjetcsUpdated);
            albezoObjects.AddRange(allAlbezoObjectUnchanged);

            _allAlbezoObjetcs = albezoObjects;
        }
        /// <summary>
        /// Returns the first entity whose ID matches, in list order, or null when none does; with
        /// the four-list constructor an inserted entity wins over a deleted one with the same ID.
        /// </summary>
        public TAlbezoEntity Find(int albezoLocalId)
        {
            return _allAlbezoObjetcs.Find(
                delegate(TAlbezoEntity albezoObject)
                {
                    // Static object.Equals compares the boxed values, so the match needs the same
                    // value and the same boxed type.
                    return Equals(albezoObject.ID, albezoLocalId);
                });
        }
    }

    /// <summary>
    /// Turns three change lists of one business entity type into an EntityChanges batch of matching
    /// service change objects; subclasses supply the per-entity mapping.
    /// </summary>
    internal abstract class AlbezoToWlEntityConver<TAlbezoEntity, TWebLoggerEntity>
        where TAlbezoEntity : SynchronizableEntity
        where TWebLoggerEntity : IChange
    {
        /// <summary>
        /// Held by reference; the getters below return these same lists.
        /// </summary>
        private List<TAlbezoEntity> _insertedObjects;
        private List<TAlbezoEntity> _updatetedObjects;
        private List<TAlbezoEntity> _deletedObjects;

        public AlbezoToWlEntityConver(List<TAlbezoEntity> insertedObjects, List<TAlbezoEntity> updatetedObjects, List<TAlbezoEntity> deletedObjects)
        {
            _insertedObjects = insertedObjects;
            _updatetedObjects = updatetedObjects;
            _deletedObjects = deletedObjects;
        }

        public List<TAlbezoEntity> InsertedObjects
        {
            get { return _insertedObjects; }
        }

        public List<TAlbezoEntity> UpdatetedObjects
        {
            get { return _updatetedObjects; }
        }

        public List<TAlbezoEntity> DeletedObjects
        {
            get { return _deletedObjects; }
        }

        /// <summary>
        /// Processes inserts, then updates, then deletes, logging a header and an &lt;empty&gt;
        /// marker for any empty group; each result gets the timestamp of its change kind.
        /// </summary>
        public EntityChanges<TWebLoggerEntity> Convert()
        {
            // All three lists are created up front, so an empty group still reaches the service as
            // an empty list rather than null.
            EntityChanges<TWebLoggerEntity> weblogObjects = new EntityChanges<TWebLoggerEntity>();
            weblogObjects.Inserted = new List<TWebLoggerEntity>();
            weblogObjects.Updated = new List<TWebLoggerEntity>();
            weblogObjects.Deleted = new List<TWebLoggerEntity>();

            SynchronizationContext.Logger.WriteLogLine();
            SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("--- Converting {0} ---", typeof(TAlbezoEntity)), MessageLevel.None));

            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("Converting inserted objects({0}):", InsertedObjects.Count), MessageLevel.None));
            if (InsertedObjects.Count == 0)
                SynchronizationContext.Logger.WriteLogLine(new LogItem("\t<empty>",MessageLevel.None));
            foreach (TAlbezoEntity insertedAlbezoObject in InsertedObjects)
            {
                // Inserts go through ConvertInsertToWlChangeObject, which assigns a fresh RowID
                // before the subclass mapping reads it.
                TWebLoggerEntity weblogObject = ConvertInsertToWlChangeObject(insertedAlbezoObject);
                // InsertTimestamp.Value throws InvalidOperationException when the timestamp is
                // null, so every inserted entity needs it set.
                weblogObject.ChangeUTCTime = insertedAlbezoObject.InsertTimestamp.Value;
                weblogObjects.Inserted.Add(weblogObject);
            }

            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("Converting updated objects({0}):", UpdatetedObjects.Count), MessageLevel.None));
            if (UpdatetedObjects.Count == 0)
                SynchronizationContext.Logger.WriteLogLine(new LogItem("\t<empty>",MessageLevel.None));
            foreach (TAlbezoEntity updatedAlbezoObject in UpdatetedObjects)
            {
                // Updates keep their existing RowID; UpdateTimestamp must be non-null.
                TWebLoggerEntity weblogObject = ConvertToWlChangeObject(updatedAlbezoObject);
                weblogObject.ChangeUTCTime = updatedAlbezoObject.UpdateTimestamp.Value;
                weblogObjects.Updated.Add(weblogObject);

            }

            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("Converting deleted objects({0}):", DeletedObjects.Count), MessageLevel.None));
            if (DeletedObjects.Count == 0)
                SynchronizationContext.Logger.WriteLogLine(new LogItem("\t<empty>",MessageLevel.None));
            foreach (TAlbezoEntity deletedAlbezoObject in DeletedObjects)
            {
                // Deleted entities take the same mapping path; subclasses give them a null
                // payload, so only RowId and the delete time identify the change.
                TWebLoggerEntity weblogObject = ConvertToWlChangeObject(deletedAlbezoObject);
                weblogObject.ChangeUTCTime = deletedAlbezoObject.DeleteTimestamp.Value;
                weblogObjects.Deleted.Add(weblogObject);
            }


            return weblogObjects;
        }

        /// <summary>
        /// Must return a change whose RowId comes from the entity's RowID, which the shown
        /// subclasses read with .Value.
        /// </summary>
        protected abstract TWebLoggerEntity ConvertToWlChangeObject(TAlbezoEntity albezoObject);

        protected TWebLoggerEntity ConvertInsertToWlChangeObject(TAlbezoEntity albezoObject)
        {
            // Overwrites any RowID the entity already had and mutates the caller's object, so the
            // new Guid stays on the entity after conversion.
            albezoObject.RowID = System.Guid.NewGuid();
            SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("\tGenerate rowId for local object: {0}", albezoObject.RowID)));

            TWebLoggerEntity weblogObject = ConvertToWlChangeObject(albezoObject);
            return weblogObject;
        }
    }

    internal class AlbezoUserToWlUser : AlbezoToWlEntityConver<User, UserChange>
    {
        public AlbezoUserToWlUser(List<User> insertedObjects, List<User> updatetedObjects, List<User> deletedObjects)
            : base(insertedObjects, updatetedObjects, deletedObjects)
        {
        }

        /// <summary>
        /// Logs the local state, then builds a UserChange carrying the user's name, display name,
        /// password and email, keyed by RowID.
        /// </summary>
        protected override UserChange ConvertToWlChangeObject(User albezoObject)
        {
            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("\tLocal Id={0}\n\tLocal name = '{1}'\n\tLocal timestamps: insert = '{2}'  update = '{3}'  delete = '{4}'\n\tLocal rowId={5}",
                albezoObject.UserId,
                albezoObject.UserName,
                albezoObject.InsertTimestamp,
                albezoObject.UpdateTimestamp,
                albezoObject.DeleteTimestamp,
                albezoObject.RowID)));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("\t-----------------------------------------------"));

            ALBEZOWebLogger.SyncService.Contract.User user = null;
            // A deleted user sends no payload; the service sees only the RowId.
            if (!albezoObject.IsDeleted)
            {
                user = new ALBEZOWebLogger.SyncService.Contract.User();
                user.Name = albezoObject.UserName;
                user.DisplayName = albezoObject.DisplayName;
                user.Password = albezoObject.Password;
                user.Email = albezoObject.Email;
            }

            UserChange userChange = new UserChange();
            userChange.User = user;
            // RowID.Value throws if no RowID was ever assigned, which only
            // ConvertInsertToWlChangeObject does here.
            userChange.RowId = albezoObject.RowID.Value;
            return userChange;
        }
    }

    internal class AlbezoCustomerToWlCustomer : AlbezoToWlEntityConver<Customer, CustomerChange>
    {
        public AlbezoCustomerToWlCustomer(List<Customer> insertedObjects, List<Customer> updatetedObjects, List<Customer> deletedObjects)
            : base(insertedObjects, updatetedObjects, deletedObjects)
        {
        }

        /// <summary>
        /// Same pattern as the user converter, with the company name as the only payload field.
        /// </summary>
        protected override CustomerChange ConvertToWlChangeObject(Customer albezoObject)
        {
            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("\tLocal Id={0}\n\tLocal name = '{1}'\n\tLocal timestamps: insert = '{2}'  update = '{3}'  delete = '{4}'\n\tLocal rowId={5}",
                albezoObject.CustomerID,
                albezoObject.CompanyName,
                albezoObject.InsertTimestamp,
                albezoObject.UpdateTimestamp,
                albezoObject.DeleteTimestamp,
                albezoObject.RowID)));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("\t-----------------------------------------------"));

            ALBEZOWebLogger.SyncService.Contract.Customer webLogEntity = null;
            if (!albezoObject.IsDeleted)
            {
                webLogEntity = new ALBEZOWebLogger.SyncService.Contract.Customer();
                webLogEntity.Name = albezoObject.CompanyName;
            }

            CustomerChange customerChange = new CustomerChange();
            customerChange.Customer = webLogEntity;
            customerChange.RowId = albezoObject.RowID.Value;
            return customerChange;
        }
    }

    internal class AlbezoProjectToWlProject : AlbezoToWlEntityConver<Project, ProjectChange>
    {
        /// <summary>
        /// Used to turn a project's local CustomerID into the customer's RowID.
        /// </summary>
        private AlbezoEntityFinder<Customer> _customerFinder;

        public AlbezoProjectToWlProject(AlbezoEntityFinder<Customer> customerFinder, List<Project> insertedObjects, List<Project> updatetedObjects,
            List<Project> deletedObjects)
            : base(insertedObjects, updatetedObjects, deletedObjects)
        {
            _customerFinder = customerFinder;
        }

        protected override ProjectChange ConvertToWlChangeObject(Project albezoObject)
        {
            // The result is dereferenced in the log call below even for deleted projects, so the
            // customer must be in the finder's list.
            Customer customer = _customerFinder.Find(albezoObject.CustomerID);

            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("\tLocal Id={0}\n\tLocal name = '{1}'\n\tLocal timestamps: insert = '{2}'  update = '{3}'  delete = '{4}'\n\tLocal rowId={5}" +
                "\n\tLocal customer Id = {6}\n\tLocal customer RowId = {7}",
                albezoObject.ProjectID,
                albezoObject.Name,
                albezoObject.InsertTimestamp,
                albezoObject.UpdateTimestamp,
                albezoObject.DeleteTimestamp,
                albezoObject.RowID,
                albezoObject.CustomerID,
                customer.RowID)));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("\t-----------------------------------------------"));

            ALBEZOWebLogger.SyncService.Contract.Project webLogEntity = null;
            if (!albezoObject.IsDeleted)
            {
                webLogEntity = new ALBEZOWebLogger.SyncService.Contract.Project();
                webLogEntity.Name = albezoObject.Name;
                // The foreign key sent is the customer's RowID Guid, not its local integer ID.
                webLogEntity.CustomerId = customer.RowID.Value;
            }

            ProjectChange projectChange = new ProjectChange();
            projectChange.Project = webLogEntity;
            projectChange.RowId = albezoObject.RowID.Value;
            return projectChange;
        }
    }

    internal class AlbezoTaskToWlTask : AlbezoToWlEntityConver<ALBEZO.BusinessLogic.Entities.Task, TaskChange>
    {
        /// <summary>
        /// Used to turn a task's local ProjectID into the project's RowID.
        /// </summary>
        private AlbezoEntityFinder<Project> _projectFinder;

        public AlbezoTaskToWlTask(AlbezoEntityFinder<Project> projectFinder, List<ALBEZO.BusinessLogic.Entities.Task> insertedObjects, List<ALBEZO.BusinessLogic.Entities.Task> updatetedObjects,
            List<ALBEZO.BusinessLogic.Entities.Task> deletedObjects)
            : base(insertedObjects, updatetedObjects, deletedObjects)
        {
            _projectFinder = projectFinder;
        }

        protected override TaskChange ConvertToWlChangeObject(ALBEZO.BusinessLogic.Entities.Task albezoObject)
        {
            // Dereferenced in the log call below whether or not the task is deleted, so the
            // project must be findable.
            Project project = _projectFinder.Find(albezoObject.ProjectID);

            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("\tLocal Id={0}\n\tLocal name = '{1}'\n\tLocal timestamps: insert = '{2}'  update = '{3}'  delete = '{4}'\n\tLocal rowId={5}" +
                "\n\tLocal project Id = {6}\n\tLocal project RowId = {7}" +
                "\n\tLocal tasks's parent id = {8}",
                albezoObject.TaskID,
                albezoObject.Title,
                albezoObject.InsertTimestamp,
                albezoObject.UpdateTimestamp,
                albezoObject.DeleteTimestamp,
                albezoObject.RowID,
                albezoObject.ProjectID,
                project.RowID,
                albezoObject.ParentID)));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("\t-----------------------------------------------"));

            ALBEZOWebLogger.SyncService.Contract.Task webLogEntity = null;
            if (!albezoObject.IsDeleted)
            {
                webLogEntity = new ALBEZOWebLogger.SyncService.Contract.Task();
                webLogEntity.Name = albezoObject.Title;
                // The project's RowID Guid becomes the task's foreign key on the service side.
                webLogEntity.ProjectId = project.RowID.Value;
            }

            TaskChange taskChange = new TaskChange();
            taskChange.Task = webLogEntity;
            taskChange.RowId = albezoObject.RowID.Value;
            return taskChange;
        }
    }

    internal class AlbezoTimeLogToWlTimeLog : AlbezoToWlEntityConver<TimeEntry, TimeLogChange>
    {
        /// <summary>
        /// Resolves the time entry's TaskID to the task's RowID.
        /// </summary>
        private AlbezoEntityFinder<Task> _taskFinder;
        /// <summary>
        /// Resolves the time entry's UserID to the user's RowID.
        /// </summary>
        private AlbezoEntityFinder<User> _userFinder;

        public AlbezoTimeLogToWlTimeLog(AlbezoEntityFinder<User> userFinder, AlbezoEntityFinder<Task> taskFinder,
            List<TimeEntry> insertedObjects, List<TimeEntry> updatetedObjects, List<TimeEntry> deletedObjects)
            : base(insertedObjects, updatetedObjects, deletedObjects)
        {
            _userFinder = userFinder;
            _taskFinder = taskFinder;
        }

        protected override TimeLogChange ConvertToWlChangeObject(TimeEntry albezoObject)
        {
            // Both lookups run up front; the task result is dereferenced in the log for every
            // entry, the user result only for non-deleted ones.
            User user = _userFinder.Find(albezoObject.UserID);
            Task task = _taskFinder.Find(albezoObject.TaskID);

            SynchronizationContext.Logger.WriteLogLine(
                new LogItem(string.Format("\tLocal Id={0}\n\tLocal name = '{1}'\n\tLocal timestamps: insert = '{2}'  update = '{3}'  delete = '{4}'\n\tLocal rowId={5}" +
                "\n\tLocal task Id = {6}\n\tLocal task RowId = {7}",
                albezoObject.EntryLogID,
                albezoObject.Description,
                albezoObject.InsertTimestamp,
                albezoObject.UpdateTimestamp,
                albezoObject.DeleteTimestamp,
                albezoObject.RowID,
                albezoObject.TaskID,
                task.RowID)));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("\t-----------------------------------------------"));

            ALBEZOWebLogger.SyncService.Contract.TimeLog webLogEntity = null;
            if (!albezoObject.IsDeleted)
            {
                webLogEntity = new ALBEZOWebLogger.SyncService.Contract.TimeLog();
                
                webLogEntity.Date = albezoObject.EntryDate;
                webLogEntity.Description = albezoObject.Description;
                // Duration is stored as a DateTime and sent as an integer minute count, the
                // reverse of WebLoggerTimelogConverter's ConvertToTimeFormat.
                webLogEntity.Duration = ConvertToMinutesFormat(albezoObject.Duration);
                webLogEntity.IsApproved = albezoObject.Approved;
                webLogEntity.IsBillable = albezoObject.IsBillable;
                // Both foreign keys are RowID Guids, so the user and task must already have
                // RowIDs.
                webLogEntity.UserId = user.RowID.Value;
                webLogEntity.TaskId = task.RowID.Value;
            }

            TimeLogChange timeLogChange = new TimeLogChange();
            timeLogChange.RowId = albezoObject.RowID.Value;
            timeLogChange.TimeLog = webLogEntity;
            return timeLogChange;
        }

        /// <summary>
        /// Delegates to DateUtilities so the time entry's DateTime duration is turned into the
        /// integer minutes the service contract expects.
        /// </summary>
        private static int ConvertToMinutesFormat(System.DateTime timeDuration)
        {
            return DateUtilities.ConvertToMinutesFormat(timeDuration);
        }
    }
}
