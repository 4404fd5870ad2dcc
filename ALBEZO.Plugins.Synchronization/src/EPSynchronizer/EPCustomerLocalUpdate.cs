using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    /// <summary>
    /// Updates one existing local ALBEZO customer from one EP customer; both are fixed at
    /// construction.
    /// </summary>
    class EPCustomerLocalUpdate : CustomerLocalUpdate<ALBEZO.Plugins.Synchronization.EPSynchronizer.API.Customer>
    {
        #region Constructors
        /// <summary>
        /// Create an EP synch object
        /// </summary>
        /// <param name="epCustomer">An EP object</param>
        public EPCustomerLocalUpdate(ALBEZO.Plugins.Synchronization.EPSynchronizer.API.Customer epCustomer)
            : this(epCustomer, null)
        {
        }

        /// <summary>
        /// Create an EP synch object
        /// </summary>
        /// <param name="epCustomer">An EP object</param>
        /// <param name="albezoCustomer">An ALBEZO object</param>
        public EPCustomerLocalUpdate(ALBEZO.Plugins.Synchronization.EPSynchronizer.API.Customer epCustomer, ALBEZO.BusinessLogic.Entities.Customer albezoCustomer)
        {
            // Both records are required, so every method below can dereference either field
            // without a null check; a missing one raises ArgumentException.
            if (epCustomer != null && albezoCustomer != null)
            {
                this._epCustomer = epCustomer;
                this._albezoCustomer = albezoCustomer;
            }
            else
                throw new ArgumentException();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Pun in a local ID field into ALBEZO object
        /// </summary>
        /// <param name="locObj">ALBEZO object</param>
        /// <param name="remoteObject">EP object</param>
        protected override void MarkLocalObjectWithRemoteId(ref ALBEZO.BusinessLogic.Entities.Customer locObj, ALBEZO.Plugins.Synchronization.EPSynchronizer.API.Customer remoteObject)
        {
            ALBEZO.Plugins.Synchronization.EPSynchronizer.EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
        }
        /// <summary>
        /// Return an object that can be synchronized
        /// </summary>
        public override ALBEZO.Plugins.Synchronization.EPSynchronizer.API.Customer SynchronizableObject
        {
            get { return this._epCustomer; }
        }

        /// <summary>
        /// Returns a converter object to convert EP object to ALBEZO object
        /// </summary>
        /// <returns>The converter object</returns>
        public override IEntityConverter<ALBEZO.Plugins.Synchronization.EPSynchronizer.API.Customer, ALBEZO.BusinessLogic.Entities.Customer> GetConverter()
        {
            // The converter is given the existing ALBEZO customer rather than creating one, which
            // fits this class's "update" action.
            return new AlbezoCustomerConverter(this._albezoCustomer);
        }

        /// <summary>
        /// Gets an ALBEZO object to synchronize with
        /// </summary>
        /// <returns>an ALBEZO object</returns>
        public override ALBEZO.BusinessLogic.Entities.Customer GetExistingObject()
        {
            // This is the same instance passed to the constructor, never null.
            return this._albezoCustomer;
        }

        /// <summary>
        /// Get remote object's update property if any
        /// </summary>
        /// <returns>Update timestamp</returns>
        public override Nullable<DateTime> GetRemoteUpdateTimestamp()
        {
            // Doesn't have one
            return null;
        }
        /// <summary>
        /// Return a description of object being synchronized, EP->ALBEZO
        /// </summary>
        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // A new description is built on each read, so it reflects the names and ids at
                // logging time. For example, a record named 'Main' with ID 42 gives "EP Customer
                // 'Main', EP_ID = 42".
                return new SynchDescription
                    {
                        FromObjectDescription = String.Format("EP Customer '{0}', EP_ID = {1}",
                                                              this.SynchronizableObject.Name,
                                                              this.SynchronizableObject.ID),
                        ToObjectDescription = String.Format("ALBEZO Customer '{0}', ALBEZO_ID = {1}",
                                                            this._albezoCustomer.CompanyName,
                                                            this._albezoCustomer.CustomerID),
                        ActionDescription = "update"
                    };
            }
        }


        #endregion

        #region Private Fields
        /// <summary>
        /// Readonly and assigned only in the constructor, so the pairing of the two records never
        /// changes.
        /// </summary>
        readonly ALBEZO.Plugins.Synchronization.EPSynchronizer.API.Customer _epCustomer;
        readonly ALBEZO.BusinessLogic.Entities.Customer _albezoCustomer;
        #endregion
    }
}
