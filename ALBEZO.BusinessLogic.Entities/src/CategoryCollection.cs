namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for CategoryCollection.
	/// </summary>
	public class CategoryCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public CategoryCollection()
		{
		}
	}
}
