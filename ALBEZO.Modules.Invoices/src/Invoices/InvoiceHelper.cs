using System.Windows.Forms;
using ALBEZO.Controls.EmailUtility;
using ALBEZO.Modules.Invoices.TelerikPresentation;

namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// The print-friendly view of an invoice and sending it by mail.
	/// </summary>
	public static class InvoiceHelper
	{
		public static void PrintFriendlyView(Invoice invoice)
		{
			new TelerikInvoicePresenter(invoice).Show();
		}

		/// <summary>
		/// Writes the invoice in the given format to a temporary file and hands it, addressed to
		/// the customer, to the desktop's mail program; its error is shown if it fails.
		/// </summary>
		public static void SendInvoiceByMail(Invoice invoice, ExportTypes documentType, IWin32Window owner)
		{
			string filePath = new TelerikInvoicePresenter(invoice).ExportToTmp(documentType);
			if (string.IsNullOrEmpty(filePath))
				return;

			SendMailTo sendMail = new SendMailTo();
			sendMail.AddAttachment(filePath);
			if (invoice.Customer != null && !string.IsNullOrEmpty(invoice.Customer.Email))
				sendMail.AddRecipientTo(invoice.Customer.Email);
			if (sendMail.SendMailPopup(string.Format("Invoice {0}", invoice.MetaData.InvoiceNumber), "") > 1)
			{
				MessageBox.Show(owner, sendMail.GetLastError(), ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
