/*
 * Adapts an EP API customer to the generic customer insert. It supplies the remote object, a fresh
 * AlbezoCustomerConverter, the step that marks the local object with the EP id, and a readable
 * description for the synchronization log.
 */
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	internal class EPCustomerLocalInsert : CustomerLocalInsert<API.Customer>
	{
		private readonly API.Customer _epCustomer;

		#region Constructor

		public EPCustomerLocalInsert(API.Customer epCustomer)
		{
			_epCustomer = epCustomer;
		}

		#endregion // Constructor

		#region ILocalSynchObject<TFrom,TTo> interface impl

		protected override void MarkLocalObjectWithRemoteId(ref Customer locObj,
		                                                    API.Customer remoteObject)
		{
			EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
		}

		#endregion // ILocalSynchObject<TFrom,TTo> interface impl

		#region Public Properties

		public override API.Customer SynchronizableObject
		{
			get { return _epCustomer; }
		}

        public override IEntityConverter<API.Customer, Customer> GetConverter()
        {
            // Builds a new converter on each call, without an existing customer because none
            // exists yet.
            return new AlbezoCustomerConverter();
        }

		public override SynchDescription SynchObjectDescription
		{
			get
			{
				// Example: Name 'North', ID 12 gives "EP Customer 'North', EPID = 12".
				// ActionDescription is "insert" and ToObjectDescription is empty.
				return new SynchDescription
				           {
				           	FromObjectDescription = string.Format("EP Customer '{0}', EPID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
				           	ToObjectDescription = string.Empty,
				           	ActionDescription = "insert"
				           };
			}
		}

		#endregion // Public Properties
	}
}
