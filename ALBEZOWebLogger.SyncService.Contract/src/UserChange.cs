namespace ALBEZOWebLogger.SyncService.Contract
{
    /// <summary>
    /// One changed user row, shaped like the other change types so code written against IChange
    /// can process it generically. The User reference may stay null when only the id matters.
    /// </summary>
    public class UserChange : IChange
    {
        private System.DateTime changeUTCTimeField;

        private System.Guid rowIdField;

        private User userField;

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

        public User User
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }
    }
}
