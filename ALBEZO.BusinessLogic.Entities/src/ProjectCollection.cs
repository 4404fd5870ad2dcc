namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for ProjectCollection.
	/// </summary>
	public class ProjectCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public ProjectCollection()
		{
		}
	}
}
