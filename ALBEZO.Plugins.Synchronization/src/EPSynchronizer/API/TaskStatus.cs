/*
 * Holds one remote EP task status record and turns it into the key/value parameter sets that
 * insert, update, delete and list calls send. Initialize fills the properties from a DataRow
 * through BaseEntity.AssignPropertyValuesFromDR. Every key is built with BaseEntity.STR_TEMPLATE
 * from the entity name and a field name. An ID of -1 means the status has not been stored remotely
 * yet: create parameters require it and leave the ID out, while update parameters reject it and
 * include the ID. The factory methods wrap the record in local insert or update objects that copy
 * it into ALBEZO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.TALDANEX;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    internal class TaskStatus : BaseEntity, IEPEntity, IRemoteSynchronizableEntity
    {
        #region Fields
        /// <summary>
        /// Entity name used as the first argument of every parameter key and returned by Entrity.
        /// </summary>
        private static readonly String STR_ENTITY = "TaskStatus";
        /// <summary>
        /// -1 is the "not created remotely" marker that CreateParameters and UpdateParameters
        /// check, so a freshly constructed status is only valid for insert.
        /// </summary>
        private int _taskStatusID = -1;
        private String _name = String.Empty;
        private TaskStatusInternalID _internalTaskStatusID;
        private bool _treatAsCompleted = false;
        private int _taskTypeID;
        #endregion

        [EasyProjectsFieldName("TaskStatusID")]
        public int ID
        {
            get { return this._taskStatusID; }
            set { this._taskStatusID = value; }
        }

        [EasyProjectsFieldName("Name")]
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [EasyProjectsFieldName("InternalTaskStatusID")]
        public TaskStatusInternalID IternalTaskStatusID
        {
            get { return this._internalTaskStatusID; }
            set { this._internalTaskStatusID = value; }
        }

        [EasyProjectsFieldName("TreatAsCompleted")]
        public bool TreatAsCompleted
        {
            get { return this._treatAsCompleted; }
            set { this._treatAsCompleted = value; }
        }

        [EasyProjectsFieldName("TaskTypeID")]
        public int TaskTypeID
        {
            get { return this._taskTypeID; }
            set { this._taskTypeID = value; }
        }

        #region IEPEntity members
        public string Entrity
        {
            get { return STR_ENTITY; }
        }

        public void Validate()
        {
            // Only null or empty names are rejected; a name of spaces passes.
            if (_name == null || _name == String.Empty)
                throw new ArgumentException("Fill requered field Name", "Name");
        }

        public void Initialize(DataRow dr)
        {
            BaseEntity.AssignPropertyValuesFromDR(dr, this);
        }

        /// <summary>
        /// Each parameter getter builds a new dictionary on every read and keeps it in its backing
        /// field, which only holds the most recent result.
        /// </summary>
        private Dictionary<String, object> createParameters;
        public Dictionary<string, object> CreateParameters
        {
            get
            {
                // A status with ID 7 fails here, while one still at -1 passes and gets four keys
                // with no ID key.
                if (_taskStatusID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "TaskStatusID");
                createParameters = SaveParameters(_taskStatusID);
                return createParameters;
            }
        }

        private Dictionary<String, object> updateParameters;
        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                // The reverse of the insert check: a status with ID 7 passes and gets five keys,
                // including the ID.
                if (_taskStatusID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "TaskStatusID");
                updateParameters = SaveParameters(_taskStatusID);
                return updateParameters;
            }
        }

        private Dictionary<String, object> deleteParameters;
        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                // The only key sent is the ID; the other fields are not part of a delete.
                deleteParameters = new Dictionary<String, object>();
                deleteParameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskStatusID"), _taskStatusID);
                return deleteParameters;
            }
        }

        private Dictionary<String, object> getCollectionParameters;
        public Dictionary<string, object> GetCollectionParameters
        {
            get
            {
                // No filters are added, so the list call gets an empty parameter set.
                getCollectionParameters = new Dictionary<String, object>();
                return getCollectionParameters;
            }
        }
        #endregion

        /// <summary>
        /// The ID key is added only when id is not -1. The same field set is used by both insert
        /// and update, so the two differ only by that key.
        /// </summary>
        private Dictionary<String, object> SaveParameters(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            if (id != -1)
            {
                parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskStatusID"), _taskStatusID);
            }

            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Name"), _name);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "InternalTaskStatusID"), _internalTaskStatusID);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TreatAsCompleted"), _treatAsCompleted);
            parameters.Add(String.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "TaskTypeID"), _taskTypeID);

            return parameters;
        }

        #region IETTEntity members

        public ISynchronize CreateInsertSynchObj()
        {
            // Wraps this remote status in an object that inserts it locally.
            return new EPNewTaskStatusLocalInsert(this);
        }
        public ISynchronize CreateUpdateSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            // The local entity is cast to NewTaskStatus, so passing any other SynchronizableEntity
            // throws InvalidCastException here.
            return new EPNewTaskStatusLocalUpdate(this, (ALBEZO.BusinessLogic.Entities.NewTaskStatus)albezoExistingObj);
        }
        public ISynchronize CreateDeleteSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
