/*
 * Edits one Payment through an InvoicePaymentPane. One public constructor seeds the pane with a
 * new payment for an invoice ID, and the other seeds it with an existing payment. Each constructor
 * wires the OK button to its own handler. Both handlers copy the pane's Payment into _payment and
 * close with DialogResult.OK, and the Payment property exposes that copy. Nothing is saved to
 * storage here.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using ALBEZO.Modules.Controls;

namespace ALBEZO.Modules.Forms
{
	public class InvoicePaymentForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Backs the Payment property and is assigned only by the two OK handlers.
		/// </summary>
		private Payment _payment = null;

		private System.ComponentModel.IContainer components = null;

		private InvoicePaymentPane _paymentPane;
		private Button _btnCancel;
		private Button _btnOK;

		/// <summary>
		/// Shared setup only. The public constructors decide between add and save mode.
		/// </summary>
		private InvoicePaymentForm()
		{
			InitializeComponent();

			Globalizator.Translate(this);
		}

		public InvoicePaymentForm(int invoiceID)
			: this()
		{
			this.Text = GetString("FormCaptionNew");
			this._btnOK.Text = GetString("AddPayment");
			this._btnOK.Click += new EventHandler(_btnOK_Add);

			// New payments start dated now, with amount 0 and empty notes.
			_paymentPane.Payment = new Payment(invoiceID, DateTime.Now, 0M, "");
		}

		public InvoicePaymentForm(Payment payment)
			: this()
		{
			this.Text = GetString("FormCaptionEdit");
			this._btnOK.Text = GetString("SavePayment");
			this._btnOK.Click += new EventHandler(_btnOK_Save);

			_paymentPane.Payment = payment;
		}

        static string GetString(string name)
        {
            return Globalizator.GetString(typeof(InvoicePaymentForm), name);
        }

		#region EventHandlers
        private void _btnOK_Add(object sender, EventArgs e)
        {
			// The designer gives _btnOK DialogResult.OK, and that would close the form on its own.
			// Resetting it keeps the dialog open unless the pane returns a payment.
			this.DialogResult = DialogResult.None;

			// The pane's getter is read here and again below, and the inner null check guards the
			// second read.
			if (_paymentPane.Payment != null)
			{
				_payment = _paymentPane.Payment;
				if (_payment != null)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}

		/// <summary>
		/// Runs the same steps as _btnOK_Add. The two modes differ only in the caption, the button
		/// text and the payment handed to the pane.
		/// </summary>
		private void _btnOK_Save(object sender, EventArgs e)
        {
			this.DialogResult = DialogResult.None;

			if (_paymentPane.Payment != null)
			{
				_payment = _paymentPane.Payment;
				if (_payment != null)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}
		#endregion

		/// <summary>
		/// Null until OK succeeds. It stays null after Cancel.
		/// </summary>
		public Payment Payment { get { return _payment; } }


		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._paymentPane = new ALBEZO.Modules.Controls.InvoicePaymentPane();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(310, 156);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(229, 156);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _paymentPane
			// 
			this._paymentPane.InvoiceID = 0;
			this._paymentPane.Location = new System.Drawing.Point(12, 12);
			this._paymentPane.Name = "_paymentPane";
			this._paymentPane.Size = new System.Drawing.Size(373, 134);
			this._paymentPane.TabIndex = 1;
			// 
			// InvoicePaymentForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(397, 191);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._paymentPane);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InvoicePaymentForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Payment";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
