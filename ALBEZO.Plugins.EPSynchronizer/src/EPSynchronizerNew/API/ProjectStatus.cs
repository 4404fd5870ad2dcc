/*
 * Holds one remote project status record (ID, name, internal status and completed flag) and turns
 * it into parameter dictionaries for create, update, delete and list calls. The fields are filled
 * from a DataRow by the inherited AssignPropertyValuesFromDR. Each key is built from STR_TEMPLATE,
 * the entity name and a field name. An ID of -1 marks a record that does not exist remotely yet:
 * create calls require -1 and leave the ID out, and update calls require any other value and
 * include it. It also builds the objects that insert or update the matching local NewProjectStatus
 * entity.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    internal class ProjectStatus : BaseEntity, IEPEntity, IRemoteSynchronizableEntity
    {
        #region Private Members

        private static readonly string STR_ENTITY = "ProjectStatus";

        /// <summary>
        /// The value -1 means "not yet created remotely"; CreateParameters and UpdateParameters
        /// branch on it.
        /// </summary>
        private Int32 _projectStatusID = -1;
        private String _name = String.Empty;
        
        private ProjectStatusInternalID _internalProjectStatusID;

        private Boolean _treatAsCompleted = false;

        /// <summary>
        /// These four fields are overwritten on every read of their property, so each one only
        /// holds the last dictionary built.
        /// </summary>
        private Dictionary<String, Object> getCollectionParameters;
        private Dictionary<String, Object> deleteParameters;
        private Dictionary<String, Object> updateParameters;
        private Dictionary<String, Object> createParameters;

        #endregion

        #region Public Properties

        #region EasyPropects properties

        /// <summary>
        /// The remote field name given here matches the field name used for this value's key in
        /// SaveParameters.
        /// </summary>
        [EasyProjectsFieldName("ProjectStatusID")]
        public Int32 ID
        {
            get
            {
                return _projectStatusID;
            }
            set
            {
                _projectStatusID = value;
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

        [EasyProjectsFieldName("InternalProjectStatusID")]
        public ProjectStatusInternalID IternalProjectStatusID
        {
            get
            {
                return _internalProjectStatusID;
            }
            set
            {
                _internalProjectStatusID = value;
            }
        }

        [EasyProjectsFieldName("TreatAsCompleted")]
        public Boolean TreatAsCompleted
        {
            get
            {
                return _treatAsCompleted;
            }
            set
            {
                _treatAsCompleted = value;
            }
        }

        #endregion EasyPropects properties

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
            // Null or empty names throw, but a name made only of spaces passes.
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
                // An insert is only allowed for a record that is new; for example, an ID of 5
                // throws here.
                if (_projectStatusID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "PprojectStatusID");

                // Because the ID is -1 at this point, SaveParameters leaves out the ID key and
                // returns three entries: Name, InternalProjectStatusID and TreatAsCompleted.
                createParameters = SaveParameters(_projectStatusID);

                return createParameters;
            }
        }

        public Dictionary<String, Object> UpdateParameters
        {
            get
            {
                // An update needs a real ID; with ID 7, SaveParameters returns four entries,
                // starting with the ID.
                if (_projectStatusID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "ProjectStatusID");

                updateParameters = SaveParameters(_projectStatusID);

                return updateParameters;
            }
        }

        public Dictionary<String, Object> DeleteParameters
        {
            get
            {
                // The dictionary is rebuilt on each read and holds only the ID key. Unlike the
                // create and update paths, there is no -1 check here.
                deleteParameters = new Dictionary<String, Object>();

                deleteParameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "ProjectStatusID"), _projectStatusID);

                return deleteParameters;
            }
        }

        public Dictionary<String, Object> GetCollectionParameters
        {
            get
            {
                // The dictionary is empty, so the list request carries no filter.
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

            // The argument only decides whether the ID key is added; the value stored under that
            // key comes from the field.
            if (id != -1)
            {
                parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "ProjectStatusID"), _projectStatusID);
            }

            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Name"), _name);
            // The enum value is stored as it is, without being converted to a number or a string.
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "InternalProjectStatusID"), _internalProjectStatusID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TreatAsCompleted"), _treatAsCompleted);

            return parameters;
        }

        #endregion Private Methodss

        #region IETTEntity members

        public ISynchronize CreateInsertSynchObj()
        {
            // Wraps this remote record so it can be inserted locally.
            return new EPNewProjectStatusLocalInsert(this);
        }
        public ISynchronize CreateUpdateSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            // The cast throws InvalidCastException if the existing local object is not a
            // NewProjectStatus.
            return new EPNewProjectStatusLocalUpdate(this, (ALBEZO.BusinessLogic.Entities.NewProjectStatus)albezoExistingObj);
        }
        public ISynchronize CreateDeleteSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
