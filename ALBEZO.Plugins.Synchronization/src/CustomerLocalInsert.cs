/*
 * Adds a converted remote customer to ALBEZO through the customer service. It records the customer
 * in the shared cache only when the service reports success. InsertedObject exposes the stored
 * customer, and the reference hooks only write a log line.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class CustomerLocalInsert<TFrom> : 
        InsertLocalSynchObject<TFrom, Customer> where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// Stays null if AddNewCustomer returns false, so InsertedObject then returns null.
        /// </summary>
        private Customer _customer = null;

        public override void InsertLocalObject(Customer localObject)
        {            
            if (CustomerService.AddNewCustomer(localObject))
            {
                // Keeps the argument itself, because AddNewCustomer returns only a success flag.
                _customer = localObject;
                AlbezoSynchObjectsCache.AllAlbezoCustomers.Add(_customer);
            }
        }
        #region IInsertLocalSynchObject<TTo> interface impl

        public override Customer InsertedObject
        {
            get { return _customer; }
        }

        #endregion //#region IInsertLocalSynchObject<TTo> interface impl

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override bool ValidateReferenseObjects(Customer localObject)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return  true;
        }

        protected override void MakeLocalObjectReferenses(ref Customer locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl
    }
}
