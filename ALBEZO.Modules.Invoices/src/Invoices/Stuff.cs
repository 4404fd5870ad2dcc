/*
 * Declares a refresh hook for invoice entity lists and a plain struct of header text fields.
 */
using ALBEZO.DataFacade;

namespace ALBEZO.Modules.Invoices
{
	internal interface IInvoiceListUpdate
	{
		void UpdateEnityList();
	}

	public struct HeaderInfo
	{
		public string Companies;
		public string Projects;
		public string Tasks;
		public string GroupBy;
	}
}
