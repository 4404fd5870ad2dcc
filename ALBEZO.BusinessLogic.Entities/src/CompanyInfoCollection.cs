namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for CompanyInfoCollection.
	/// </summary>
	public class CompanyInfoCollection : EntityCollection
	{
		/// <summary>
		/// Adds no members; lookup and removal come from EntityCollection.
		/// </summary>
		public CompanyInfoCollection()
		{
		}
	}
}
