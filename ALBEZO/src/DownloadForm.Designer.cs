namespace ALBEZO.GUI
{
    partial class DownloadForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this._lbPathTo = new System.Windows.Forms.Label();
            this._lbDownloading = new System.Windows.Forms.Label();
            this.label_curr_bytes = new System.Windows.Forms.Label();
            this._lbStatusNote = new System.Windows.Forms.Label();
            this._lbStatus = new System.Windows.Forms.Label();
            this.helpLabel1 = new ALBEZO.Controls.HelpLabel();
            this._lbNote = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.Location = new System.Drawing.Point(377, 234);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnOK.Location = new System.Drawing.Point(296, 234);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "Download";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 177);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(440, 12);
            this.progressBar1.TabIndex = 3;
            // 
            // _lbPathTo
            // 
            this._lbPathTo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._lbPathTo.AutoSize = true;
            this._lbPathTo.Location = new System.Drawing.Point(12, 158);
            this._lbPathTo.Name = "_lbPathTo";
            this._lbPathTo.Size = new System.Drawing.Size(73, 13);
            this._lbPathTo.TabIndex = 4;
            this._lbPathTo.Text = "Download to :";
            this._lbPathTo.Visible = false;
            // 
            // _lbDownloading
            // 
            this._lbDownloading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lbDownloading.AutoEllipsis = true;
            this._lbDownloading.Location = new System.Drawing.Point(12, 215);
            this._lbDownloading.Name = "_lbDownloading";
            this._lbDownloading.Size = new System.Drawing.Size(75, 13);
            this._lbDownloading.TabIndex = 5;
            this._lbDownloading.Text = "Downloading:";
            // 
            // label_curr_bytes
            // 
            this.label_curr_bytes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_curr_bytes.Location = new System.Drawing.Point(91, 215);
            this.label_curr_bytes.Name = "label_curr_bytes";
            this.label_curr_bytes.Size = new System.Drawing.Size(143, 13);
            this.label_curr_bytes.TabIndex = 6;
            this.label_curr_bytes.Text = "0 kb of";
            // 
            // _lbStatusNote
            // 
            this._lbStatusNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lbStatusNote.AutoSize = true;
            this._lbStatusNote.Location = new System.Drawing.Point(12, 196);
            this._lbStatusNote.Name = "_lbStatusNote";
            this._lbStatusNote.Size = new System.Drawing.Size(43, 13);
            this._lbStatusNote.TabIndex = 7;
            this._lbStatusNote.Text = "Status :";
            // 
            // _lbStatus
            // 
            this._lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lbStatus.AutoSize = true;
            this._lbStatus.Location = new System.Drawing.Point(91, 196);
            this._lbStatus.Name = "_lbStatus";
            this._lbStatus.Size = new System.Drawing.Size(35, 13);
            this._lbStatus.TabIndex = 8;
            this._lbStatus.Text = "status";
            // 
            // helpLabel1
            // 
            this.helpLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpLabel1.Location = new System.Drawing.Point(12, 12);
            this.helpLabel1.Name = "helpLabel1";
            this.helpLabel1.Size = new System.Drawing.Size(440, 143);
            this.helpLabel1.TabIndex = 0;
            // 
            // _lbNote
            // 
            this._lbNote.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this._lbNote.Location = new System.Drawing.Point(50, 22);
            this._lbNote.Name = "_lbNote";
            this._lbNote.Size = new System.Drawing.Size(389, 124);
            this._lbNote.TabIndex = 9;
            this._lbNote.Text = "The help files for ALBEZO include many topics. Some of them contain images. The befor" +
                "e viewing the help files once for ever 6 months we advice you to download the l" +
                "atest copy of the help files.";
            // 
            // DownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.ClientSize = new System.Drawing.Size(464, 269);
            this.Controls.Add(this._lbNote);
            this.Controls.Add(this._lbStatus);
            this.Controls.Add(this._lbStatusNote);
            this.Controls.Add(this.label_curr_bytes);
            this.Controls.Add(this._lbDownloading);
            this.Controls.Add(this._lbPathTo);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this.helpLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download ALBEZO help";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ALBEZO.Controls.HelpLabel helpLabel1;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label _lbPathTo;
        private System.Windows.Forms.Label _lbDownloading;
        private System.Windows.Forms.Label label_curr_bytes;
        private System.Windows.Forms.Label _lbStatusNote;
        private System.Windows.Forms.Label _lbStatus;
        private System.Windows.Forms.Label _lbNote;



    }
}
