using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Delete у ALBEZO customer through ALBEZO_API BusinessLogic
    /// </summary>
    internal abstract class CustomerLocalDelete : DeleteLocalSynchObject<Customer>
    {
        /// <summary>
        /// Deletes an existing object in ALBEZO application using API BusinessLogic
        /// </summary>
        /// <param name="localObj"></param>
        public override void DeleteLocalObject(Customer localObj)
        {
            // The cache is touched only when the service reports success, so a failed delete keeps
            // the cached customer.
            if (CustomerService.DeleteCustomer(localObj))
            {
                int index = AlbezoSynchObjectsCache.AllAlbezoCustomers.FindIndex(delegate(Customer c)
                {
                    return c.CustomerID == localObj.CustomerID;
                });
                // FindIndex returns -1 when no cached customer has this CustomerID, and
                // RemoveAt(-1) throws ArgumentOutOfRangeException.
                AlbezoSynchObjectsCache.AllAlbezoCustomers.RemoveAt(index);
            }
        }
    }
}
