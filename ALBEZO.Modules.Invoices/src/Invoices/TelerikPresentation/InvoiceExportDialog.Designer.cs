namespace ALBEZO.Modules.Invoices.TelerikPresentation
{
    partial class InvoiceExportDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._lbNote = new System.Windows.Forms.Label();
            this._btnCancel = new System.Windows.Forms.Button();
            this._bgWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // _lbNote
            // 
            this._lbNote.AutoSize = true;
            this._lbNote.Location = new System.Drawing.Point(66, 14);
            this._lbNote.Name = "_lbNote";
            this._lbNote.Size = new System.Drawing.Size(70, 13);
            this._lbNote.TabIndex = 0;
            this._lbNote.Text = "Please wait...";
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(61, 35);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _bgWorker
            // 
            this._bgWorker.WorkerSupportsCancellation = true;
            this._bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._bgWorker_DoWork);
            this._bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._bgWorker_RunWorkerCompleted);
            // 
            // InvoiceExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(215, 64);
            this.ControlBox = false;
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._lbNote);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InvoiceExportDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.Load += new System.EventHandler(this.InvoiceExportDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InvoiceExportDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _lbNote;
        private System.Windows.Forms.Button _btnCancel;
        private System.ComponentModel.BackgroundWorker _bgWorker;
    }
}
