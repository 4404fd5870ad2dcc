namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for CustomItemCollection.
	/// </summary>
	public class CustomItemCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public CustomItemCollection()
		{
		}
	}
}
