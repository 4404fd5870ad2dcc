using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Represents an abstract base class for all entities which support synchronization.
    /// </summary>
    public abstract class SynchronizableMapper : MapperBase
    {
        #region Methods.

        /// <summary>
        /// Creates a new instance of the SynchronizableMapper class.
        /// </summary>
        public SynchronizableMapper()
        {

        }

        /// <summary>
        /// Inserts the specified domain object to the data store.
        /// </summary>
        public override bool Insert(ref IDomainObject domainObj)
        {
            // Only SynchronizableEntity objects are accepted, since the timestamps and delete flag
            // live on that type.
            if (domainObj is SynchronizableEntity)
            {
                var entity = (SynchronizableEntity)domainObj;
                // Local time from DateTime.Now; insert and update stamps are read separately and
                // can differ by a few ticks.
                entity.InsertTimestamp = DateTime.Now;
                entity.UpdateTimestamp = DateTime.Now;
                // A new row always starts live, whatever delete state the caller left on the
                // object.
                entity.DeleteTimestamp = null;
                entity.IsDeleted = false;
                return base.Insert(ref domainObj);
            }
            else
                throw new ArgumentException("domainObj shuld be of type SynchronizableEntity");
        }

        /// <summary>
        /// Updates the specified domain object in the data store.
        /// </summary>
        public override bool Update(ref IDomainObject domainObj)
        {
            if (domainObj is SynchronizableEntity)
            {
                var entity = (SynchronizableEntity)domainObj;
                // Any update clears the delete flag and DeleteTimestamp, so updating a
                // soft-deleted row restores it.
                entity.UpdateTimestamp = DateTime.Now;
                entity.DeleteTimestamp = null;
                entity.IsDeleted = false;
                return base.Update(ref domainObj);
            }
            else
                throw new ArgumentException("domainObj shuld be of type SynchronizableEntity");
        }

        /// <summary>
        /// Deletes the specified domain object from the data store.
        /// </summary>
        public override bool Delete(ref IDomainObject domainObj)
        {
            if (domainObj is SynchronizableEntity)
            {
                var entity = (SynchronizableEntity)domainObj;
                // Soft delete: the row stays in the table with IsDeleted set so sync can pass the
                // deletion on; UpdateTimestamp stays as it was.
                entity.DeleteTimestamp = DateTime.Now;
                entity.IsDeleted = true;
                // Calls base.Update, not base.Delete, so the row is kept; a subclass Update
                // override is skipped.
                return base.Update(ref domainObj);
            }
            else
                throw new ArgumentException("domainObj shuld be of type SynchronizableEntity");
        }
        #endregion
    }
}
