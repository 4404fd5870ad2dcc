/*
 * Wraps a Customer in a ViewInfo so it can be passed around as view state.
 */
using Solvetix.Core;
/// <summary>
/// Summary description for CustomerViewInfo.
/// </summary>
namespace ALBEZO.BusinessLogic.Entities
{
	public class CustomerViewInfo : ViewInfo
	{
		private Customer _customer;

        public CustomerViewInfo(Customer customer)
        {
			// No null check is made, and the customer can be replaced later through
			// CurrentCustomer.
			_customer = customer;
		}

		public Customer CurrentCustomer
		{
			get{return _customer;}
			set{_customer = value;}
		}
	}
}
