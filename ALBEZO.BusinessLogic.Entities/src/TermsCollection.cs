namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for TermsCollection.
	/// </summary>
	public class TermsCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public TermsCollection()
		{
		}
	}
}
