/*
 * Represents the read-only link between a task and a project member, as returned by the service.
 * It can be listed and filled from rows, but every write parameter throws NotSupportedException.
 * EpAdaptor's Insert, Update and Delete therefore fail on it once Validate has run.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    class TaskAssignee : BaseEntity, IEPEntity
    {
        #region Attributes

        static readonly string STR_ENTITY = "TaskAssignee";

        /// <summary>
        /// -1 until filled from a row.
        /// </summary>
        int _taskAssigneeID = -1;
        int _taskID;
        int _projectMemberID;

        /// <summary>
        /// Rebuilt on each read of GetCollectionParameters.
        /// </summary>
        private Dictionary<string, object> getCollectionParameters;

        #endregion

        #region Properties

        [EasyProjectsFieldName("TaskAssigneeID")]
        public int ID
        {
            get { return _taskAssigneeID; }
            set { _taskAssigneeID = value; }
        }


        [EasyProjectsFieldName("TaskID")]
        public int TaskID
        {
            get { return _taskID; }
            set { _taskID = value; }
        }
        [EasyProjectsFieldName("ProjectMemberID")]
        public int ProjectMemberID
        {
            get { return _projectMemberID; }
            set { _projectMemberID = value; }
        }
        #endregion

        #region IEntity Members

        public string Entrity
        {
            get { return STR_ENTITY; }
        }


        /// <summary>
        /// Nothing to check; writes are refused by the parameter properties instead.
        /// </summary>
        public void Validate()
        {
        }

        public void Initialize(DataRow dr)
        {
            BaseEntity.AssignPropertyValuesFromDR(dr, this);
        }

        public Dictionary<string, object> CreateParameters
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public Dictionary<string, object> GetCollectionParameters
        {
            get 
            {
                getCollectionParameters = new Dictionary<string, object>();
                // Same filter as Project: "b_ProjectMember_UserID_Equal" with
                // BaseEntity.EpUser.ID, so EpUser must be set first.
                getCollectionParameters.Add(string.Format(BaseEntity.STR_FILTER_TEMPLATE, "ProjectMember", "UserID", "Equal"), BaseEntity.EpUser.ID);
                return getCollectionParameters;
            }
        }

        #endregion

      }
}
