/*
 * Holds a remote task type that has only an ID and a name, and turns it into parameter
 * dictionaries for create, update, delete and list calls. Its fields come from a DataRow through
 * the inherited AssignPropertyValuesFromDR. The keys are built from STR_TEMPLATE with the entity
 * name and a field name. An ID of -1 marks a record that has not been created yet. Unlike
 * ProjectStatus, this type builds no synchronization objects.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Plugins.EPSynchronizerNew.API
{
    internal class TaskType : BaseEntity, IEntity
    {
        #region Private Members

        private static readonly string STR_ENTITY = "TaskType";

        /// <summary>
        /// The value -1 means "not yet created remotely"; CreateParameters and UpdateParameters
        /// check it.
        /// </summary>
        private Int32 _taskTypeID = -1;
        private String _name = String.Empty;

        private Dictionary<String, Object> getCollectionParameters;
        private Dictionary<String, Object> deleteParameters;
        private Dictionary<String, Object> updateParameters;
        private Dictionary<String, Object> createParameters;

        #endregion

        #region Public Properties

        #region API properties

        [EasyProjectsFieldName("TaskTypeID")]
        public Int32 ID
        {
            get
            {
                return _taskTypeID;
            }
            set
            {
                _taskTypeID = value;
            }
        }

        [EasyProjectsFieldName("Name")]
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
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
            // Only 0 is rejected, so a new record with the -1 ID still passes validation.
            if (_taskTypeID == 0)
                throw new ArgumentException("Fill requered field TaskTypeID", "TaskTypeID");
            if (null == _name || _name == String.Empty)
                throw new ArgumentException("Fill requered field Name", "Name");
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
                // An insert needs the -1 ID, so the create dictionary ends up holding only the
                // Name key.
                if (_taskTypeID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "TaskTypeID");

                createParameters = SaveParameters(_taskTypeID);

                return createParameters;
            }
        }

        public Dictionary<String, Object> UpdateParameters
        {
            get
            {
                // An update needs a real ID, and the resulting dictionary holds both the ID and
                // the Name keys.
                if (_taskTypeID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "TaskTypeID");

                updateParameters = SaveParameters(_taskTypeID);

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

                deleteParameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TaskTypeID"), _taskTypeID);

                return deleteParameters;
            }
        }

        public Dictionary<String, Object> GetCollectionParameters
        {
            get
            {
                // The dictionary is empty, so the list request asks for every task type without a
                // filter.
                getCollectionParameters = new Dictionary<String, Object>();

                return getCollectionParameters;
            }
        }

        #endregion IEntity properties

        #endregion Public Properties

        #region Private Methodss

        private Dictionary<String, Object> SaveParameters(Int32 id)
        {
            var parameters = new Dictionary<String, Object>();

            // The argument only decides whether the ID key is included; the stored value comes
            // from the field.
            if (id != -1)
            {
                parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TaskTypeID"), _taskTypeID);
            }

            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Name"), _name);

            return parameters;
        }

        #endregion Private Methodss
    }
}
