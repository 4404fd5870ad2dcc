/*
 * Maps EP API objects to local entities, one converter class per kind, plus one converter for the
 * reverse direction. Each inbound converter owns a single target built in its constructor: either
 * a new entity or the clone of an existing one. Convert overwrites a fixed set of fields on that
 * target and returns that same instance. Calling Convert twice on one converter therefore returns
 * one object holding the second call's values. Fields that are not copied, together with links to
 * parents, statuses and ids, keep their cloned or default values for the caller to set.
 * EPTimeLogConverter builds a fresh EP object on each call instead.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    /// <summary>
    /// Maps an EP customer to a local customer (a new one, or a clone of the existing one).
    /// </summary>
    internal class AlbezoCustomerConverter : IEntityConverter<API.Customer, Customer>
    {
        /// <summary>
        /// Convert writes to this object, which is the clone when an existing customer was given,
        /// not the instance that was passed in.
        /// </summary>
        private readonly Customer _albezoCustomer;

        public AlbezoCustomerConverter()
        {
            _albezoCustomer = new Customer();
        }

        public AlbezoCustomerConverter(Customer albezoExistingCustomer)
        {
            // A null argument fails here, because Clone is called on it.
            _albezoCustomer = (Customer)albezoExistingCustomer.Clone();
        }

        public Customer Convert(API.Customer fromObject)
        {
            _albezoCustomer.CompanyName = fromObject.Name;
            // Nulls join as empty text, and Trim only cuts the ends. For Address1 "12 High St",
            // Address2 "", City "Leeds", State null and PostalCode "LS1", the inner join gives
            // "Leeds  LS1" with two spaces. The result is "12 High St", a blank line, then "Leeds
            // LS1". An empty first or last part loses its newline to the outer Trim.
            _albezoCustomer.AddressInfo = string.Join(Environment.NewLine, new[] { fromObject.Address1, fromObject.Address2,
                string.Join(" ", new[] { fromObject.City, fromObject.State, fromObject.PostalCode }).Trim() }).Trim();
            _albezoCustomer.Country = fromObject.Country;
            _albezoCustomer.Phone1 = fromObject.Phone1;
            _albezoCustomer.Phone2 = fromObject.Phone2;
            _albezoCustomer.Fax = fromObject.Fax;
            _albezoCustomer.Notes = fromObject.Description;
            _albezoCustomer.Rate = fromObject.HourlyRate;
            _albezoCustomer.IsEnabled = fromObject.Enabled;
            return _albezoCustomer;
        }
    }

    /// <summary>
    /// Maps an EP project to a local project; its customer and status are set by the synch object.
    /// </summary>
    internal class AlbezoProjectConverter : IEntityConverter<API.Project, Project>
    {
        private readonly Project _albezoProject;

        public AlbezoProjectConverter()
        {
            _albezoProject = new Project();
        }

        public AlbezoProjectConverter(Project albezoExistingProject)
        {
            _albezoProject = (Project)albezoExistingProject.Clone();
        }

        public Project Convert(API.Project fromObject)
        {
            _albezoProject.Name = fromObject.Name;
            _albezoProject.Description = fromObject.Description;
            // Each date is overwritten only when EP has one, so a missing EP date leaves the
            // cloned or default date in place instead of clearing it.
            if (fromObject.StartDate.HasValue)
                _albezoProject.EstStartDate = fromObject.StartDate.Value;
            if (fromObject.EndDate.HasValue)
                _albezoProject.EstCompletionDate = fromObject.EndDate.Value;
            return _albezoProject;
        }
    }

    /// <summary>
    /// Maps an EP task to a local task with the billing worked out from the task, its project and
    /// customer; its project, category and status are set by the synch object.
    /// </summary>
    internal class AlbezoTaskConverter : IEntityConverter<API.Task, Task>
    {
        private readonly Task _albezoTask;
        private readonly AlbezoBilling _billing;

        public AlbezoTaskConverter(AlbezoBilling billing)
        {
            _albezoTask = new Task();
            _billing = billing;
        }

        public AlbezoTaskConverter(AlbezoBilling billing, Task albezoExistingTask)
        {
            _albezoTask = (Task)albezoExistingTask.Clone();
            _billing = billing;
        }

        /// <summary>
        /// The rate type, rate and amount come from the AlbezoBilling passed in, not from the EP
        /// task.
        /// </summary>
        public Task Convert(API.Task fromObject)
        {
            _albezoTask.Title = fromObject.Name;
            _albezoTask.Description = fromObject.Description;
            _albezoTask.CompletedPercent = fromObject.Progress;
            _albezoTask.RateType = _billing.RateType;
            // A null rate or amount becomes DBNull.Value, so the task stores a database null
            // rather than zero.
            _albezoTask.Rate = _billing.Rate ?? DBNull.Value;
            _albezoTask.Amount = _billing.Amount ?? DBNull.Value;
            if (fromObject.StartDate.HasValue)
                _albezoTask.EstStartDate = fromObject.StartDate.Value;
            if (fromObject.EndDate.HasValue)
                _albezoTask.EstEndTime = fromObject.EndDate.Value;
            return _albezoTask;
        }
    }

    /// <summary>
    /// Copies only the name; every other field keeps what the new or cloned category had.
    /// </summary>
    internal class AlbezoNewCategoryConverter : IEntityConverter<API.Category, NewCategory>
    {
        private readonly NewCategory _albezoCategory;

        public AlbezoNewCategoryConverter()
        {
            _albezoCategory = new NewCategory();
        }

        public AlbezoNewCategoryConverter(NewCategory albezoExistingCategory)
        {
            _albezoCategory = (NewCategory)albezoExistingCategory.Clone();
        }

        public NewCategory Convert(API.Category fromObject)
        {
            _albezoCategory.Name = fromObject.Name;
            return _albezoCategory;
        }
    }

    /// <summary>
    /// Copies only the name; every other field keeps what the new or cloned status had.
    /// </summary>
    internal class AlbezoNewProjectStatusConverter : IEntityConverter<API.ProjectStatus, NewProjectStatus>
    {
        private readonly NewProjectStatus _albezoStatus;

        public AlbezoNewProjectStatusConverter()
        {
            _albezoStatus = new NewProjectStatus();
        }

        public AlbezoNewProjectStatusConverter(NewProjectStatus albezoExistingStatus)
        {
            _albezoStatus = (NewProjectStatus)albezoExistingStatus.Clone();
        }

        public NewProjectStatus Convert(API.ProjectStatus fromObject)
        {
            _albezoStatus.Name = fromObject.Name;
            return _albezoStatus;
        }
    }

    /// <summary>
    /// Copies only the name; every other field keeps what the new or cloned status had.
    /// </summary>
    internal class AlbezoNewTaskStatusConveter : IEntityConverter<API.TaskStatus, NewTaskStatus>
    {
        private readonly NewTaskStatus _albezoStatus;

        public AlbezoNewTaskStatusConveter()
        {
            _albezoStatus = new NewTaskStatus();
        }

        public AlbezoNewTaskStatusConveter(NewTaskStatus albezoExistingStatus)
        {
            _albezoStatus = (NewTaskStatus)albezoExistingStatus.Clone();
        }

        public NewTaskStatus Convert(API.TaskStatus fromObject)
        {
            _albezoStatus.Name = fromObject.Name;
            return _albezoStatus;
        }
    }

    /// <summary>
    /// Maps an EP time entry to a local one: the duration in hours becomes the time of day of the
    /// local duration (on 1899-12-30, the date of an empty duration).
    /// </summary>
    internal class AlbezoTimeLogConverter : IEntityConverter<API.TimeEntry, TimeEntry>
    {
        private readonly TimeEntry _albezoTimeEntry;

        public AlbezoTimeLogConverter()
        {
            _albezoTimeEntry = new TimeEntry();
        }

        public AlbezoTimeLogConverter(TimeEntry albezoExistingTimeEntry)
        {
            _albezoTimeEntry = (TimeEntry)albezoExistingTimeEntry.Clone();
        }

        public TimeEntry Convert(API.TimeEntry fromObject)
        {
            _albezoTimeEntry.EntryDate = fromObject.EntryDate;
            // The hours are added to the empty date. For example, 1.5 becomes 1899-12-30 01:30.
            // Values of 24 or more spill onto the following day, for example 25 becomes 1899-12-31
            // 01:00. The decimal is cast to double before adding.
            _albezoTimeEntry.Duration = new DateTime(1899, 12, 30).AddHours((double)fromObject.Duration);
            _albezoTimeEntry.Description = fromObject.Description;
            _albezoTimeEntry.IsBillable = fromObject.Billable;
            return _albezoTimeEntry;
        }
    }

    /// <summary>
    /// Maps a local time entry to a new EP time entry (duration in hours); its task and user are
    /// set by the synch object.
    /// </summary>
    internal class EPTimeLogConverter : IEntityConverter<TimeEntry, API.TimeEntry>
    {
        public API.TimeEntry Convert(TimeEntry fromObject)
        {
            API.TimeEntry epTimeEntry = new API.TimeEntry();
            epTimeEntry.EntryDate = fromObject.EntryDate;
            // TimeOfDay drops the date part, so 1899-12-30 02:15 becomes 2.25 hours. The ID, task
            // and user of the new EP entry stay at their defaults for the caller to fill.
            epTimeEntry.Duration = (decimal)fromObject.Duration.TimeOfDay.TotalHours;
            epTimeEntry.Description = fromObject.Description;
            epTimeEntry.Billable = fromObject.IsBillable;
            return epTimeEntry;
        }
    }
}
