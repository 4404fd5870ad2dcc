namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for PriorityCollection.
	/// </summary>
	public class PriorityCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public PriorityCollection()
		{
		}
	}
}
