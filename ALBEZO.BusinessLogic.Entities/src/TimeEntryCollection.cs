namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for TimeEntryCollection.
	/// </summary>
	public class TimeEntryCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public TimeEntryCollection()
		{
		}
	}
}
