/*
 * Represents a project of the remote service with its dates, estimates, billing data, status,
 * priority, customer and creator. Rows fill the attributed properties through BaseEntity, keys and
 * columns follow the "Project_<field>" pattern, and an ID of -1 marks a project not yet stored.
 * Its collection query is filtered to projects where the current BaseEntity.EpUser is a member, so
 * EpUser must be set before any project list is fetched. It builds insert, update and delete
 * synchronization objects for the local side.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    class Project : BaseEntity, IEPEntity, IRemoteSynchronizableEntity
    {
        #region Attributes

        static readonly string STR_ENTITY = "Project";

        int _projectID = -1;
        string _name = string.Empty;
        string _description = string.Empty;
        /// <summary>
        /// Not validated; 0 is sent when unset.
        /// </summary>
        int _progress;
        /// <summary>
        /// Nullable dates and amounts go into the parameter dictionaries as null when unset.
        /// </summary>
        DateTime? _creationDate;
        DateTime? _startDate;
        DateTime? _endDate;
        DateTime? _actCompletionDate;
        decimal? _estimatedHours;
        /// <summary>
        /// Members and Managers are filled from rows, but SaveParameters never sends them.
        /// </summary>
        string _members = string.Empty;
        string _managers = string.Empty;
        ProjectBillingType _billingType;
        decimal? _billingAmount;
        /// <summary>
        /// Status, priority and creator IDs start at 0, which Validate rejects, so all three must
        /// be set before any write.
        /// </summary>
        int _projectStatusID;
        int _priorityID;
        int? _customerID;
        int _creatorID;


        private Dictionary<string, object> getCollectionParameters;

        private Dictionary<string, object> deleteParameters;
        private Dictionary<string, object> updateParameters;
        private Dictionary<string, object> createParameters;
        #endregion

        #region Properies


        [EasyProjectsFieldName("ProjectID")]
        public int ID
        {
            get { return _projectID; }
            set { _projectID = value; }
        }

        [EasyProjectsFieldName("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Has no EasyProjectsFieldName, so row mapping skips it; it only derives plain text from
        /// HtmlDescription, e.g. "&lt;p&gt;Hi &lt;b&gt;all&lt;/b&gt;&lt;/p&gt;" becomes "Hi all".
        /// </summary>
        public string Description
        {
            get { return BaseEntity.StripTags(HtmlDescription); }
        }

        /// <summary>
        /// Holds the raw description read from "Project_Description"; null reads back as empty.
        /// </summary>
        [EasyProjectsFieldName("Description")]
        public string HtmlDescription {
            get
            {
                if (_description == null)
                    return string.Empty;
                else
                    return _description;
            }
            set { _description = value; }
        }
        [EasyProjectsFieldName("Progress")]
        public int Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
        [EasyProjectsFieldName("CreationDate")]
        public DateTime? CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }
        [EasyProjectsFieldName("StartDate")]
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        [EasyProjectsFieldName("EndDate")]
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        [EasyProjectsFieldName("ActCompletionDate")]
        public DateTime? ActCompletionDate
        {
            get { return _actCompletionDate; }
            set { _actCompletionDate = value; }
        }
        [EasyProjectsFieldName("EstimatedHours")]
        public decimal? EstimatedHours
        {
            get { return _estimatedHours; }
            set { _estimatedHours = value; }
        }
        [EasyProjectsFieldName("Members")]
        public string Members
        {
            get { return _members; }
            set { _members = value; }
        }
        [EasyProjectsFieldName("Managers")]
        public string Managers
        {
            get { return _managers; }
            set { _managers = value; }
        }
        [EasyProjectsFieldName("BillingType")]
        public ProjectBillingType BillingType
        {
            get { return _billingType; }
            set { _billingType = value; }
        }
        [EasyProjectsFieldName("BillingAmount")]
        public decimal? BillingAmount
        {
            get { return _billingAmount; }
            set { _billingAmount = value; }
        }
        [EasyProjectsFieldName("ProjectStatusID")]
        public int ProjectStatusID
        {
            get { return _projectStatusID; }
            set { _projectStatusID = value; }
        }
        [EasyProjectsFieldName("PriorityID")]
        public int PriorityID
        {
            get { return _priorityID; }
            set { _priorityID = value; }
        }
        /// <summary>
        /// Nullable, so a project without a customer holds null after DBNull is mapped.
        /// </summary>
        [EasyProjectsFieldName("CustomerID")]
        public int? CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }
        [EasyProjectsFieldName("CreatorID")]
        public int CreatorID
        {
            get { return _creatorID; }
            set { _creatorID = value; }
        }
        #endregion

        #region IEntity Members

        public string Entrity
        {
            get { return STR_ENTITY; }
        }

        public Dictionary<string, object> CreateParameters
        {
            get
            {
                // Only a project still at -1 may be inserted.
                if (_projectID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "ProjectID");

                // Gives 14 keys, Project_Name through Project_CreatorID, without
                // Project_ProjectID.
                createParameters = SaveParameters(_projectID);
                return createParameters;
            }
        }

        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                if (_projectID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "ProjectID");

                // Adds Project_ProjectID, 15 keys in all.
                updateParameters = SaveParameters(_projectID);

                return updateParameters;
            }
        }

        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                // Delete sends only the ID.
                deleteParameters = new Dictionary<string, object>();
                deleteParameters.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "ProjectID"), _projectID);

                return deleteParameters;
            }
        }

        public Dictionary<string, object> GetCollectionParameters
        {
            get 
            {
                getCollectionParameters = new Dictionary<string, object>();
                // The key becomes "b_ProjectMember_UserID_Equal" from STR_FILTER_TEMPLATE, valued
                // with the current user's ID; a null EpUser throws NullReferenceException here.
                getCollectionParameters.Add(string.Format(BaseEntity.STR_FILTER_TEMPLATE, "ProjectMember", "UserID", "Equal"), BaseEntity.EpUser.ID);

                return getCollectionParameters; 
            }
        }

        public void Validate()
        {
            if (_name == null || _name == string.Empty)
                throw new ArgumentException("Fill requered field Name", "Name");

            // Zero means never set, since these ints start at 0; any of the three left at 0 stops
            // the write.
            if (_projectStatusID == 0)
                throw new ArgumentException("Fill requered field ProjectStatusID", "ProjectStatusID");

            if (_priorityID == 0)
                throw new ArgumentException("Fill requered field PriorityID", "PriorityID");

            if (_creatorID == 0)
                throw new ArgumentException("Fill requered field CreatorID", "CreatorID"); 
        }

        public void Initialize(DataRow dr)
        {
                // Description is skipped here; HtmlDescription receives the column
                // "Project_Description".
                BaseEntity.AssignPropertyValuesFromDR(dr, this);  
        }


        #endregion

        private Dictionary<string, object> SaveParameters(int id)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            if (id != -1)
            {
                result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "ProjectID"), _projectID);
            }

            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Name"), _name);
            // Sends the HTML field, not the stripped Description, so markup goes back unchanged.
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Description"), _description);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Progress"), _progress);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "CreationDate"), _creationDate);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "StartDate"), _startDate);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "EndDate"), _endDate);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "ActCompletionDate"), _actCompletionDate);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "EstimatedHours"), _estimatedHours);
            // The enum goes in boxed as its enum type.
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "BillingType"), _billingType);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "BillingAmount"), _billingAmount);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "ProjectStatusID"), _projectStatusID);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "PriorityID"), _priorityID);
            // A project without a customer sends null, not 0.
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "CustomerID"), _customerID);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "CreatorID"), _creatorID);

            return result;
        }

        #region IETTEntity members

        public ISynchronize CreateInsertSynchObj()
        {
            return new EPProjectLocalInsert(this);
        }
        public ISynchronize CreateUpdateSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            // Casts to the business Project; other types throw InvalidCastException. The delete
            // object below uses the same cast.
            return new EPProjectLocalUpdate(this, (ALBEZO.BusinessLogic.Entities.Project)albezoExistingObj);
        }
        public ISynchronize CreateDeleteSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            return new EPProjectLocalDelete(this, (ALBEZO.BusinessLogic.Entities.Project)albezoExistingObj);
        }
        #endregion
    }
}
