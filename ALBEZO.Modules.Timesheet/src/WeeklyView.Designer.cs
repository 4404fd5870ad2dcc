namespace ALBEZO.Modules.Timesheet
{
    partial class WeeklyView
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this._utcWeeks = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this._utcWeeks)).BeginInit();
            this._utcWeeks.SuspendLayout();
            this.SuspendLayout();
            // 
            // _utcWeeks
            // 
            this._utcWeeks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.FontData.UnderlineAsString = "True";
            appearance1.ForeColor = System.Drawing.Color.DimGray;
            this._utcWeeks.Appearance = appearance1;
            this._utcWeeks.Controls.Add(this.ultraTabSharedControlsPage1);
            this._utcWeeks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._utcWeeks.Location = new System.Drawing.Point(0, 0);
            this._utcWeeks.Name = "_utcWeeks";
            appearance2.FontData.BoldAsString = "True";
            appearance2.FontData.UnderlineAsString = "False";
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._utcWeeks.SelectedTabAppearance = appearance2;
            this._utcWeeks.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this._utcWeeks.Size = new System.Drawing.Size(553, 19);
            this._utcWeeks.Style = (Infragistics.Win.UltraWinTabControl.UltraTabControlStyle)5;
            this._utcWeeks.TabButtonStyle = (Infragistics.Win.UIElementButtonStyle)9;
            this._utcWeeks.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(0, 19);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(553, 0);
            // 
            // WeeklyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._utcWeeks);
            this.Name = "WeeklyView";
            this.Size = new System.Drawing.Size(553, 25);
            ((System.ComponentModel.ISupportInitialize)(this._utcWeeks)).EndInit();
            this._utcWeeks.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Infragistics.Win.UltraWinTabControl.UltraTabControl _utcWeeks;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    }
}
