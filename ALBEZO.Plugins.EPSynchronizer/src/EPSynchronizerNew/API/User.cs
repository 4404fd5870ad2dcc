/*
 * Represents a remote user that is only ever looked up, never written. It carries an ID and an
 * hourly rate, filled from a DataRow through the inherited AssignPropertyValuesFromDR. Only the
 * list query is supported: it filters on Login using the inherited LogingUserName. The create,
 * update and delete parameter getters throw instead of building a dictionary.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Plugins.EPSynchronizerNew.API
{
    internal class User : BaseEntity, IEntity
    {
        #region Private Members

        private static readonly string STR_ENTITY = "User";

        private Int32 _userID;
        /// <summary>
        /// Starts at 0 rather than null, so a User whose rate is never assigned reports 0.
        /// </summary>
        private Decimal? _hourlyRate = 0;
        
        private Dictionary<String, Object> getCollectionParameters;

        #endregion

        #region Public Properties

        #region API properties

        [EasyProjectsFieldName("UserID")]
        public Int32 ID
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

        [EasyProjectsFieldName("HourlyRate")]
        public Decimal? HourlyRate
        {
            get
            {
                return _hourlyRate;
            }
            set
            {
                _hourlyRate = value;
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

        /// <summary>
        /// No checks are made here, so every User passes validation.
        /// </summary>
        public void Validate()
        {
        }

        public void Initialize(System.Data.DataRow dr)
        {
            //set all proper entity fields where dataReaded column name equals to AASProperty name
            AssignPropertyValuesFromDR(dr, this);
        }

        public Dictionary<String, Object> CreateParameters
        {
            get { throw new NotImplementedException(); }
        }

        public Dictionary<String, Object> UpdateParameters
        {
            get { throw new NotImplementedException(); }
        }

        public Dictionary<String, Object> DeleteParameters
        {
            get { throw new NotImplementedException(); }
        }

        public Dictionary<String, Object> GetCollectionParameters
        {
            get
            {
                // The dictionary is rebuilt on each read, so a change to LogingUserName takes
                // effect on the next query.
                getCollectionParameters = new Dictionary<String, Object>();

                // Uses the Like operator on Login with the inherited LogingUserName, which must be
                // set before this property is read.
                getCollectionParameters.Add(String.Format(STR_FILTER_TEMPLATE, STR_ENTITY, "Login", "Like"), LogingUserName);

                return getCollectionParameters;
            }
        }
        #endregion IEntity properties

        #endregion Public Properties
    }
}
