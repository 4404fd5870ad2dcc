/*
 * Pairs one Project with a change time and row Guid through IChange, forming an entry for a
 * ChangeSet's Projects lists.
 */
using System;

namespace ALBEZOWebLogger.SyncService.Contract
{
    public class ProjectChange : IChange
    {
        private DateTime changeUTCTimeField;

        private Guid rowIdField;

        private Project projectField;

        /// <summary>
        /// Stored as given, with no DateTime.Kind check or conversion.
        /// </summary>
        public DateTime ChangeUTCTime
        {
            get { return this.changeUTCTimeField; }
            set { this.changeUTCTimeField = value; }
        }

        public Guid RowId
        {
            get { return this.rowIdField; }
            set { this.rowIdField = value; }
        }

        public Project Project
        {
            get { return this.projectField; }
            set { this.projectField = value; }
        }
    }
}
