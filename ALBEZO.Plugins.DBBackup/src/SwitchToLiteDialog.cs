/*
 * A fixed-size notice whose message carries the switch date; OK and Cancel set the dialog result,
 * and Enter and Esc press them as the form's accept and cancel buttons.
 */
using System;
using System.Windows.Forms;

using ALBEZO.Common;
using ALBEZO.Localization;

namespace ALBEZO.Plugins
{
	/// <summary>
	/// Asked before a database whose trial is over is restored or imported without a licence:
	/// from the given date the program works as the Lite edition with it. OK goes on, Cancel
	/// keeps the current database.
	/// </summary>
	public class SwitchToLiteDialog : Form
	{
		private Label _lbMessage;
		private Button _btnOk;
		private Button _btnCancel;

		public SwitchToLiteDialog(DateTime switchDate)
		{
			InitializeComponent();
			Text = ApplicationInfo.ALBEZO;
			// The localized message gets the switch date as its first format argument, in the
			// current culture's short date form.
			_lbMessage.Text = string.Format(GetString("Message"), switchDate.ToShortDateString());
			_btnOk.Text = GetString("btnOk");
			_btnCancel.Text = GetString("btnCancel");
		}

		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(SwitchToLiteDialog), name);
		}

		private void InitializeComponent()
		{
			this._lbMessage = new System.Windows.Forms.Label();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lbMessage
			// 
			this._lbMessage.Location = new System.Drawing.Point(16, 16);
			this._lbMessage.Name = "_lbMessage";
			this._lbMessage.Size = new System.Drawing.Size(368, 64);
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(216, 88);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(80, 24);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(304, 88);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(80, 24);
			// 
			// SwitchToLiteDialog
			// 
			this.AcceptButton = this._btnOk;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 128);
			this.Controls.Add(this._lbMessage);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SwitchToLiteDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
