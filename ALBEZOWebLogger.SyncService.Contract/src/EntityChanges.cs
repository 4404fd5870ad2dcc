/*
 * Groups records of one type T into inserted, updated and deleted lists; ChangeSet uses one per
 * entity kind.
 */
using System.Collections.Generic;

namespace ALBEZOWebLogger.SyncService.Contract
{
    public class EntityChanges<T>
    {
        /// <summary>
        /// All three lists start null; setters store the given list reference, not a copy.
        /// </summary>
        private System.Collections.Generic.List<T> deleted;

        private System.Collections.Generic.List<T> inserted;

        private System.Collections.Generic.List<T> updated;

        public List<T> Deleted
        {
            get { return this.deleted; }
            set { this.deleted = value; }
        }

        public List<T> Inserted
        {
            get { return this.inserted; }
            set { this.inserted = value; }
        }

        public List<T> Updated
        {
            get { return this.updated; }
            set { this.updated = value; }
        }
    }
}
