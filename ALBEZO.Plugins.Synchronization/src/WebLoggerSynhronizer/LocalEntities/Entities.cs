/*
 * Wraps each kind of change record received from the WebLogger sync service (users, customers,
 * projects, tasks and time logs) in a local class that the synchronization engine can handle the
 * same way. Each wrapper exposes the record's RowId as its Id and acts as a factory: the engine
 * asks it for an insert, update or delete object. For update and delete the engine also passes the
 * matching existing ALBEZO entity, which the wrapper casts to its business type before handing
 * both to the synch object.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZOWebLogger.SyncService.Contract;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities
{
    /// <summary>
    /// A WebLogger user from the service's change set; Id is its row id.
    /// </summary>
    class User : IWLEntity, IRemoteSynchronizableEntity
    {
        /// <summary>
        /// The change record is kept as given; Id reads and writes through it, so it must not be
        /// null before Id is used.
        /// </summary>
        public User(UserChange innerUser)
        {
            InnerUser = innerUser;
        }

        public UserChange InnerUser { get; private set; }

        /// <summary>
        /// Setting Id changes RowId on the wrapped change record itself, so anything else holding
        /// the same record sees the new value.
        /// </summary>
        public Guid Id
        {
            get { return InnerUser.RowId; }
            set { InnerUser.RowId = value; }
        }

        /// <summary>
        /// Insert needs no existing local object, so the insert object is given only this wrapper.
        /// </summary>
        public ISynchronize CreateInsertSynchObj()
        {
            return new WLUserLocalInsert(this);
        }

        public ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj)
        {
            // The full name is needed because this file's own User class hides the business
            // entity; passing any other SynchronizableEntity type throws InvalidCastException.
            return new WLUserLocalUpdate(this, (BusinessLogic.Entities.User)albezoExistingObj);
        }

        public ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj)
        {
            return new WLUserLocalDelete(this, (BusinessLogic.Entities.User)albezoExistingObj);
        }
    }

    /// <summary>
    /// A WebLogger customer from the service's change set; Id is its row id.
    /// </summary>
    class Customer : IWLEntity, IRemoteSynchronizableEntity
    {
        public Customer(CustomerChange innerCustomer)
        {
            InnerCustomer = innerCustomer;
        }

        public CustomerChange InnerCustomer { get; private set; }

        public Guid Id
        {
            get { return InnerCustomer.RowId; }
            set { InnerCustomer.RowId = value; }
        }

        public ISynchronize CreateInsertSynchObj()
        {
            return new WLCustomerLocalInsert(this);
        }

        public ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj)
        {
            return new WLCustomerLocalUpdate(this, (BusinessLogic.Entities.Customer)albezoExistingObj);
        }

        public ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj)
        {
            return new WLCustomerLocalDelete(this, (BusinessLogic.Entities.Customer)albezoExistingObj);
        }
    }

    /// <summary>
    /// A WebLogger project from the service's change set; Id is its row id.
    /// </summary>
    class Project : IWLEntity, IRemoteSynchronizableEntity
    {
        public Project(ProjectChange innerProject)
        {
            InnertProject = innerProject;
        }

        public ProjectChange InnertProject { get; private set; }

        public Guid Id
        {
            get { return InnertProject.RowId; }
            set { InnertProject.RowId = value; }
        }

        public ISynchronize CreateInsertSynchObj()
        {
            return new WLProjectLocalInsert(this);
        }

        public ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj)
        {
            return new WLProjectLocalUpdate(this, (BusinessLogic.Entities.Project)albezoExistingObj);
        }

        /// <summary>
        /// Delete is given the existing ALBEZO project alongside the wrapper, the same pair that
        /// update receives.
        /// </summary>
        public ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj)
        {
            return new WLProjectLocalDelete(this, (BusinessLogic.Entities.Project)albezoExistingObj);
        }
    }

    /// <summary>
    /// A WebLogger task from the service's change set; Id is its row id.
    /// </summary>
    class Task : IWLEntity, IRemoteSynchronizableEntity
    {
        public Task(TaskChange innerTask)
        {
            InnerTask = innerTask;
        }

        public TaskChange InnerTask { get; private set; }

        public Guid Id
        {
            get { return InnerTask.RowId; }
            set { InnerTask.RowId = value; }
        }

        public ISynchronize CreateInsertSynchObj()
        {
            return new WLTaskLocalInsert(this);
        }

        public ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj)
        {
            // As with User, Task is qualified because the local Task class hides the business one;
            // the cast throws for a non-task entity.
            return new WLTaskLocalUpdate(this, (BusinessLogic.Entities.Task)albezoExistingObj);
        }

        public ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj)
        {
            return new WLTaskLocalDelete(this, (BusinessLogic.Entities.Task)albezoExistingObj);
        }
    }

    /// <summary>
    /// A WebLogger time log from the service's change set; Id is its row id.
    /// </summary>
    class TimeLog : IWLEntity, IRemoteSynchronizableEntity
    {
        public TimeLog(TimeLogChange innerTimeLog)
        {
            InnerTimeLog = innerTimeLog;
        }

        public TimeLogChange InnerTimeLog { get; private set; }

        public Guid Id
        {
            get { return InnerTimeLog.RowId; }
            set { InnerTimeLog.RowId = value; }
        }

        public ISynchronize CreateInsertSynchObj()
        {
            return new WLTimelogLocalInsert(this);
        }

        public ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj)
        {
            // TimeEntry needs no qualification since no local class shares its name; an argument
            // of another type makes the cast throw.
            return new WLTimelogLocalUpdate(this, (TimeEntry)albezoExistingObj);
        }

        public ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj)
        {
            return new WLTimelogLocalDelete(this, (TimeEntry)albezoExistingObj);
        }
    }
}
