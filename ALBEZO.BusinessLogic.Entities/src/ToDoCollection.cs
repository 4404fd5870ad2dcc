namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for ToDoCollection.
	/// </summary>
	public class ToDoCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public ToDoCollection()
		{
		}
	}
}
