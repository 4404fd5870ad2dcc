/*
 * Writes remote customer changes into an existing ALBEZO customer and swaps the matching cache
 * entry for the new object. Restoring deleted customers is not supported, so the base flow never
 * asks for the null that GetObjectRestorer returns.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class CustomerLocalUpdate<TFrom> :
        UpdateLocalSynchObject<TFrom, Customer> where TFrom : IRemoteSynchronizableEntity
    {
        public override bool SupportObjectRestore
        {
            get { return false; }
        }

        #region interface IExistingSynchObject<TobjectType> impl

        public override IRestoreObject<Customer> GetObjectRestorer()
        {
            return null;
        }

        #endregion // interface IExistingSynchObject<TobjectType> impl
        
		public override void UpdateLocalObject(Customer localObject)
	    {
	        CustomerService.UpdateCustomerInfo(localObject);          
	        // Matches on CustomerID. The customer must already be cached: a -1 index makes the
	        // indexer throw, and by then the service update has already run.
	        var customerIndex = AlbezoSynchObjectsCache.AllAlbezoCustomers.FindIndex(c => c.CustomerID == localObject.CustomerID);
	        AlbezoSynchObjectsCache.AllAlbezoCustomers[customerIndex] = localObject;
	    }

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override void MakeLocalObjectReferenses(ref Customer locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl
    }
}
