using ALBEZO.Common;

namespace ALBEZO.Common
{
	/// <summary>
	/// Summary description for TaxSettings.
	/// </summary>
	public class TaxSettings
	{
		//saved data from the core dll
		//tax1
		public decimal Tax1 = 0;
		/// <summary>
		/// Names default to Tax 1 and Tax 2 when the file holds none.
		/// </summary>
		public string Tax1Name = "Tax 1";
		//tax2 
		public decimal Tax2 = 0;
		public string Tax2Name = "Tax 2";
		//Tax Type- enum
		public TaxType TaxType = TaxType.Tax_1;
	}
}
