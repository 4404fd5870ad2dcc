using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;
using ALBEZO.DataFacade.Exceptions;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Represents a data access class for the TT_EntryLog table.
    /// </summary>
    public class DACTimeEntries : SynchronizableMapper
    {
        #region Delegates, Variables and Properties.

        /// <summary>
        /// Represents a delegate for a lockout date validation method.
        /// </summary>
        public delegate bool LockoutDateUpdateValidator(DateTime existingEntryDate, DateTime newEntryDate, out DateTime? lockoutDate);

        /// <summary>
        /// Represents a delegate for a lockout date validation method.
        /// </summary>
        public delegate bool LockoutDateValidator(DateTime entryDate, out DateTime? lockoutDate);

        /// <summary>
        /// Represents a lockout date insert/delete validator.
        /// </summary>
        private LockoutDateValidator m_DeleteAndInsertLockoutDateValidator = null;

        /// <summary>
        /// Represents a lockout date update date validator.
        /// </summary>
        private LockoutDateUpdateValidator m_UpdateLockoutDateValidator = null;

        /// <summary>
        /// Represents a flag indicating whether or not the mapper should use insert validation.
        /// </summary>
        private bool m_UseInsertValidation = false;

        /// <summary>
        /// Represents a flag indicating whether or not the mapper should use update validation.
        /// </summary>
        private bool m_UseUpdateValidation = false;

        /// <summary>
        /// Represents a flag indicating whether or not the mapper should use delete validation.
        /// </summary>
        private bool m_UseDeleteValidation = false;

        /// <summary>
        /// Returns the time entries persistent collection type.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.TimeEntryCollection";

        /// <summary>
        /// Returns the mapped domain object type.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.TimeEntry";

        /// <summary>
        /// Returns the table primary key name.
        /// </summary>
        public override string PKName => "EntryLogID";

        /// <summary>
        /// Returns the current table name.
        /// </summary>
        public override string TableName => "TT_EntryLog";

        /// <summary>
        /// Gets the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(TimeEntry);

        /// <summary>
        /// Gets or sets the lockout date insert/delete validator.
        /// </summary>
        public LockoutDateValidator InsertDeleteValidator { get => m_DeleteAndInsertLockoutDateValidator; set => m_DeleteAndInsertLockoutDateValidator = value; }

        /// <summary>
        /// Gets or sets the lockout date update validator.
        /// </summary>
        public LockoutDateUpdateValidator UpdateValidator { get => m_UpdateLockoutDateValidator; set => m_UpdateLockoutDateValidator = value; }

        /// <summary>
        /// Gets or sets indicating whether or not the mapper should use insert validation.
        /// </summary>
        public bool UseInsertValidation { get => m_UseInsertValidation; set => m_UseInsertValidation = value; }

        /// <summary>
        /// Gets or sets the flag indicating whether or not the mapper should use update validation.
        /// </summary>
        public bool UseUpdateValidation { get => m_UseUpdateValidation; set => m_UseUpdateValidation = value; }

        /// <summary>
        /// Gets or sets the flag indicating wheter or not the mapper should use delete validation.
        /// </summary>
        public bool UseDeleteValidation { get => m_UseDeleteValidation; set => m_UseDeleteValidation = value; }
        #endregion

        /// <summary>
        /// Creates a new instance of the DACTimeEntries class.
        /// </summary>
        public DACTimeEntries()
        {
            // Validation is on by default, so InsertDeleteValidator and UpdateValidator must be
            // set before any write, or it throws.
            UseInsertValidation = true;
            UseUpdateValidation = true;
            UseDeleteValidation = true;
        }

        /// <summary>
        /// Inserts the specified domain object to the data store.
        /// </summary>
        public override bool Insert(ref IDomainObject domainObj)
        {
            // Runs before the base insert, so a locked date stops the row before timestamps are
            // set or anything is written.
            if (UseInsertValidation)
                ValidateLockoutDate(domainObj);
            return base.Insert(ref domainObj);
        }

        /// <summary>
        /// Updates the specified domain object in the data store.
        /// </summary>
        public override bool Update(ref IDomainObject domainObj)
        {
            // Checked before base.Update, which stamps UpdateTimestamp, so a rejected update
            // leaves the object unchanged.
            if (UseUpdateValidation)
                ValidateLockoutDateUpdate(domainObj);
            return base.Update(ref domainObj);
        }

        /// <summary>
        /// Deletes the specified domain object from the data store.
        /// </summary>
        public override bool Delete(ref IDomainObject domainObj)
        {
            // The base Delete is a soft delete through Update, so this check is what guards locked
            // rows from removal.
            if (UseDeleteValidation)
                ValidateLockoutDate(domainObj);
            return base.Delete(ref domainObj);
        }

        /// <summary>
        /// Validates the specified dommain object for a locked out date.
        /// </summary>
        private void ValidateLockoutDate(IDomainObject domainObj)
        {
            // A missing validator fails loudly instead of letting writes skip the lockout rule.
            if (InsertDeleteValidator == null) throw new InvalidOperationException("Lockout date insert/delete validator not set");
            // The cast throws InvalidCastException for any object that is not a TimeEntry.
            var timeEntry = (TimeEntry)domainObj;
            // Throws only when the validator rejects and also supplies a lockout date; a rejection
            // with a null date lets the write through.
            if (!InsertDeleteValidator(timeEntry.EntryDate, out DateTime? lockoutDate) && lockoutDate.HasValue) throw new LockuotDateException(GetMessage(lockoutDate.Value));
        }

        /// <summary>
        /// Validates the specified dommain object for a locked out date.
        /// </summary>
        private void ValidateLockoutDateUpdate(IDomainObject domainObj)
        {
            // The update check needs its own validator, since it compares the stored date with the
            // new one.
            if (UpdateValidator == null) throw new InvalidOperationException("Lockout date update validator not set");
            // Reloads the stored row so the old date comes from the database, not the edited
            // object; a missing row makes timeEntry null and the next access throws.
            var timeEntry = (TimeEntry)Find(domainObj.ID);
            var updatedTimeEntmy = (TimeEntry)domainObj;
            // Both dates go to the validator, so moving an entry into or out of the locked range
            // can be rejected.
            if (!UpdateValidator(timeEntry.EntryDate, updatedTimeEntmy.EntryDate, out DateTime? lockoutDate) && lockoutDate.HasValue) throw new LockuotDateException(GetMessage(lockoutDate.Value));
        }

        /// <summary>
        /// Returns the lockout exception message.
        /// </summary>
        private string GetMessage(DateTime lockoutDate)
        {
            // ToShortDateString uses the current culture, so the date shown in the message depends
            // on the thread's locale.
            return string.Format("Time logs entered before {0} are locked for editing. Please refer to your administrator for details.", lockoutDate.ToShortDateString());
        }
    }
}
