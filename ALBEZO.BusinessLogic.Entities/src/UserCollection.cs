namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for UserCollection.
	/// </summary>
	public class UserCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public UserCollection()
		{
		}
	}
}
