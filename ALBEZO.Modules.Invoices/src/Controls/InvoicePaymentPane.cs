/*
 * Edits one payment's date, amount and notes. The Payment setter loads a payment into the controls
 * and keeps it. The getter parses the amount; when it is not a number above zero, it shows an
 * error box and returns null. Otherwise it writes the date, amount, notes and InvoiceID into the
 * kept payment, or into a new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Controls
{
	/// <summary>
	/// The fields of one payment: date, amount and notes. Payment gives a payment built from them,
	/// or null (after a message) when the amount is not a number above zero.
	/// </summary>
	public class InvoicePaymentPane : UserControl
	{
		private readonly Label _lblDate = new Label();
		private readonly Label _lblAmount = new Label();
		private readonly Label _lblNotes = new Label();
		private readonly DateTimePicker _dtpDate = new DateTimePicker();
		private readonly TextBox _txtAmount = new TextBox();
		private readonly TextBox _txtNotes = new TextBox();
		private Payment _payment;

		public InvoicePaymentPane()
		{
			_lblDate.Name = "_lblDate";
			_lblAmount.Name = "_lblAmount";
			_lblNotes.Name = "_lblNotes";
			_lblDate.Text = GetString("Date");
			_lblAmount.Text = GetString("Amount");
			_lblNotes.Text = GetString("Notes");
			_lblDate.SetBounds(3, 6, 80, 20);
			_lblAmount.SetBounds(3, 34, 80, 20);
			_lblNotes.SetBounds(3, 62, 80, 20);
			_dtpDate.Format = DateTimePickerFormat.Short;
			_dtpDate.SetBounds(90, 3, 120, 20);
			_txtAmount.Name = "_txtAmount";
			_txtAmount.SetBounds(90, 31, 120, 20);
			_txtNotes.Name = "_txtNotes";
			_txtNotes.Multiline = true;
			_txtNotes.SetBounds(90, 59, 270, 60);
			Controls.AddRange(new Control[] { _lblDate, _lblAmount, _lblNotes, _dtpDate, _txtAmount, _txtNotes });
			Size = new Size(373, 134);
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(InvoicePaymentPane), name);
		}

		/// <summary>
		/// Filled by the Payment setter and copied into the payment the getter returns. A caller
		/// can set it before reading Payment to attach the payment to another invoice.
		/// </summary>
		public int InvoiceID { get; set; }

		public Payment Payment
		{
			get
			{
				decimal value;
				// Parsed with the current culture, so "0", "-5" and "abc" all show the message and
				// give null.
				if (!decimal.TryParse(_txtAmount.Text, out value) || value <= 0)
				{
					MessageBox.Show(GetString("WrongAmount"), ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
				Payment payment = _payment ?? new Payment();
				payment.InvoiceID = InvoiceID;
				// Only the day is kept; the picker's time of day is dropped.
				payment.Date = _dtpDate.Value.Date;
				payment.Value = value;
				payment.Notes = _txtNotes.Text;
				return payment;
			}
			set
			{
				_payment = value;
				if (value != null)
				{
					InvoiceID = value.InvoiceID;
					// A payment with no date set shows today instead.
					_dtpDate.Value = value.Date == DateTime.MinValue ? DateTime.Today : value.Date;
					// Two decimals in the current culture, which the getter's TryParse reads back.
					_txtAmount.Text = value.Value.ToString("F2");
					_txtNotes.Text = value.Notes;
				}
			}
		}
	}
}
