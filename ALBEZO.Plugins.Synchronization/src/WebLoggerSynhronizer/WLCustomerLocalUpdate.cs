/*
 * Updates the ALBEZO customer whose row Id matches a changed WebLogger customer. The match is
 * looked up once, at construction, and the same object feeds GetConverter, GetExistingObject,
 * SynchronizeAction and the description. When it is null, the converter is built without an
 * existing object and the description says "not found". SynchronizeAction then logs a warning and
 * returns before the base update runs. GetRemoteUpdateTimestamp gives the server change time
 * converted to local time.
 */
using System;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Applies a changed WebLogger customer onto the ALBEZO customer that carries its row Id.
    /// </summary>
    class WLCustomerLocalUpdate : CustomerLocalUpdate<LocalEntities.Customer>
    {
        #region Fields
        private BusinessLogic.Entities.Customer _existingAlbezoCustomer;
        private LocalEntities.Customer _wlCustomer;
        #endregion

        #region Constructor

        /// <summary>
        /// Looks up the ALBEZO customer by row Id at construction, so the lookup reflects the database
        /// at that moment; with a null result nothing is updated.
        /// </summary>
        public WLCustomerLocalUpdate(LocalEntities.Customer wlCustomer)
            :this(wlCustomer, GetAlbezoCustoemrByRowId(wlCustomer.InnerCustomer.RowId))
        {
        }

        public WLCustomerLocalUpdate(LocalEntities.Customer wlCustomer, BusinessLogic.Entities.Customer existingAlbezoCustomer)
        {
            _wlCustomer = wlCustomer;
            _existingAlbezoCustomer = existingAlbezoCustomer;
        }
        #endregion

        #region Private methods
   
        /// <summary>
        /// Writes the WebLogger object's Id into the ALBEZO customer's RowID through the ref
        /// parameter and logs that value with a tab indent.
        /// </summary>
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Customer locObj, LocalEntities.Customer remoteObject)
        {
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
            // With no matched customer this returns a converter without an existing object;
            // otherwise the converter gets the same customer that GetExistingObject returns.
            return _existingAlbezoCustomer == null ? new WebLoggerCustomerConverter() : new WebLoggerCustomerConverter(this.GetExistingObject());
        }

        /// <summary>
        /// The check is made on the constructor's lookup result, not on the localObject argument.
        /// </summary>
        protected override void SynchronizeAction(BusinessLogic.Entities.Customer localObject)
        {
            // No ALBEZO customer carries this row Id: there is nothing to update.
            if (_existingAlbezoCustomer == null)
            {
                SynchronizationContext.Logger.WriteLogLine(new LogItem("ALBEZO customer not found, not updated", MessageLevel.Warning));
                return;
            }
            base.SynchronizeAction(localObject);
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // WL_ID shows the WebLogger object's Id, while the insert description shows the
                // inner customer's row Id.
                return new SynchDescription{ ActionDescription = "update",
                                             FromObjectDescription = string.Format("WebLogger Customer '{0}', WL_ID = {1}", this.SynchronizableObject.InnerCustomer.Customer.Name, this.SynchronizableObject.Id),
                                             ToObjectDescription = this._existingAlbezoCustomer == null
                                                 ? "ALBEZO Customer (not found)"
                                                 : string.Format("ALBEZO Customer '{0}', ALBEZO_ID = {1}", this._existingAlbezoCustomer.CompanyName, this._existingAlbezoCustomer.CustomerID)};
            }
        }

        public override BusinessLogic.Entities.Customer GetExistingObject()
        {
            return _existingAlbezoCustomer; 
        }

 
        public override DateTime? GetRemoteUpdateTimestamp()
        {
            // The UTC change time is converted with ToLocalTime, the same conversion the delete
            // classes apply before comparing with UpdateTimestamp.
            return this.SynchronizableObject.InnerCustomer.ChangeUTCTime.ToLocalTime();
        }

        #endregion
    }
}
