/*
 * Holds one task record for a remote project service and turns it into the parameter sets for
 * create, update, delete and listing. Its properties carry EasyProjectsFieldName tags naming
 * service fields, and Initialize fills them from a DataRow through a base-class helper. Validate
 * checks required fields, but neither parameter getter calls it, so callers must run it first.
 * CreateParameters and UpdateParameters gate on the -1 ID marker and then share SaveParameters,
 * which keys each field by formatting STR_TEMPLATE with "Task" and the field name. The
 * Create...SynchObj methods hand this instance to insert and update objects; the update one is
 * paired with an existing business-logic Task.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    internal class Task : BaseEntity, IEPEntity, IRemoteSynchronizableEntity
    {
        #region Private Members

        /// <summary>
        /// STR_ENTITY is both the Entrity value and the first argument of every key format, so
        /// changing it renames every parameter key at once.
        /// </summary>
        private static readonly string STR_ENTITY = "Task";

        /// <summary>
        /// -1 marks a task the service has not stored yet. Create requires it and update rejects
        /// it.
        /// </summary>
        private Int32 _taskID = -1;
        /// <summary>
        /// Name starts empty rather than null, so a freshly built task fails Validate until Name is
        /// set.
        /// </summary>
        private String _name = String.Empty;
        /// <summary>
        /// The field starts empty, but the setter stores null as given.
        /// </summary>
        private String _description = String.Empty;
        private Int32? _parentID;

        private Int32 _progress;
        private DateTime? _actualCompletionDate;
        private DateTime? _creationDate;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private Int32? _duration;
        private Decimal? _estimatedHours;
        private Decimal? _baseEstimatedHours;
        private DateTime? _fixedDate;
        /// <summary>
        /// An unset billing type holds the enum's value 0.
        /// </summary>
        private TaskBillingType _billingType;
        private Decimal? _billingAmount;

        /// <summary>
        /// Cost and HasChild can be filled but are never added by SaveParameters, so they are not
        /// sent.
        /// </summary>
        private Decimal _cost;
        private Boolean _isMilestone;
        private Int32 _hasChild;

        /// <summary>
        /// These non-nullable IDs start at 0, the value Validate treats as unset.
        /// </summary>
        private Int32 _projectID;
        private Int32? _categoryID;
        private Int32 _taskTypeID;
        private Int32 _taskStatusID;
        private Int32 _priorityID;
        private Int32 _creatorID;
        /// <summary>
        /// Although nullable, IssueTypeID is required by Validate, unlike ParentID and CategoryID.
        /// </summary>
        private Int32? _issueTypeID;

        /// <summary>
        /// Each of these only keeps the last dictionary its getter built; nothing else in the class
        /// reads them.
        /// </summary>
        private Dictionary<String, Object> getCollectionParameters;
        private Dictionary<String, Object> deleteParameters;
        private Dictionary<String, Object> updateParameters;
        private Dictionary<String, Object> createParameters;

        #endregion

        #region Public Properties

        #region EasyProjects properties

        /// <summary>
        /// Setting ID to anything but -1 moves the object from the create path to the update path,
        /// because both getters test only this value.
        /// </summary>
        [EasyProjectsFieldName("TaskID")]
        public Int32 ID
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

        /// <summary>
        /// Plain-text view of HmtlDescription with the tags stripped. It has no setter.
        /// </summary>
        public String Description
        {
            get
            {
                // Recomputed from HmtlDescription on every read, so it always reflects the latest
                // HTML text.
                return StripTags(HmtlDescription);
            }
        }

        /// <summary>
        /// Only this HTML property carries the "Description" tag; the plain-text Description has
        /// neither tag nor setter.
        /// </summary>
        [EasyProjectsFieldName("Description")]
        public String HmtlDescription
        {
            // Never returns null, so StripTags always receives a string.
            get
            {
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

        [EasyProjectsFieldName("ParentID")]
        public Int32? ParentID
        {
            get
            {
                return _parentID;
            }
            set
            {
                _parentID = value;
            }
        }

        [EasyProjectsFieldName("Progress")]
        public Int32 Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
            }
        }

        [EasyProjectsFieldName("ActualCompletionDate")]
        public DateTime? ActualCompletionDate
        {
            get
            {
                return _actualCompletionDate;
            }
            set
            {
                _actualCompletionDate = value;
            }
        }

        [EasyProjectsFieldName("CreationDate")]
        public DateTime? CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                _creationDate = value;
            }
        }

        [EasyProjectsFieldName("StartDate")]
        public DateTime? StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }

        [EasyProjectsFieldName("EndDate")]
        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                _endDate = value;
            }
        }

        [EasyProjectsFieldName("Duration")]
        public Int32? Duration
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

        [EasyProjectsFieldName("EstimatedHours")]
        public Decimal? EstimatedHours
        {
            get
            {
                return _estimatedHours;
            }
            set
            {
                _estimatedHours = value;
            }
        }

        /// <summary>
        /// The lower-case property name is paired with the "BaseEstimatedHours" tag and the same
        /// key in SaveParameters.
        /// </summary>
        [EasyProjectsFieldName("BaseEstimatedHours")]
        public Decimal? baseEstimatedHours
        {
            get
            {
                return _baseEstimatedHours;
            }
            set
            {
                _baseEstimatedHours = value;
            }
        }

        [EasyProjectsFieldName("FixedDate")]
        public DateTime? FixedDate
        {
            get
            {
                return _fixedDate;
            }
            set
            {
                _fixedDate = value;
            }
        }

        [EasyProjectsFieldName("BillingType")]
        public TaskBillingType BillingType
        {
            get
            {
                return _billingType;
            }
            set
            {
                _billingType = value;
            }
        }

        [EasyProjectsFieldName("BillingAmount")]
        public Decimal? BillingAmount
        {
            get
            {
                return _billingAmount;
            }
            set
            {
                _billingAmount = value;
            }
        }

        [EasyProjectsFieldName("Cost")]
        public Decimal Cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        [EasyProjectsFieldName("IsMilestone")]
        public Boolean IsMilestone
        {
            get
            {
                return _isMilestone;
            }
            set
            {
                _isMilestone = value;
            }
        }

        [EasyProjectsFieldName("HasChild")]
        public Int32 HasChild
        {
            get
            {
                return _hasChild;
            }
            set
            {
                _hasChild = value;
            }
        }

        [EasyProjectsFieldName("ProjectID")]
        public Int32 ProjectID
        {
            get
            {
                return _projectID;
            }
            set
            {
                _projectID = value;
            }
        }

        [EasyProjectsFieldName("CategoryID")]
        public Int32? CategoryID
        {
            get
            {
                return _categoryID;
            }
            set
            {
                _categoryID = value;
            }
        }

        [EasyProjectsFieldName("TaskTypeID")]
        public Int32 TaskTypeID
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

        [EasyProjectsFieldName("TaskStatusID")]
        public Int32 TaskStatusID
        {
            get
            {
                return _taskStatusID;
            }
            set
            {
                _taskStatusID = value;
            }
        }

        [EasyProjectsFieldName("PriorityID")]
        public Int32 PriorityID
        {
            get
            {
                return _priorityID;
            }
            set
            {
                _priorityID = value;
            }
        }

        [EasyProjectsFieldName("CreatorID")]
        public Int32 CreatorID
        {
            get
            {
                return _creatorID;
            }
            set
            {
                _creatorID = value;
            }
        }

        [EasyProjectsFieldName("IssueTypeID")]
        public Int32? IssueTypeID
        {
            get
            {
                return _issueTypeID;
            }
            set
            {
                _issueTypeID = value;
            }
        }

        #endregion EasyProjects properties


        #region IEntity properties

        /// <summary>
        /// Always returns the constant "Task", the same text used to build every parameter key.
        /// </summary>
        public String Entrity
        {
            get
            {
                return STR_ENTITY;
            }
        }

        /// <summary>
        /// Checks run in order and the first one that fails throws. Zero counts as unset for the
        /// required IDs. ParentID and CategoryID may stay null.
        /// </summary>
        public void Validate()
        {
            // Only null and "" fail here; a name of " " passes.
            if (null == _name || _name == String.Empty)
                throw new ArgumentException("Fill requered field Name", "Name");
            // BillingAmount is nullable, yet null is rejected here for every billing type,
            // fixed-cost included.
            if (null == _billingAmount)
                throw new ArgumentException("Fill requered field BillingAmount", "BillingAmount");
            // For example, a new task with only Name and BillingAmount set passes the first two
            // checks and throws here with parameter name "ProjectID".
            if (_projectID == 0)
                throw new ArgumentException("Fill requered field ProjectID", "ProjectID");
            if (_taskTypeID == 0)
                throw new ArgumentException("Fill requered field TaskTypeID", "TaskTypeID");
            if (_taskStatusID == 0)
                throw new ArgumentException("Fill requered field TaskStatusID", "TaskStatusID");
            if (_priorityID == 0)
                throw new ArgumentException("Fill requered field PriorityID", "PriorityID");
            if (_creatorID == 0)
                throw new ArgumentException("Fill requered field CreatorID", "CreatorID");
            // IssueTypeID must be present and also non-zero.
            if (null == _issueTypeID || _issueTypeID == 0)
                throw new ArgumentException("Fill requered field IssueTypeID", "IssueTypeID");
        }

        /// <summary>
        /// Nothing here runs Validate, so values filled from the row are unchecked until Validate
        /// is called.
        /// </summary>
        public void Initialize(System.Data.DataRow dr)
        {
            //set all proper entity fields where dataReaded column name equals to AASProperty name
            AssignPropertyValuesFromDR(dr, this);
        }

        /// <summary>
        /// For ID -1, SaveParameters skips the TaskID key, so a create set holds 22 keys where an
        /// update set holds 23.
        /// </summary>
        public Dictionary<String, Object> CreateParameters
        {
            get
            {
                // A create must not carry an ID, so any value other than -1 throws here.
                if (_taskID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "TaskID");

                // Each read builds a new dictionary and replaces the field, so changes made to an
                // earlier result are lost.
                createParameters = SaveParameters(_taskID);

                return createParameters;
            }
        }

        /// <summary>
        /// Mirror of the create check: only an ID other than -1 gets through, and that ID becomes
        /// the TaskID key.
        /// </summary>
        public Dictionary<String, Object> UpdateParameters
        {
            get
            {
                if (_taskID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "TaskID");

                // Passing the real ID makes SaveParameters add the TaskID key first.
                updateParameters = SaveParameters(_taskID);

                return updateParameters;
            }
        }

        /// <summary>
        /// Unlike update, this does not check for -1; the ID is sent as held.
        /// </summary>
        public Dictionary<String, Object> DeleteParameters
        {
            get
            {
                deleteParameters = new Dictionary<String, Object>();

                // The key is built the same way as in SaveParameters, so delete and update name
                // the ID identically.
                deleteParameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TaskID"), _taskID);

                return deleteParameters;
            }
        }

        public Dictionary<String, Object> GetCollectionParameters
        {
            get
            {
                // The set is empty, so the collection is read without filters.
                getCollectionParameters = new Dictionary<String, Object>();

                return getCollectionParameters;
            }
        }

        #endregion IEntity properties

        #endregion Public Properties


        #region Private Methodss

        /// <summary>
        /// The ID key is added only when id is not -1. Nullable fields are added even when null, so
        /// their keys are always present. Dictionary.Add throws on a repeated key, so every field
        /// name must be distinct.
        /// </summary>
        private Dictionary<String, Object> SaveParameters(Int32 id)
        {
            var parameters = new Dictionary<String, Object>();

            // CreateParameters has already thrown for any ID other than -1, so a create set never
            // contains TaskID.
            if (id != -1)
            {
                parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TaskID"), _taskID);
            }

            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Name"), _name);
            
            // This uses the raw field, not the HmtlDescription getter, so a null description is
            // sent as null rather than empty.
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Description"), _description);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "ParentID"), _parentID);

            // Non-nullable values such as Progress are boxed and always carry a value, 0 when
            // never set.
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Progress"), _progress);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "ActualCompletionDate"), _actualCompletionDate);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "CreationDate"), _creationDate);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "StartDate"), _startDate);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "EndDate"), _endDate);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "Duration"), _duration);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "EstimatedHours"), _estimatedHours);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "BaseEstimatedHours"), _baseEstimatedHours);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "FixedDate"), _fixedDate);
            // The enum value is added as is, FixedCost 0 or HourlyRate 1, not converted to text
            // here.
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "BillingType"), _billingType);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "BillingAmount"), _billingAmount);

            // IsMilestone is sent as a Boolean, false unless set.
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "IsMilestone"), _isMilestone);

            // ProjectID, TaskTypeID, TaskStatusID, PriorityID and CreatorID go out as 0 when
            // unset; only Validate stops that.
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "ProjectID"), _projectID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "CategoryID"), _categoryID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TaskTypeID"), _taskTypeID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "TaskStatusID"), _taskStatusID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "PriorityID"), _priorityID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "CreatorID"), _creatorID);
            parameters.Add(String.Format(STR_TEMPLATE, STR_ENTITY, "IssueTypeID"), _issueTypeID);

            return parameters;
        }

        #endregion Private Methodss

        #region IETTEntity members

        /// <summary>
        /// The insert object receives this same instance, not a copy.
        /// </summary>
        public ISynchronize CreateInsertSynchObj()
        {
            return new EPTaskLocalInsert(this);
        }
        public ISynchronize CreateUpdateSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            // The cast throws InvalidCastException when the existing object is a
            // SynchronizableEntity of another type; null passes through as null.
            return new EPTaskLocalUpdate(this, (ALBEZO.BusinessLogic.Entities.Task)albezoExistingObj);
        }
        public ISynchronize CreateDeleteSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
