namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for AlbezoOptionsCollection.
	/// </summary>
	public class AlbezoOptionsCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public AlbezoOptionsCollection()
		{
		}
	}
}
