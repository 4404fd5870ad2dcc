namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for TaskCollection.
	/// </summary>
	public class TaskCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public TaskCollection()
		{
		}
	}
}
