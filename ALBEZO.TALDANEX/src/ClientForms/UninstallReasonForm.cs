/*
 * Collects an optional name and e-mail plus an uninstall reason, and sends them to the web service
 * through ServerProcessing. Submit starts an asynchronous upload only when the reason is
 * non-empty, and the form is hidden in every case. While an upload is marked in progress, closing
 * is refused and Cancel aborts the request.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Web.Services;
using System.Text;
using ALBEZO.TALDANEX.UIHelper;

namespace ALBEZO.TALDANEX.ClientForms
{
	public class UninstallReasonForm : System.Windows.Forms.Form
	{
		#region Define controls
		private ALBEZO.TALDANEX.UIHelper.ServerProcessing _sp;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnSubmit;
		private System.Windows.Forms.RichTextBox _txtMessage;
		private System.Windows.Forms.Label _lbNotes;
		private System.Windows.Forms.Label _lbName;
		private System.Windows.Forms.TextBox _txtName;
		private System.Windows.Forms.TextBox _txtEmail;
		private System.Windows.Forms.Label _lbEmail;
		private System.Windows.Forms.Label _lbMessage;
		#endregion
		/// <summary>
		/// Set when an upload starts; the closing and Cancel handlers both act on it.
		/// </summary>
		private bool _submiting = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public UninstallReasonForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		#region Methods

		private void _btnSend_Click(object sender, System.EventArgs e)
		{
			UninstallReasonInfo uninstallReasonInfo = new UninstallReasonInfo(_txtName.Text, _txtEmail.Text, _txtMessage.Text);

			try
			{
				// An empty or null reason sends nothing, yet the finally block still hides the
				// form.
				if (!string.IsNullOrEmpty(uninstallReasonInfo.Message))
				{
					_btnSubmit.Enabled = false;
					_submiting = true;
					_sp = new ServerProcessing(uninstallReasonInfo);
					_sp.HandleProcessing();
				}
			}
			catch {}
			finally
			{
				this.Visible = false;
			}
		}

		public void ShowForm()
		{
			ShowDialog();
		}

		private void UninstallReasonForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The Cancel button's DialogResult makes it request a close, and this keeps the dialog
			// open while an upload is marked in progress.
			e.Cancel = _submiting;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) ){components.Dispose();}
			base.Dispose( disposing );
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			// _sp is assigned only once a submission starts, so this guard also keeps a null _sp
			// from being used.
			if (_submiting)
			{
				_sp.Cancelprocessing();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UninstallReasonForm));
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnSubmit = new System.Windows.Forms.Button();
			this._txtMessage = new System.Windows.Forms.RichTextBox();
			this._lbNotes = new System.Windows.Forms.Label();
			this._lbName = new System.Windows.Forms.Label();
			this._txtName = new System.Windows.Forms.TextBox();
			this._txtEmail = new System.Windows.Forms.TextBox();
			this._lbEmail = new System.Windows.Forms.Label();
			this._lbMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(356, 290);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _btnSubmit
			// 
			this._btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSubmit.Location = new System.Drawing.Point(275, 290);
			this._btnSubmit.Name = "_btnSubmit";
			this._btnSubmit.Size = new System.Drawing.Size(75, 23);
			this._btnSubmit.TabIndex = 4;
			this._btnSubmit.Text = "Submit";
			this._btnSubmit.UseVisualStyleBackColor = true;
			this._btnSubmit.Click += new System.EventHandler(this._btnSend_Click);
			// 
			// _txtMessage
			// 
			this._txtMessage.Location = new System.Drawing.Point(94, 188);
			this._txtMessage.Name = "_txtMessage";
			this._txtMessage.Size = new System.Drawing.Size(337, 96);
			this._txtMessage.TabIndex = 3;
			this._txtMessage.Text = "";
			// 
			// _lbNotes
			// 
			this._lbNotes.Location = new System.Drawing.Point(13, 13);
			this._lbNotes.Name = "_lbNotes";
			this._lbNotes.Size = new System.Drawing.Size(418, 117);
			this._lbNotes.TabIndex = 3;
			this._lbNotes.Text = resources.GetString("_lbNotes.Text");
			// 
			// _lbName
			// 
			this._lbName.AutoSize = true;
			this._lbName.Location = new System.Drawing.Point(12, 136);
			this._lbName.Name = "_lbName";
			this._lbName.Size = new System.Drawing.Size(61, 13);
			this._lbName.TabIndex = 4;
			this._lbName.Text = "Your name:";
			// 
			// _txtName
			// 
			this._txtName.Location = new System.Drawing.Point(94, 133);
			this._txtName.Name = "_txtName";
			this._txtName.Size = new System.Drawing.Size(188, 20);
			this._txtName.TabIndex = 1;
			// 
			// _txtEmail
			// 
			this._txtEmail.Location = new System.Drawing.Point(94, 160);
			this._txtEmail.Name = "_txtEmail";
			this._txtEmail.Size = new System.Drawing.Size(188, 20);
			this._txtEmail.TabIndex = 2;
			// 
			// _lbEmail
			// 
			this._lbEmail.AutoSize = true;
			this._lbEmail.Location = new System.Drawing.Point(13, 163);
			this._lbEmail.Name = "_lbEmail";
			this._lbEmail.Size = new System.Drawing.Size(38, 13);
			this._lbEmail.TabIndex = 7;
			this._lbEmail.Text = "E-mail:";
			// 
			// _lbMessage
			// 
			this._lbMessage.Location = new System.Drawing.Point(13, 188);
			this._lbMessage.Name = "_lbMessage";
			this._lbMessage.Size = new System.Drawing.Size(75, 70);
			this._lbMessage.TabIndex = 9;
			this._lbMessage.Text = "Why are you uninstalling Easy Time Tracking?";
			// 
			// UninstallReasonForm
			// 
			this.AcceptButton = this._btnSubmit;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(443, 325);
			this.Controls.Add(this._lbMessage);
			this.Controls.Add(this._lbEmail);
			this.Controls.Add(this._txtEmail);
			this.Controls.Add(this._txtName);
			this.Controls.Add(this._lbName);
			this.Controls.Add(this._lbNotes);
			this.Controls.Add(this._txtMessage);
			this.Controls.Add(this._btnSubmit);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UninstallReasonForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Uninstall Survey";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UninstallReasonForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
