namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for SyncLogCollection.
	/// </summary>
	public class SyncLogCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public SyncLogCollection()
		{
		}
	}
}
