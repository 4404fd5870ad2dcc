/*
 * Holds one remote EP time log entry and builds the parameter sets for inserting, updating,
 * deleting and listing it. Keys come from BaseEntity.STR_TEMPLATE, and for the listing filters
 * from STR_FILTER_TEMPLATE. The ID is -1 until the entry exists remotely: insert requires that
 * value and update refuses it. The listing filter limits entries to the sync period and the
 * current EP user, using _syncPeriod and EpUser, which are not declared here. The factory methods
 * pair the remote entry with a local ALBEZO TimeEntry for insert, update or delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.TALDANEX;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    internal class TimeEntry : BaseEntity, IEPEntity, IRemoteSynchronizableEntity
    {
        #region Fields
        private static readonly String STR_ENTITY = "TimeEntry";

        /// <summary>
        /// -1 marks an entry not yet stored remotely; CreateParameters and UpdateParameters gate on
        /// it.
        /// </summary>
        private int _timeEntryID = -1;
        private DateTime _entryDate;
        private String _description = String.Empty;
        private bool _billable;
        private decimal _duration;
        private int _taskID;
        private int _userID;
        #endregion

        [EasyProjectsFieldName("TimeEntryID")]
        public int ID
        {
            get { return _timeEntryID; }
            set { _timeEntryID = value; }
        }

        [EasyProjectsFieldName("EntryDate")]
        public DateTime EntryDate
        {
            get { return _entryDate; }
            set { _entryDate = value; }
        }

        [EasyProjectsFieldName("Description")]
        public String Description
        {
            // The getter turns null into an empty string. Validate and SaveParameters read the
            // field directly, not this getter.
            get { return _description == null ? String.Empty : _description; }
            set { _description = value; }
        }

        [EasyProjectsFieldName("Billable")]
        public bool Billable
        {
            get { return _billable; }
            set { _billable = value; }
        }

        [EasyProjectsFieldName("Duration")]
        public decimal Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        [EasyProjectsFieldName("TaskID")]
        public int TaskID
        {
            get { return _taskID; }
            set { _taskID = value; }
        }

        [EasyProjectsFieldName("UserID")]
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        #region IEPEntity members
        public string Entrity
        {
            get { return STR_ENTITY; }
        }

        public void Validate()
        {
            // Description is the only field checked, so a zero Duration or a default EntryDate
            // still validates.
            bool valid = true;
            if (_description == null || _description == String.Empty)
                valid = false;

            if (!valid)
                throw new ArgumentException("Fill requered field Description", "Description");
        }

        public void Initialize(DataRow dr)
        {
            BaseEntity.AssignPropertyValuesFromDR(dr, this);
        }

        /// <summary>
        /// Each getter rebuilds its dictionary on every read and keeps only the latest one in the
        /// field.
        /// </summary>
        private Dictionary<String, object> createParameters;
        public Dictionary<string, object> CreateParameters
        {
            get
            {
                // Example: a new entry at -1 yields six keys with no ID key; an entry with ID 12
                // throws here.
                if (_timeEntryID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "TimeEntryID");
                createParameters = SaveParameters(_timeEntryID);
                return createParameters;
            }
        }

        private Dictionary<String, object> updateParameters;
        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                // An entry with ID 12 yields seven keys, including TimeEntryID.
                if (_timeEntryID == -1)
                    throw new ArgumentException("Not valid value -1 for update TimeEntryID", "TimeEntryID");
                updateParameters = SaveParameters(_timeEntryID);
                return updateParameters;
            }
        }

        private Dictionary<String, object> deleteParameters;
        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                deleteParameters = new Dictionary<String, object>();
                // Delete sends only the ID key.
                deleteParameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TimeEntryID"), _timeEntryID);
                return deleteParameters;
            }
        }

        private Dictionary<String, object> getCollectionParameters;
        public Dictionary<string, object> GetCollectionParameters
        {
            get
            {
                getCollectionParameters = new Dictionary<String, object>();
                // The two date filters use GreaterOrEqual and LessOrEqual, so entries dated
                // exactly on DateFrom or DateTo are included. The period is read at the moment the
                // getter runs.
                getCollectionParameters.Add(string.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "EntryDate", "GreaterOrEqual"), _syncPeriod.DateFrom);
                getCollectionParameters.Add(string.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "EntryDate", "LessOrEqual"), _syncPeriod.DateTo);
                // The user filter is applied to EpUser.ID, not to this entry's _userID, so the
                // list holds the current EP user's entries.
                getCollectionParameters.Add(string.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "UserID", "Like"), EpUser.ID);
                return getCollectionParameters;
            }
        }
        #endregion

        private Dictionary<String, object> SaveParameters(int id)
        {
            Dictionary<String, object> parameters = new Dictionary<String, object>();
            // The ID key is added only when the entry already has a remote ID.
            if (id != -1)
            {
                parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TimeEntryID"), _timeEntryID);
            }

            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "EntryDate"), _entryDate);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Description"), _description);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Billable"), _billable);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Duration"), _duration);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskID"), _taskID);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "UserID"), _userID);
            return parameters;
        }

        #region IETTEntity members

        public ISynchronize CreateInsertSynchObj()
        {
            // Wraps this remote entry in an object that inserts it into local ALBEZO time logs.
            return new EPTimeLogLocalInsert(this);
        }
        public ISynchronize CreateUpdateSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            // The update and delete factories cast the local entity to ALBEZO TimeEntry, so any
            // other SynchronizableEntity throws InvalidCastException.
            return new EPTimeLogLocalUpdate(this, (ALBEZO.BusinessLogic.Entities.TimeEntry)albezoExistingObj);
        }
        public ISynchronize CreateDeleteSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            return new EPTimeLogLocalDelete(this, (ALBEZO.BusinessLogic.Entities.TimeEntry)albezoExistingObj);
        }
        #endregion
    }
}
