namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for CustomerCollection.
	/// </summary>
	public class CustomerCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public CustomerCollection()
		{
		}
	}
}
