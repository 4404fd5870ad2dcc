/*
 * Holds a remote time entry (date, description, billable flag, duration, task ID and user ID) and
 * turns it into parameter dictionaries for create, update, delete and list calls. Its fields come
 * from a DataRow through the inherited AssignPropertyValuesFromDR. An ID of -1 marks an entry that
 * has not been created yet. The list query is not built from this entry's own fields: it uses the
 * inherited sync period and EpUser. Those must therefore be set before GetCollectionParameters is
 * read.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Plugins.EPSynchronizerNew.API
{
    internal class TimeEntry : BaseEntity, IEntity
    {
        #region Private Members

        private static readonly string STR_ENTITY = "TimeEntry";

        /// <summary>
        /// The value -1 means "not yet created remotely"; CreateParameters and UpdateParameters
        /// check it.
        /// </summary>
        private Int32 _timeEntryID = -1;
        /// <summary>
        /// Stays DateTime.MinValue if it is never assigned, and is sent as that value by
        /// SaveParameters.
        /// </summary>
        private DateTime _entryDate;
        private String _description = String.Empty;
        private Boolean _billable;
        private Decimal _duration;

        private Int32 _taskID;
        private Int32 _userID;

        private Dictionary<String, Object> getCollectionParameters;
        private Dictionary<String, Object> deleteParameters;
        private Dictionary<String, Object> updateParameters;
        private Dictionary<String, Object> createParameters;

        #endregion

        #region Public Properties

        #region API properties

        [EasyProjectsFieldName("TimeEntryID")]
        public Int32 ID
        {
            get
            {
                return _timeEntryID;
            }
            set
            {
                _timeEntryID = value;
            }
        }

        [EasyProjectsFieldName("EntryDate")]
        public DateTime EntryDate
        {
            get
            {
                return _entryDate;
            }
            set
            {
                _entryDate = value;
            }
        }

        [EasyProjectsFieldName("Description")]
        public String Description
        {
            get
            {
                // The getter turns null into an empty string. SaveParameters reads the field
                // directly, though, so a null field is sent as null.
                if (null == _description)
                    return String.Empty;
                else
                    return _description;
            }
            set
            {
                _description = value;
            }
        }

        [EasyProjectsFieldName("Billable")]
        public Boolean Billable
        {
            get
            {
                return _billable;
            }
            set
            {
                _billable = value;
            }
        }

        [EasyProjectsFieldName("Duration")]
        public Decimal Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                _duration = value;
            }
        }

        [EasyProjectsFieldName("TaskID")]
        public Int32 TaskID
        {
            get
            {
                return _taskID;
            }
            set
            {
                _taskID = value;
            }
        }

        [EasyProjectsFieldName("UserID")]
        public Int32 UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }

        #endregion API properties

        #region IEntity properties

        public String Entrity
        {
            get
            {
                return STR_ENTITY;
            }
        }

        public void Validate()
        {
            // Description is the only field checked; the date, duration and IDs are not validated.
            if (null == _description || _description == String.Empty)
                throw new ArgumentException("Fill requered field Description", "Description");
        }

        public void Initialize(System.Data.DataRow dr)
        {
            //set all proper entity fields where dataReaded column name equals to AASProperty name
            AssignPropertyValuesFromDR(dr, this);
        }

        public Dictionary<String, Object> CreateParameters
        {
            get
            {
                // An insert needs the -1 ID; with it, SaveParameters returns six entries and no ID
                // key.
                if (_timeEntryID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "TimeEntryID");

                createParameters = SaveParameters(_timeEntryID);

                return createParameters;
            }
        }

        public Dictionary<String, Object> UpdateParameters
        {
            get
            {
                // An update needs a real ID; with it, SaveParameters returns seven entries,
                // starting with the ID.
                if (_timeEntryID == -1)
                    throw new ArgumentException("Not valid value -1 for update TimeEntryID", "TimeEntryID");

                updateParameters = SaveParameters(_timeEntryID);

                return updateParameters;
            }
        }

        public Dictionary<String, Object> DeleteParameters
        {
            get
            {
                // The dictionary is rebuilt on each read with only the ID key; there is no -1
                // check here.
                deleteParameters = new Dictionary<String, Object>();

                deleteParameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TimeEntryID"), _timeEntryID);

                return deleteParameters;
            }
        }

        public Dictionary<String, Object> GetCollectionParameters
        {
            get
            {
                // The dictionary is rebuilt on each read. It holds three filter keys built from
                // STR_FILTER_TEMPLATE, each with a field name and an operator.
                getCollectionParameters = new Dictionary<String, Object>();

                // GreaterOrEqual and LessOrEqual make both ends of the range inclusive, so an
                // entry dated exactly DateTo is still returned.
                getCollectionParameters.Add(String.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "EntryDate", "GreaterOrEqual"), _syncPeriod.DateFrom);
                getCollectionParameters.Add(String.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "EntryDate", "LessOrEqual"), _syncPeriod.DateTo);

                // The filter takes the user from the inherited EpUser, not from this entry's
                // _userID, so it lists that user's entries.
                getCollectionParameters.Add(String.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "UserID", "Like"), EpUser.ID);

                return getCollectionParameters;
            }
        }

        #endregion IEntity properties

        #endregion Public Properties


        #region Private Methodss

        private Dictionary<String, Object> SaveParameters(Int32 id)
        {
            var parameters = new Dictionary<String, Object>();

            // The argument only decides whether the ID key is added; the stored value comes from
            // the field.
            if (id != -1)
            {
                parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TimeEntryID"), _timeEntryID);
            }

            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "EntryDate"), _entryDate);
            
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Description"), _description);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Billable"), _billable);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Duration"), _duration);

            // The task and user IDs are sent as they are; an entry that never had them assigned
            // sends 0.
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TaskID"), _taskID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "UserID"), _userID);

            return parameters;
        }

        #endregion Private Methodss
    }
}
