using System;

namespace ALBEZO.Common
{
    /// <summary>
    /// Simple time entry class. Used in SimpleTimeEntryBox control.
    /// </summary>
    public class SimpleTimeEnry
    {
        /// <summary>
        /// Time Entry Id
        /// </summary>
        private int timeEntryId;
        /// <summary>
        /// Customer
        /// </summary>
        private int customerId;
        /// <summary>
        /// Category
        /// </summary>
        private int categoryId;
        /// <summary>
        /// Task
        /// </summary>
        private int taskId;
        /// <summary>
        /// Project
        /// </summary>
        private int projectId;
        /// <summary>
        /// Description
        /// </summary>
        private string description;
        /// <summary>
        /// Entry Date
        /// </summary>
        private DateTime entryDate;
        /// <summary>
        /// Time From
        /// </summary>
        private DateTime timeFrom;
        /// <summary>
        /// Time To
        /// </summary>
        private DateTime timeTo;
        /// <summary>
        /// Duration
        /// </summary>
        private DateTime duration;
        /// <summary>
        /// Completed
        /// </summary>
        private int completed;
        /// <summary>
        /// Billable
        /// </summary>
        private bool billable;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="timeEntryId">Time Entry Id</param>
        public SimpleTimeEnry(int timeEntryId)
        {
            // The id is the only value the constructor takes; every other field keeps its default
            // until a setter runs.
            this.timeEntryId = timeEntryId;
            // Description starts empty rather than null so callers can read it without a null
            // check.
            description = string.Empty;
        }

        /// <summary>
        /// Clears seconds and milliseconds.
        /// </summary>
        private DateTime clearTime(DateTime date)
        {
            // Rounds down to the whole minute, e.g. 10:15:42.500 becomes 10:15:00.000; the date
            // and the hour are unchanged.
            return date.AddSeconds(-(double)date.Second).AddMilliseconds(-(double)date.Millisecond);
        }

        #region Properties

        /// <summary>
        /// Time Entry Id
        /// </summary>
        public int TimeEntryId
        {
            get { return timeEntryId; }
            set { timeEntryId = value; }
        }

        /// <summary>
        /// Customer
        /// </summary>
        public int CustomerId
        {
            get { return customerId; }
            set { customerId = value; }
        }

        /// <summary>
        /// Category
        /// </summary>
        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        /// <summary>
        /// Task
        /// </summary>
        public int TaskId
        {
            get { return taskId; }
            set { taskId = value; }
        }

        /// <summary>
        /// Project
        /// </summary>
        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Entry Date
        /// </summary>
        public DateTime EntryDate
        {
            get
            {
                return entryDate;
            }
            set
            {
                // Every date and time setter stores the value truncated to the minute, so the
                // getters never return seconds or milliseconds.
                this.entryDate = clearTime(value);
            }
        }

        /// <summary>
        /// Time From
        /// </summary>
        public DateTime TimeFrom
        {
            get
            {
                return timeFrom;
            }
            set
            {
                // Truncating both ends keeps TimeFrom and TimeTo on whole minutes, so a later
                // comparison between them is exact to the minute.
                this.timeFrom = clearTime(value);
            }
        }

        /// <summary>
        /// Time To
        /// </summary>
        public DateTime TimeTo
        {
            get
            {
                return timeTo;
            }
            set
            {
                this.timeTo = clearTime(value);
            }
        }

        /// <summary>
        /// Duration
        /// </summary>
        public DateTime Duration
        {
            get
            {
                return duration;
            }
            set
            {
                // Duration is held as a DateTime, so only its time of day carries the amount and
                // it cannot exceed one day here.
                this.duration = clearTime(value);
            }
        }

        /// <summary>
        /// Completed
        /// </summary>
        public int Completed
        {
            get { return completed; }
            set { completed = value; }
        }

        /// <summary>
        /// Billable
        /// </summary>
        public bool Billable
        {
            get { return billable; }
            set { billable = value; }
        }

        #endregion
    }
}
