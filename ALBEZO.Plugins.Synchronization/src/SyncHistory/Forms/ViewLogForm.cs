/*
 * Dialog that shows one synchronization log's text in a non-wrapping rich text box, with the
 * window title set to the log's time. It can be built from a SyncLog or from raw text and a
 * timestamp.
 */
namespace ALBEZO.Plugins.Synchronization.SyncHistory.Forms
{
    using System;
    using System.Windows.Forms;

    using ALBEZO.BusinessLogic.Entities;

    public class ViewLogForm : Form
    {
        private System.Windows.Forms.RichTextBox _txtLog;
        private System.Windows.Forms.Button _btnOk;

        private System.ComponentModel.IContainer components = null;

        public ViewLogForm(SyncLog syncLog)
        {
            // Must run first: it sets the title to "Synchronization Log", which the next line
            // replaces with the log's time.
            InitializeComponent();
            this.Text = syncLog.EntryTime.ToLongTimeString();
            this._txtLog.Text = syncLog.Log;
        }

        /// <summary>
        /// Lets callers show log text that is not held in a SyncLog entity.
        /// </summary>
        public ViewLogForm(string log, DateTime logTime)
        {
            InitializeComponent();
            this.Text = logTime.ToLongTimeString();
            this._txtLog.Text = log;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._txtLog = new System.Windows.Forms.RichTextBox();
            this._btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _txtLog
            // 
            this._txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtLog.Location = new System.Drawing.Point(12, 12);
            this._txtLog.Name = "_txtLog";
            this._txtLog.Size = new System.Drawing.Size(367, 227);
            this._txtLog.TabIndex = 0;
            this._txtLog.Text = "";
            this._txtLog.WordWrap = false;
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Location = new System.Drawing.Point(304, 245);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            // 
            // ViewLogForm
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 280);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._txtLog);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewLogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Synchronization Log";
            this.ResumeLayout(false);
        }
    }
}
