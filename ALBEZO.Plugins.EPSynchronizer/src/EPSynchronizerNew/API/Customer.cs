/*
 * Represents a customer record of the remote service: name, enabled flag, description, address,
 * phones, fax and hourly rate. Properties marked with EasyProjectsFieldName are filled from a row
 * whose columns are named "Customer_<field>". SaveParameters writes the same names back as
 * dictionary keys, so reads and writes share one naming scheme. The ID -1 marks a customer not yet
 * stored and decides whether insert or update parameters may be built. Only Name is required by
 * Validate; every other field is sent as it stands, empty strings and zero included.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    class Customer : BaseEntity, IEPEntity, IRemoteSynchronizableEntity
    {
        #region Attributes
        static readonly string STR_ENTITY = "Customer";

        /// <summary>
        /// -1 sentinel for a customer not yet stored; checked by CreateParameters and
        /// UpdateParameters.
        /// </summary>
        int _customerID = -1;
        string _name = string.Empty;
        /// <summary>
        /// New customers start enabled unless the caller changes it.
        /// </summary>
        bool _enabled = true;
        string _description = string.Empty;
        string _address1 = string.Empty;
        string _address2 = string.Empty;
        string _city = string.Empty;
        string _state = string.Empty;
        string _country = string.Empty;
        string _postalCode = string.Empty;
        string _phone1 = string.Empty;
        string _phone2 = string.Empty;
        string _fax = string.Empty;
        /// <summary>
        /// Sent as 0 when never set.
        /// </summary>
        decimal _hourlyRate = 0;

        /// <summary>
        /// Rebuilt by each getter; holds only the most recent dictionary.
        /// </summary>
        private Dictionary<string, object> getCollectionParameters;

        private Dictionary<string, object> deleteParameters;
        private Dictionary<string, object> updateParameters;
        private Dictionary<string, object> createParameters;
        #endregion

        #region Properies

        [EasyProjectsFieldName("CustomerID")]
        public int ID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }
        [EasyProjectsFieldName("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [EasyProjectsFieldName("Enabled")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        [EasyProjectsFieldName("Description")]
        public string Description
        {
            // Null, as set from a DBNull column, reads back as empty here, but the field keeps the
            // null and SaveParameters sends the field, not this property.
            get { 
                if (_description == null)
                    return string.Empty;
                else
                    return _description; }
            set { _description = value; }
        }
        [EasyProjectsFieldName("Address1")]
        public string Address1
        {
            get { return _address1; }
            set { _address1 = value; }
        }
        [EasyProjectsFieldName("Address2")]
        public string Address2
        {
            get { return _address2; }
            set { _address2 = value; }
        }
        [EasyProjectsFieldName("City")]
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        [EasyProjectsFieldName("State")]
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
        [EasyProjectsFieldName("Country")]
        public string Country
        {

            get { return _country; }
            set { _country = value; }
        }
        [EasyProjectsFieldName("PostalCode")]
        public string PostalCode
        {
            get { return _postalCode; }
            set { _postalCode = value; }
        }
        [EasyProjectsFieldName("Phone1")]
        public string Phone1
        {
            get { return _phone1; }
            set { _phone1 = value; }
        }
        [EasyProjectsFieldName("Phone2")]
        public string Phone2
        {
            get { return _phone2; }
            set { _phone2 = value; }
        }
        [EasyProjectsFieldName("Fax")]
        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }
        [EasyProjectsFieldName("HourlyRate")]
        public decimal HourlyRate
        {
            get { return _hourlyRate; }
            set { _hourlyRate = value; }
        }
        #endregion

        #region IEntity methods
        public void Validate()
        {
            // Null or empty Name fails; whitespace-only passes.
            if (_name == null || _name == string.Empty)
                throw new ArgumentException("Fill requered field Name", "Name");
        }

        public Dictionary<string, object> CreateParameters
        {
            get
            {
                // Insert needs the -1 sentinel; any other ID throws before anything is built.
                if (_customerID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "CustomerID");

                // With ID -1 the dictionary holds 13 keys, Customer_Name through
                // Customer_HourlyRate, and no ID.
                createParameters = SaveParameters(_customerID);
                return createParameters;
            }
        }

        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                if (_customerID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "CustomerID");

                // The same 13 keys plus Customer_CustomerID, 14 in all.
                updateParameters = SaveParameters(_customerID);

                return updateParameters;
            }
        }

        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                // Only the ID key; its value is not checked here.
                deleteParameters = new Dictionary<string, object>();
                deleteParameters.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "CustomerID"), _customerID);

                return deleteParameters;
            }
        }
        public Dictionary<string, object> GetCollectionParameters
        {
            get 
            {
                // Empty dictionary: no filter for customers.
                getCollectionParameters = new Dictionary<string, object>();
               return getCollectionParameters;
            }
        }

        public string Entrity
        {
            get { return STR_ENTITY; }
        }

        public void Initialize(DataRow dr)
        {
          
                // Every attributed property needs a "Customer_<field>" column in the row, or the
                // lookup throws.
                BaseEntity.AssignPropertyValuesFromDR(dr, this);
          
        }
        #endregion

        private Dictionary<string, object> SaveParameters(int id)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            // Written only for an existing customer, so inserts carry no ID key.
            if (id != -1)
            {
                result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "CustomerID"), _customerID);
            }

            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Name"), _name);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Enabled"), _enabled);
            // The raw field is sent, so a null description stays null here even though the
            // Description getter returns an empty string.
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Description"), _description);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Address1"), _address1);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Address2"), _address2);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "City"), _city);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "State"), _state);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Country"), _country);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "PostalCode"), _postalCode);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Phone1"), _phone1);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Phone2"), _phone2);
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Fax"), _fax);
            // The decimal goes in boxed as it is; no rounding or formatting is applied.
            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "HourlyRate"), _hourlyRate);

            return result;
        }

        #region IETTEntity members

        public ISynchronize CreateInsertSynchObj()
        {
            return new EPCustomerLocalInsert(this);
        }
        public ISynchronize CreateUpdateSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            // Casts to the business Customer type; any other type throws InvalidCastException.
            return new EPCustomerLocalUpdate(this, (ALBEZO.BusinessLogic.Entities.Customer)albezoExistingObj);
        }
        public ISynchronize CreateDeleteSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
