/*
 * Pairs one TimeLog with a change time and row Guid through IChange, as an entry for a ChangeSet's
 * TimeLogs lists.
 */
using System;

namespace ALBEZOWebLogger.SyncService.Contract
{
    public class TimeLogChange : IChange
    {
        private DateTime changeUTCTimeField;

        private Guid rowIdField;

        private TimeLog timeLogField;

        public DateTime ChangeUTCTime
        {
            get { return this.changeUTCTimeField; }
            set { this.changeUTCTimeField = value; }
        }

        /// <summary>
        /// Set independently of the wrapped TimeLog; nothing here keeps the two consistent.
        /// </summary>
        public Guid RowId
        {
            get { return this.rowIdField; }
            set { this.rowIdField = value; }
        }

        public TimeLog TimeLog
        {
            get { return this.timeLogField; }
            set { this.timeLogField = value; }
        }
    }
}
