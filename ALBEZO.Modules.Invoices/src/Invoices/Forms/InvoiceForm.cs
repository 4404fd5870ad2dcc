/*
 * Shows one invoice in an InvoicePane that fills the window and restores the window's stored
 * location and size. The form listens to the pane for two things: when the pane saves an invoice,
 * the form keeps that instance, and when the pane asks to close, the form closes. On closing, the
 * form stores its bounds and the pane's settings, then asks about unsaved changes. The answer sets
 * DialogResult, or it cancels the close.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Localization;
using ALBEZO.Common;
using ALBEZO.Modules.Invoices.Properties;
using Rensatix.Windows.UI.Framework;

namespace ALBEZO.Modules.Invoices.Forms
{
	public partial class InvoiceForm : Form
	{
		/// <summary>
		/// invoice
		/// </summary>
		private Invoice _invoice;
		/// <summary>
		/// pane
		/// </summary>
		private ALBEZO.Modules.Invoices.Controls.InvoicePane _invoicePane;

		/// <summary>
		/// Opens a non-draft form that uses expenses.
		/// </summary>
		public InvoiceForm(Invoice invoice)
			: this(invoice, false, true)
		{

		}

        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceForm"/> class.
        /// </summary>
        /// <param name="invoice">The invoice.</param>
        /// <param name="isDraft">if set to <c>true</c> [is draft].</param>
        public InvoiceForm(Invoice invoice, bool isDraft, bool isExpensesUsing)
		{
			// IsDraft must be set before InnerInitialize, because the pane is built from it there.
			IsDraft = isDraft;

			InnerInitialize(invoice, isExpensesUsing);
		}

		private bool fp;

		public bool IsDraft
		{
			get { return fp; }
			set { fp = value; }
		}

		/// <summary>
		/// invoice property
		/// </summary>
		/// <value>The invoice.</value>
		public Invoice Invoice
		{
			get
			{
				return _invoice;
			}
		}

		private void InnerInitialize(Invoice invoice, bool isExpensesUsing)
		{
			InitializeComponent();
			// Replaces the designer-assigned Name with the localized caption.
			this.Name = GetString("FormCaption");

			_invoice = invoice;

			// The pane gets the draft flag both through its constructor and through the IsDraft
			// property below.
			_invoicePane = new ALBEZO.Modules.Invoices.Controls.InvoicePane(_invoice, IsDraft);
			_invoicePane.Dock = DockStyle.Fill;
			_invoicePane.InvoiceSaved += new ALBEZO.Modules.Invoices.Controls.InvoicePane.InvoiceSavedEventHandler(invoicePane_InvoiceSaved);
			_invoicePane.CloseForm += new EventHandler(_invoicePane_CloseForm);
			_invoicePane.IsDraft = IsDraft;
			_invoicePane.IsExpensesUsing = isExpensesUsing;
			Controls.Add(_invoicePane);

			// устанавливаем размеры формы, хранимые в настройках.
			if (Settings.Default.MasterScreenWndSetting.WndLocation.HasValue) {
				// Location and size are each restored only when a stored value exists; otherwise
				// the designer values stand.
				Location = Settings.Default.MasterScreenWndSetting.WndLocation.Value;
			}
			if (Settings.Default.MasterScreenWndSetting.WndSize.HasValue) {
				Size = Settings.Default.MasterScreenWndSetting.WndSize.Value;
			}
        }

		void _invoicePane_CloseForm(object sender, EventArgs e)
		{
			Close();
		}
				
		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(InvoiceForm), name);
		}

		void invoicePane_InvoiceSaved(object sender, InvoiceSavedByUIEventArgs e)
		{
			// Keeps the latest saved instance, so the Invoice property returns it after the dialog
			// ends.
			_invoice = e.SavedInvoice;
		}

		private void InvoiceForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// запоминаем текущие размеры и расположение окна.
			Settings.Default.MasterScreenWndSetting.WndLocation = Location;
			// Bounds are stored on every close attempt, even one that is later cancelled.
			Settings.Default.MasterScreenWndSetting.WndSize = Size;

			_invoicePane.SaveSettings();

			if (_invoicePane.HasChanges)
			{
				// The prompt is shown only when the pane reports unsaved edits; otherwise the form
				// closes without a prompt.
				DialogResult result = MessageBox.Show("Do you want to save the changes to the invoice?",
					"", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

				if (result == DialogResult.Yes)
				{
					_invoicePane.SaveCurrentInvoice();
					// After saving, OK tells the caller that the invoice was saved.
					DialogResult = System.Windows.Forms.DialogResult.OK;
				}
				else
				{
					if (result == DialogResult.No)
					{
						DialogResult = System.Windows.Forms.DialogResult.Cancel;
					}
					else
					{
						if (result == DialogResult.Cancel)
						{
							// Cancel keeps the form open, with nothing saved.
							e.Cancel = true;
						}
					}
				}
			}
		}
	}
}
