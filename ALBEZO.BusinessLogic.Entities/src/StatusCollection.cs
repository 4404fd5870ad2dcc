namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for StatusCollection.
	/// </summary>
	public class StatusCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public StatusCollection()
		{
		}
	}
}
