using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.DataFacade;
using ALBEZO.Reports.Common;
using System.Windows.Forms;

namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// Interface of TelerikInvoicePresenter class
	/// </summary>	
	public interface IReportPresenter
	{
		/// <summary>
		/// Shows report in the viewer window
		/// </summary>
		void Show();

        /// <summary>
        /// Returns the created file path, or null when the user cancels.
        /// </summary>
        string ExportReport(ExportTypes exportType, IWin32Window owner);
	}
}
