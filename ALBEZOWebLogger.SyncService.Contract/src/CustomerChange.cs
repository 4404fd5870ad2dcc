/*
 * Pairs one Customer with the two IChange values, the change time and a row Guid, as an entry for
 * a ChangeSet's customer lists.
 */
namespace ALBEZOWebLogger.SyncService.Contract
{
    public class CustomerChange : IChange
    {
        private System.DateTime changeUTCTimeField;

        private System.Guid rowIdField;

        private Customer customerField;

        /// <summary>
        /// Stored exactly as set; nothing here checks or converts DateTime.Kind, so the UTC in the
        /// name holds only if callers supply UTC values.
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

        public Customer Customer
        {
            get
            {
                return this.customerField;
            }
            set
            {
                this.customerField = value;
            }
        }
    }
}
