/*
 * Pairs one Task with a change time and row Guid through IChange, as an entry for a ChangeSet's
 * Tasks lists.
 */
namespace ALBEZOWebLogger.SyncService.Contract
{
    public class TaskChange : IChange
    {
        private System.DateTime changeUTCTimeField;

        private System.Guid rowIdField;

        private Task taskField;

        /// <summary>
        /// Stored as given; the setter neither checks nor converts DateTime.Kind, so values are UTC
        /// only if callers make them so.
        /// </summary>
        public System.DateTime ChangeUTCTime
        {
            get
            {
                return this.changeUTCTimeField;
            }
            set
            {
                this.changeUTCTimeField = value;
            }
        }

        public System.Guid RowId
        {
            get
            {
                return this.rowIdField;
            }
            set
            {
                this.rowIdField = value;
            }
        }

        public Task Task
        {
            get
            {
                return this.taskField;
            }
            set
            {
                this.taskField = value;
            }
        }
    }
}
