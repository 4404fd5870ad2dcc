/*
 * Dialog that adds a payment, or edits the one passed in, with the invoice picked by customer and
 * number above the payment fields. On OK, the chosen invoice id goes into the payment pane and the
 * payment is built from the pane. It is then added or updated through PaymentsService, and only a
 * successful save sets Payment and closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Modules.Controls;
using ALBEZO.Modules.Controls.Payments;
using ALBEZO.Modules.Invoices;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Forms
{
	/// <summary>
	/// Adds a payment to an invoice picked by customer and number, or edits a payment; OK saves
	/// it and Payment gives the saved payment.
	/// </summary>
	public class CommonPaymentForm : Form
	{
		private readonly SelectInvoiceNumberPane _selectInvoicePane = new SelectInvoiceNumberPane();
		private readonly InvoicePaymentPane _paymentPane = new InvoicePaymentPane();
		private readonly Button _btnOK = new Button();
		private readonly Button _btnCancel = new Button();
		private readonly bool _isNew;
		private Payment _payment;

		public CommonPaymentForm()
			: this(null)
		{
		}

		public CommonPaymentForm(Payment payment)
		{
			_isNew = payment == null;
			_selectInvoicePane.SelectInvoicePaneMode = SelectInvoiceNumberPane.PaneMode.Select;
			_selectInvoicePane.Location = new Point(12, 12);
			_paymentPane.Location = new Point(12, 76);
			_btnOK.SetBounds(229, 216, 75, 23);
			_btnCancel.SetBounds(310, 216, 75, 23);
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnOK.Click += _btnOK_Click;
			Controls.AddRange(new Control[] { _selectInvoicePane, _paymentPane, _btnOK, _btnCancel });
			AcceptButton = _btnOK;
			CancelButton = _btnCancel;
			ClientSize = new Size(397, 251);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			Text = GetString(_isNew ? "FormCaptionNew" : "FormCaptionEdit");
			_btnOK.Text = GetString(_isNew ? "AddPayment" : "SavePayment");
			_btnCancel.Text = GetString("Cancel");

			// The invoices must be loaded before SelectedInvoiceId is set, since that setter
			// searches them.
			_selectInvoicePane.InitializeFilter();
			if (_isNew)
			{
				// A new payment starts at zero, so the pane rejects it until an amount above zero
				// is entered.
				_paymentPane.Payment = new Payment(0, DateTime.Now, 0M, "");
			}
			else
			{
				_paymentPane.Payment = payment;
				_selectInvoicePane.SelectedInvoiceId = payment.InvoiceID;
			}
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(CommonPaymentForm), name);
		}

		public Payment Payment
		{
			get { return _payment; }
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			// Select mode has no "All" entry, so this only happens when no invoice could be
			// listed.
			if (!_selectInvoicePane.SelectedInvoiceId.HasValue)
			{
				MessageBox.Show(GetString("SelectInvoice"), ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Must come before reading Payment, which copies InvoiceID into the payment it builds.
			_paymentPane.InvoiceID = _selectInvoicePane.SelectedInvoiceId.Value;
			Payment payment = _paymentPane.Payment;
			// The pane has already shown the reason; the dialog stays open.
			if (payment == null)
				return;

			if (_isNew)
			{
				_payment = PaymentsService.AddPayment(payment);
			}
			else
			{
				var res = payment.GetAsDomainObject();
				// The pane fills the payment passed to the constructor, so on success that same
				// instance, now updated, is kept.
				_payment = PaymentsService.Mapper.Update(ref res) ? payment : null;
			}
			if (_payment != null)
				DialogResult = DialogResult.OK;
		}
	}
}
