using System;

namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// The invoice as the invoice pane saved it.
	/// </summary>
	public class InvoiceSavedByUIEventArgs : EventArgs
	{
		public InvoiceSavedByUIEventArgs(Invoice savedInvoice)
		{
			SavedInvoice = savedInvoice;
		}

		public Invoice SavedInvoice { get; private set; }
	}
}
