namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a WebLogger customer that has no local row yet as a new ALBEZO customer, using a
    /// converter built without an existing object.
    /// </summary>
    class WLCustomerLocalInsert : CustomerLocalInsert<LocalEntities.Customer>
    {
        #region Fields
        private LocalEntities.Customer _wlCustomer;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs the object for adding new WebLogger customer to ALBEZO database.
        /// </summary>
        /// <param name="wlCustomer"></param>
        public WLCustomerLocalInsert(LocalEntities.Customer wlCustomer)
        {
            _wlCustomer = wlCustomer;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Treats the customer as already present when an ALBEZO customer carries the same row Id, so
        /// a repeated insert can be detected instead of adding a duplicate.
        /// </summary>
        protected override bool CheckRemoteObjectExists(LocalEntities.Customer synchronizableObject)
        {
            return GetAlbezoCustoemrByRowId(synchronizableObject.InnerCustomer.RowId) != null;
        }

        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Customer locObj, LocalEntities.Customer remoteObject)
        {
            // The local row Id is set to the remote Id, which is what later row-Id lookups for
            // updates and deletes match against.
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(
                    new LogItem(string.Format("\tInstalled customer's local row Id: {0}", remoteObject.Id)));

        }

        #endregion

        #region Overrides

        public override LocalEntities.Customer SynchronizableObject
        {
            get { return _wlCustomer; }
        }

        public override IEntityConverter<LocalEntities.Customer, BusinessLogic.Entities.Customer> GetConverter()
        {
            return new WebLoggerCustomerConverter();
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // The target side is left empty because no ALBEZO customer exists before the insert.
                return new SynchDescription {ActionDescription = "insert",
                                             FromObjectDescription = string.Format("WebLogger Customer {0}, ID = {1}", this.SynchronizableObject.InnerCustomer.Customer.Name, this.SynchronizableObject.InnerCustomer.RowId),
                                             ToObjectDescription = string.Empty};
            }
        }

        #endregion
    }
}
