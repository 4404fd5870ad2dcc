/*
 * Abstract base that adds mapped columns to every entity derived from it: insert, update and
 * delete timestamps, a deleted flag and a row Guid. Subclasses still supply the ID and the table
 * mapping.
 */
using System;
using Solvetix.Core;
using Solvetix.Core.Attributes;

namespace ALBEZO.BusinessLogic.Entities
{
    /// <summary>
    /// Summary description for SynchronizableEntity.
    /// </summary>
    public abstract class SynchronizableEntity : Entity
    {

        #region Private Members

        /// <summary>
        /// The timestamps and the row id are nullable and stay null until set. Nothing in this
        /// class fills them in.
        /// </summary>
        private Nullable<DateTime> _insertTimestamp;
        private Nullable<DateTime> _deleteTimestamp;
        private Nullable<DateTime> _updateTimestamp;
        private Boolean _isDeleted;
        private Nullable<Guid> _rowID;

        #endregion

        #region Public Properties

        [SimpleFieldMapping("InsertTimestamp")]
        public Nullable<DateTime> InsertTimestamp
        {
            get { return _insertTimestamp; }
            set { _insertTimestamp = value; }
        }

        [SimpleFieldMapping("DeleteTimestamp")]
        public Nullable<DateTime> DeleteTimestamp
        {
            get { return _deleteTimestamp; }
            set { _deleteTimestamp = value; }
        }

        [SimpleFieldMapping("UpdateTimestamp")]
        public Nullable<DateTime> UpdateTimestamp
        {
            get { return _updateTimestamp; }
            set { _updateTimestamp = value; }
        }

        /// <summary>
        /// The column is named Isdeleted while the property is IsDeleted.
        /// </summary>
        [SimpleFieldMapping("Isdeleted")]
        public Boolean IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        [SimpleFieldMapping("RowID")]
        public Nullable<Guid> RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }

        #endregion
    }
}
