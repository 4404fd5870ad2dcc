/*
 * Represents a category record of the remote service with an ID and a Name. It maps rows to
 * properties by attribute and builds the parameter dictionaries that EpAdaptor sends, with keys
 * following BaseEntity.STR_TEMPLATE, so the name becomes "Category_Name". An ID of -1 marks a
 * category not yet stored: insert requires it, update forbids it. Local synchronization objects
 * are created from this entity.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
   class Category : BaseEntity, IEPEntity, IRemoteSynchronizableEntity
    {
        #region Attributes

        static readonly string STR_ENTITY = "Category";

        /// <summary>
        /// -1 until set from a row or by the caller; this value decides whether CreateParameters or
        /// UpdateParameters may be read.
        /// </summary>
        private int _categotyID = -1;
        private string _name = string.Empty;

        /// <summary>
        /// Each getter rebuilds its dictionary on every read; these fields only keep the last one
        /// built.
        /// </summary>
        private Dictionary<string, object> getCollectionParameters;
        private Dictionary<string, object> deleteParameters;
        private Dictionary<string, object> updateParameters;
        private Dictionary<string, object> createParameters;
        #endregion

        #region Properties

        /// <summary>
        /// The attribute gives the column suffix, so a row must have a "Category_CategoryID"
        /// column.
        /// </summary>
        [EasyProjectsFieldName("CategoryID")]
        public int ID
        {
            get { return _categotyID; }
            set { _categotyID = value; }
        }
        [EasyProjectsFieldName("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion

        #region IEntity Members

        public string Entrity
        {
            get { return STR_ENTITY; }
        }


        public void Validate()
        {
            // Null or empty names fail; a name made only of spaces passes.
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
                if (_categotyID != -1)
                    throw new ArgumentException("Not valid value for insert operation", "categotyID");

                // With ID -1, SaveParameters leaves out the ID, so the result holds only
                // "Category_Name".
                createParameters = SaveParameters(_categotyID);
                return createParameters;
            }
        }

        public Dictionary<string, object> UpdateParameters
        {
            get
            {
                if (_categotyID == -1)
                    throw new ArgumentException("Not valid value -1 for update operation", "categotyID");

                // For ID 7 and Name "Tools" this gives {"Category_CategoryID": 7, "Category_Name":
                // "Tools"}.
                updateParameters = SaveParameters(_categotyID);

                return updateParameters;
            }
        }

        public Dictionary<string, object> DeleteParameters
        {
            get
            {
                // Only the ID is sent; it is not checked against -1 here.
                deleteParameters = new Dictionary<string, object>();
                deleteParameters.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "CategoryID"), _categotyID);

                return deleteParameters;
            }
        }

        public Dictionary<string, object> GetCollectionParameters
        {
            get 
            {
                // Empty: no filter is sent for categories.
                getCollectionParameters = new Dictionary<string, object>();
                return getCollectionParameters;
            }
        }
        #endregion

        private Dictionary<string, object> SaveParameters(int id)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            // The ID key is written only for stored categories; callers pass _categotyID, so id
            // and the field hold the same value.
            if (id != -1)
                result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "CategoryID"), _categotyID);

            result.Add(string.Format(BaseEntity.STR_TEMPLATE, STR_ENTITY, "Name"), _name);

            return result;
        }

        #region IETTEntity members

        public ISynchronize CreateInsertSynchObj()
        {
            return new EPCategoryLocalInsert(this);
        }
        public ISynchronize CreateUpdateSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            // The cast throws InvalidCastException unless the existing object is a NewCategory.
            return new EPCategoryLocalUpdate(this, (ALBEZO.BusinessLogic.Entities.NewCategory)albezoExistingObj);
        }
        public ISynchronize CreateDeleteSynchObj(ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj)
        {
            throw new NotImplementedException();
        }
        #endregion
    }


}
