namespace ALBEZO.Modules.Timesheet
{
    partial class ApproveTimeLogs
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this._btnApprove = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // _btnApprove
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(205, 205, 205);
            appearance1.BackColor2 = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(180, 180, 180);
            appearance1.BorderColor3DBase = System.Drawing.Color.FromArgb(180, 180, 180);
            this._btnApprove.Appearance = appearance1;
            this._btnApprove.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)3;
            this._btnApprove.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.BackColor = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BorderColor = System.Drawing.Color.Black;
            appearance2.BorderColor3DBase = System.Drawing.Color.Black;
            this._btnApprove.HotTrackAppearance = appearance2;
            this._btnApprove.HotTracking = true;
            this._btnApprove.Location = new System.Drawing.Point(0, 0);
            this._btnApprove.Name = "_btnApprove";
            this._btnApprove.Size = new System.Drawing.Size(61, 22);
            this._btnApprove.TabIndex = 2;
            this._btnApprove.Text = "Approve";
            this.toolTip1.SetToolTip(this._btnApprove, "");
            this._btnApprove.Click += new System.EventHandler(this._btnApprove_Click);
            // 
            // ApproveTimeLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btnApprove);
            this.Name = "ApproveTimeLogs";
            this.Size = new System.Drawing.Size(61, 22);
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraButton _btnApprove;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
