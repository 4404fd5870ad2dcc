namespace ALBEZO.BusinessLogic.Entities.Collections
{
	/// <summary>
	/// Summary description for ExpenseCollection.
	/// </summary>
	public class ExpenseCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public ExpenseCollection()
		{
		}
	}
}
