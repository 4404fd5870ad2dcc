namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for NewTaskStatusCollection.
	/// </summary>
	public class NewTaskStatusCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public NewTaskStatusCollection()
		{
		}
	}
}
