namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for NewProjectStatusCollection.
	/// </summary>
	public class NewProjectStatusCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public NewProjectStatusCollection()
		{
		}
	}
}
