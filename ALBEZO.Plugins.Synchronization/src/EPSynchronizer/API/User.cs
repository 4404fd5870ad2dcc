/*
 * Holds the remote EP user record, which carries an ID and a nullable hourly rate filled from a
 * DataRow by Initialize. GetCollectionParameters is the way the record is fetched. It filters
 * users by a Login "Like" match against LogingUserName, which is not declared here. Validate has
 * no checks, so every record passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.TALDANEX;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    internal class User : BaseEntity, IEPEntity
    {
        #region Fields
        private static readonly String STR_ENTITY = "User";

        /// <summary>
        /// No -1 marker is used here; the ID stays 0 until Initialize fills it.
        /// </summary>
        private int _userID;
        /// <summary>
        /// Starts at 0 rather than null, so a record that was never initialized reports a rate of
        /// 0.
        /// </summary>
        private Decimal? _hourlyRate = 0;
        #endregion

        [EasyProjectsFieldName("UserID")]
        public int ID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [EasyProjectsFieldName("HourlyRate")]
        public Decimal? HourlyRate
        {
            get { return _hourlyRate; }
            set { _hourlyRate = value; }
        }

        #region IEPEntity members
        public string Entrity
        {
            get { return STR_ENTITY; }
        }

        public void Validate()
        {
        }

        public void Initialize(DataRow dr)
        {
            BaseEntity.AssignPropertyValuesFromDR(dr, this);
        }

        public Dictionary<string, object> CreateParameters
        {
            get { throw new NotImplementedException(); }
        }

        public Dictionary<string, object> UpdateParameters
        {
            get { throw new NotImplementedException(); }
        }

        public Dictionary<string, object> DeleteParameters
        {
            get { throw new NotImplementedException(); }
        }

        private Dictionary<String, object> getCollectionParameters;
        public Dictionary<string, object> GetCollectionParameters
        {
            get
            {
                // A new dictionary is built on each read, so it reflects LogingUserName at the
                // time of the call.
                getCollectionParameters = new Dictionary<String, object>();
                getCollectionParameters.Add(String.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "Login", "Like"), LogingUserName);
                return getCollectionParameters;
            }
        }
        #endregion
    }
}
