/*
 * Deletes the ALBEZO customer matched to a WebLogger customer removed on the server, but only when
 * the server change time is later than the local update timestamp. The one-argument constructor
 * looks up the ALBEZO customer by the inner customer's row Id and passes it on to the two-argument
 * constructor. GetExistingObject returns that stored customer to the base delete flow, and
 * DeleteLocalObject either calls the base delete or logs a warning and keeps the row.
 */
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Deletes the ALBEZO customer for a customer removed on the server, unless the local copy changed
    /// later.
    /// </summary>
    class WLCustomerLocalDelete : CustomerLocalDelete
    {
        #region Fields
        private BusinessLogic.Entities.Customer _albezoCustomer;
        private LocalEntities.Customer _wlCustomer;
        #endregion

        #region Constructor
        public WLCustomerLocalDelete(LocalEntities.Customer wlCustomer)
            : this(wlCustomer, GetAlbezoCustoemrByRowId(wlCustomer.InnerCustomer.RowId))
        {       
        }

        public WLCustomerLocalDelete(LocalEntities.Customer wlCustomer, BusinessLogic.Entities.Customer albezoCustomer)
        {
            _wlCustomer = wlCustomer;
            _albezoCustomer = albezoCustomer;
        }

        #endregion

        #region Overrides

        public override BusinessLogic.Entities.Customer GetExistingObject()
        {
            return _albezoCustomer;
        }

        public override void DeleteLocalObject(BusinessLogic.Entities.Customer localObj)
        {
            // The server time is kept in UTC, so it is converted to local time before the
            // comparison. Only a strictly later server time deletes the customer. For example, a
            // delete at 10:00 local and a local update at 10:05 keep the row and log a warning,
            // and equal times do the same.
            if (this._wlCustomer.InnerCustomer.ChangeUTCTime.ToLocalTime() > localObj.UpdateTimestamp)
            {
                base.DeleteLocalObject(localObj);
            }
            else
            {
                SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("Customer should be restored by timestamp: local update is '{0}', server delete is {1}",
                                                            localObj.UpdateTimestamp, this._wlCustomer.InnerCustomer.ChangeUTCTime.ToLocalTime()), MessageLevel.Warning));
            }
        }

        #endregion

        
    
    }
}
