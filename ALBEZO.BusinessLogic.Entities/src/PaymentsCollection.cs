namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for PaymentsCollection.
	/// </summary>
	public class PaymentsCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public PaymentsCollection()
		{
		}
	}
}
