/*
 * Holds one remote EP task type, which has only an ID and a name. Initialize fills the record from
 * a DataRow through BaseEntity. The parameter getters build dictionaries keyed by
 * BaseEntity.STR_TEMPLATE with the entity name and field name. As with the other EP entities, an
 * ID of -1 means the type is not stored remotely yet: insert requires -1 and update forbids it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.TALDANEX;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    internal class TaskType : BaseEntity, IEPEntity
    {
        #region Fields
        private static readonly string STR_ENTITY = "TaskType";

        /// <summary>
        /// Starts at -1 so a new instance qualifies for CreateParameters and not for
        /// UpdateParameters.
        /// </summary>
        private int _taskTypeID = -1;
        private String _name = string.Empty;
        #endregion

        [EasyProjectsFieldName("TaskTypeID")]
        public int ID
        {
            get { return this._taskTypeID; }
            set { this._taskTypeID = value; }
        }

        [EasyProjectsFieldName("Name")]
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        #region IEPEntity members
        public String Entrity
        {
            get { return STR_ENTITY; }
        }
        public void Validate()
        {
            // Only 0 is rejected. The default of -1 passes, so an unsaved type still validates
            // when its name is set.
            if (_taskTypeID == 0)
                throw new ArgumentException("Fill requered field TaskTypeID", "TaskTypeID");
            if (_name == null || _name == String.Empty)
                throw new ArgumentException("Fill requered field Name", "Name");
        }
        public void Initialize(DataRow dr)
        {
            BaseEntity.AssignPropertyValuesFromDR(dr, this);
        }

        /// <summary>
        /// Each getter replaces its backing field with a freshly built dictionary on every read.
        /// </summary>
        private Dictionary<String, object> createParameters;
        public Dictionary<string, object> CreateParameters
        {
            get
            {
                // Example: ID -1 gives one key (Name); ID 3 throws here.
                if (_taskTypeID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "TaskTypeID");
                createParameters = SaveParameters(_taskTypeID);
                return createParameters;
            }
        }

        private Dictionary<String, object> updateParameters;
        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                // Example: ID 3 gives two keys (TaskTypeID and Name); ID -1 throws here.
                if (_taskTypeID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "TaskTypeID");
                updateParameters = SaveParameters(_taskTypeID);
                return updateParameters;
            }
        }

        private Dictionary<String, object> deleteParameters;
        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                // Delete sends only the ID key.
                deleteParameters = new Dictionary<String, object>();
                deleteParameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskTypeID"), _taskTypeID);
                return deleteParameters;
            }
        }

        private Dictionary<String, object> getCollectionParameters;
        public Dictionary<string, object> GetCollectionParameters
        {
            get
            {
                // Listing task types sends no filters.
                getCollectionParameters = new Dictionary<String, object>();
                return getCollectionParameters;
            }
        }
        #endregion

        private Dictionary<String, object> SaveParameters(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The ID key is included only for an already stored type.
            if (id != -1)
            {
                parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskTypeID"), _taskTypeID);
            }

            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Name"), _name);
            return parameters;
        }
    }
}
