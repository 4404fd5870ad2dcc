namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for FavoriteTaskCollection.
	/// </summary>
	public class FavoriteTaskCollection : EntityCollection
	{
        /// <summary>
        /// Adds no members; lookup and removal come from EntityCollection.
        /// </summary>
        public FavoriteTaskCollection() { }
	}
}
