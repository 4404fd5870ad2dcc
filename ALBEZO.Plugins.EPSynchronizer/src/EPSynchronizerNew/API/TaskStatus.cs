/*
 * Represents a task status of the remote service: name, internal status kind, whether it counts as
 * completed, and the task type it belongs to. Attributed properties are filled from
 * "TaskStatus_<field>" columns, and -1 marks a status not yet stored. Insert, update and delete
 * dictionaries use the same key names. Its collection query carries no filter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ALBEZO.Plugins.EPSynchronizerNew.API
{
    class TaskStatus : BaseEntity, IEntity
    {
       #region Attributes

        static readonly string STR_ENTITY = "TaskStatus";

        /// <summary>
        /// -1 marks a status not yet stored; insert requires it, update forbids it.
        /// </summary>
        private int _taskStatusID = -1;
        private string _name = string.Empty;
        private TaskStatusInternalID _internalTaskStatusID;
        /// <summary>
        /// False unless a row or the caller sets it.
        /// </summary>
        private bool _treatAsCompleted = false;
        /// <summary>
        /// Not checked by Validate; 0 is sent when unset.
        /// </summary>
        private int _taskTypeID;

        private Dictionary<string, object> getCollectionParameters;
        private Dictionary<string, object> deleteParameters;
        private Dictionary<string, object> updateParameters;
        private Dictionary<string, object> createParameters;

        #endregion

        #region Properties

        [EasyProjectsFieldName("TaskStatusID")]
        public int ID
        {
            get { return _taskStatusID; }
            set { _taskStatusID = value; }
        }


        [EasyProjectsFieldName("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        /// <summary>
        /// The column name comes from the attribute, "TaskStatus_InternalTaskStatusID", not from
        /// the property's own name.
        /// </summary>
        [EasyProjectsFieldName("InternalTaskStatusID")]
        public TaskStatusInternalID IternalTaskStatusID
        {
            get { return _internalTaskStatusID; }
            set { _internalTaskStatusID = value; }
        }
        [EasyProjectsFieldName("TreatAsCompleted")]
        public bool TreatAsCompleted
        {
            get { return _treatAsCompleted; }
            set { _treatAsCompleted = value; }
        }
        [EasyProjectsFieldName("TaskTypeID")]
        public int TaskTypeID
        {
            get { return _taskTypeID; }
            set { _taskTypeID = value; }
        }
        #endregion

        #region IEntity Members

        public string Entrity
        {
            get { return STR_ENTITY; }
        }


        public void Validate()
        {
            // Only Name is required; null or empty fails.
            if (_name == null || _name == string.Empty)
                throw new ArgumentException("Fill requered field Name", "Name");
        }

        public void Initialize(DataRow dr)
        {
            BaseEntity.AssignPropertyValuesFromDR(dr, this);
        }

        public Dictionary<string, object> CreateParameters
        {
            get
            {
                if (_taskStatusID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "TaskStatusID");

                // Gives 4 keys, Name, InternalTaskStatusID, TreatAsCompleted and TaskTypeID, each
                // prefixed "TaskStatus_".
                createParameters = SaveParameters(_taskStatusID);
                return createParameters;
            }
        }

        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                if (_taskStatusID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "TaskStatusID");

                // Adds TaskStatus_TaskStatusID, 5 keys in all.
                updateParameters = SaveParameters(_taskStatusID);

                return updateParameters;
            }
        }

        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                // Only the ID; not checked against -1.
                deleteParameters = new Dictionary<string, object>();
                deleteParameters.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskStatusID"), _taskStatusID);

                return deleteParameters;
            }
        }

        public Dictionary<string, object> GetCollectionParameters
        {
            get
            {
                // Empty dictionary: no filter.
                getCollectionParameters = new Dictionary<string, object>();
                return getCollectionParameters;
            }
        }
        #endregion

        private Dictionary<string, object> SaveParameters(int id)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            if (id != -1)
            {
                result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskStatusID"), _taskStatusID);
            }

            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Name"), _name); ;
            // The enum value goes in boxed as its enum type.
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "InternalTaskStatusID"), _internalTaskStatusID);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TreatAsCompleted"), _treatAsCompleted);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskTypeID"), _taskTypeID);

            return result;
        }

    }
}
