/*
 * Builds the container for one sync batch. It holds five EntityChanges groups, one per kind of
 * change record (users, customers, projects, tasks, time logs), each with its own Inserted,
 * Updated and Deleted lists, plus two long values. The constructor called decides whether the
 * groups and lists exist. The parameterless one creates all of them empty, while passing false
 * leaves every group null, so the caller must assign them before reading any list.
 */
using System.Collections.Generic;

namespace ALBEZOWebLogger.SyncService.Contract
{
    /// <summary>
    /// Carries one sync batch: inserted, updated and deleted rows for each entity kind, plus the
    /// two long values Timestamp and AlbezoInstallationDate.
    /// </summary>
    public class ChangeSet
    {
        private EntityChanges<UserChange> usersField;

        private EntityChanges<CustomerChange> customersField;

        private EntityChanges<ProjectChange> projectsField;

        private EntityChanges<TaskChange> tasksField;

        private EntityChanges<TimeLogChange> timeLogsField;

        /// <summary>
        /// Neither constructor sets this or albezoInstallationDateField, so both start at 0 until
        /// assigned.
        /// </summary>
        private long timestampField;

        private long albezoInstallationDateField;

        public EntityChanges<UserChange> Users
        {
            get { return this.usersField; }
            set { this.usersField = value; }
        }

        public EntityChanges<CustomerChange> Customers
        {
            get { return this.customersField; }
            set { this.customersField = value; }
        }

        public EntityChanges<ProjectChange> Projects
        {
            get { return this.projectsField; }
            set { this.projectsField = value; }
        }

        public EntityChanges<TaskChange> Tasks
        {
            get { return this.tasksField; }
            set { this.tasksField = value; }
        }

        public EntityChanges<TimeLogChange> TimeLogs
        {
            get { return this.timeLogsField; }
            set { this.timeLogsField = value; }
        }

        public long Timestamp
        {
            get { return this.timestampField; }
            set { this.timestampField = value; }
        }

        public long AlbezoInstallationDate
        {
            get { return this.albezoInstallationDateField; }
            set { this.albezoInstallationDateField = value; }
        }

        /// <summary>
        /// Delegates to the bool constructor with true, so new ChangeSet() always yields five
        /// groups holding fifteen separate empty lists ready for Add.
        /// </summary>
        public ChangeSet()
            : this(true)
        {
        }

        /// <summary>
        /// With false nothing is allocated: Users, Customers, Projects, Tasks and TimeLogs stay
        /// null, and a call such as changeSet.Users.Inserted.Add(x) throws NullReferenceException
        /// until that group is assigned.
        /// </summary>
        public ChangeSet(bool isCreateReferences)
        {
            if (isCreateReferences)
            {
                // Each group needs its own three lists because EntityChanges creates none itself;
                // a fresh EntityChanges has Inserted, Updated and Deleted all null.
                this.Users = new EntityChanges<UserChange>();
                this.Users.Inserted = new List<UserChange>();
                this.Users.Updated = new List<UserChange>();
                this.Users.Deleted = new List<UserChange>();

                this.Customers = new EntityChanges<CustomerChange>();
                this.Customers.Inserted = new List<CustomerChange>();
                this.Customers.Updated = new List<CustomerChange>();
                this.Customers.Deleted = new List<CustomerChange>();

                this.Projects = new EntityChanges<ProjectChange>();
                this.Projects.Inserted = new List<ProjectChange>();
                this.Projects.Updated = new List<ProjectChange>();
                this.Projects.Deleted = new List<ProjectChange>();

                this.Tasks = new EntityChanges<TaskChange>();
                this.Tasks.Inserted = new List<TaskChange>();
                this.Tasks.Updated = new List<TaskChange>();
                this.Tasks.Deleted = new List<TaskChange>();

                this.TimeLogs = new EntityChanges<TimeLogChange>();
                this.TimeLogs.Inserted = new List<TimeLogChange>();
                this.TimeLogs.Updated = new List<TimeLogChange>();
                this.TimeLogs.Deleted = new List<TimeLogChange>();
            }
        }
    }
}
