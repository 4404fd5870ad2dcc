namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for NewCategoryCollection.
	/// </summary>
	internal class NewCategoryCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public NewCategoryCollection()
		{
		}
	}
}
