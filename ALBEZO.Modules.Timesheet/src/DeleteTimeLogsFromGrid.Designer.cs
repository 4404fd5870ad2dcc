namespace ALBEZO.Modules.Timesheet
{
    partial class DeleteTimeLogsFromGrid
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
            this._btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // _btnDelete
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(205, 205, 205);
            appearance1.BackColor2 = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(180, 180, 180);
            appearance1.BorderColor3DBase = System.Drawing.Color.FromArgb(180, 180, 180);
            this._btnDelete.Appearance = appearance1;
            this._btnDelete.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)3;
            this._btnDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.BackColor = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BorderColor = System.Drawing.Color.Black;
            appearance2.BorderColor3DBase = System.Drawing.Color.Black;
            this._btnDelete.HotTrackAppearance = appearance2;
            this._btnDelete.HotTracking = true;
            this._btnDelete.Location = new System.Drawing.Point(0, 0);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(61, 22);
            this._btnDelete.TabIndex = 1;
            this._btnDelete.Text = "Delete";
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // DeleteTimeLogsFromGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btnDelete);
            this.Name = "DeleteTimeLogsFromGrid";
            this.Size = new System.Drawing.Size(61, 22);
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraButton _btnDelete;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
