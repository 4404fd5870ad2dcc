namespace ALBEZO.GUI
{
    partial class TimerFormNew
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ALBEZO.Controls.TimeEntryPane addTimeEntryView1;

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
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.addTimeEntryView1 = new ALBEZO.Controls.TimeEntryPane();
            this._lbTimerState = new System.Windows.Forms.Label();
            this._lbInfo = new System.Windows.Forms.Label();
            this.helpLabel1 = new ALBEZO.Controls.HelpLabel();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Location = new System.Drawing.Point(250, 455);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(331, 455);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // addTimeEntryView1
            // 
            this.addTimeEntryView1.EntryMode = ALBEZO.Common.EntryMode.Duration;
            this.addTimeEntryView1.EntryType = ALBEZO.Common.EntryTypes.NewEntry;
            this.addTimeEntryView1.FavoriteTaskCheckBox = true;
            this.addTimeEntryView1.EntityPane.Billable = false;
            this.addTimeEntryView1.Location = new System.Drawing.Point(8, 20);
            this.addTimeEntryView1.Name = "addTimeEntryView1";
            this.addTimeEntryView1.EntityPane.SelectedCustomer = null;
            this.addTimeEntryView1.EntityPane.SelectedProject = null;
            this.addTimeEntryView1.EntityPane.SelectedTask = null;
            this.addTimeEntryView1.ShowTimerBgrWindow = false;
            this.addTimeEntryView1.Size = new System.Drawing.Size(398, 355);
            this.addTimeEntryView1.TabIndex = 0;
            this.addTimeEntryView1.ShowTimerWndChanged+=new ALBEZO.Controls.ShowTimerWndChangedEventHandler(addTimeEntryView1_ShowTimerWndChanged);
            // 
            // _lbTimerState
            // 
            this._lbTimerState.AutoSize = true;
            this._lbTimerState.Location = new System.Drawing.Point(10, 5);
            this._lbTimerState.Name = "_lbTimerState";
            this._lbTimerState.Size = new System.Drawing.Size(107, 13);
            this._lbTimerState.TabIndex = 4;
            this._lbTimerState.Text = "Timer is ready to start";
            // 
            // _lbInfo
            // 
            this._lbInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this._lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbInfo.Location = new System.Drawing.Point(38, 371);
            this._lbInfo.Name = "_lbInfo";
            this._lbInfo.Size = new System.Drawing.Size(360, 72);
            this._lbInfo.TabIndex = 28;
            this._lbInfo.Text = "label1";
            // 
            // helpLabel1
            // 
            this.helpLabel1.Location = new System.Drawing.Point(6, 363);
            this.helpLabel1.Name = "helpLabel1";
            this.helpLabel1.Size = new System.Drawing.Size(400, 88);
            this.helpLabel1.TabIndex = 29;
            // 
            // TimerFormNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.ClientSize = new System.Drawing.Size(417, 490);
            this.ControlBox = false;
            this.Controls.Add(this._lbInfo);
            this.Controls.Add(this.helpLabel1);
            this.Controls.Add(this._lbTimerState);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this.addTimeEntryView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TimerFormNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TimeFormNew";
            this.Load += new System.EventHandler(this.TimerFormNew_Load);
            this.Closed += new System.EventHandler(this.TimerFormNew_Closed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lbTimerState;
        private System.Windows.Forms.Label _lbInfo;
        private ALBEZO.Controls.HelpLabel helpLabel1;
    }
}
