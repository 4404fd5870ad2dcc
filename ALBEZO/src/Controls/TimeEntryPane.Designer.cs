namespace ALBEZO.Controls
{
    partial class TimeEntryPane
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._entityPane = new ALBEZO.Controls.EntityPane();
            this._panelShowTimerWnd = new System.Windows.Forms.Panel();
            this._chbShowTimeWnd = new System.Windows.Forms.CheckBox();
            this._lbShowTimerWnd = new System.Windows.Forms.Label();
            this._panelFavoriteTask = new System.Windows.Forms.Panel();
            this._lbFavoriteTask = new System.Windows.Forms.Label();
            this._chbFavoriteTask = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._panelDuration = new System.Windows.Forms.Panel();
            this._lbDuration = new System.Windows.Forms.Label();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._lbTo = new System.Windows.Forms.Label();
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._lbFrom = new System.Windows.Forms.Label();
            this._flowLayoutPanel.SuspendLayout();
            this._panelShowTimerWnd.SuspendLayout();
            this._panelFavoriteTask.SuspendLayout();
            this.SuspendLayout();
            // 
            // _flowLayoutPanel
            // 
            this._flowLayoutPanel.AutoSize = true;
            this._flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._flowLayoutPanel.Controls.Add(this._entityPane);
            this._flowLayoutPanel.Controls.Add(this._panelShowTimerWnd);
            this._flowLayoutPanel.Controls.Add(this._panelFavoriteTask);
            this._flowLayoutPanel.Controls.Add(this._panelDuration);
            this._flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flowLayoutPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._flowLayoutPanel.Name = "_flowLayoutPanel";
            this._flowLayoutPanel.Size = new System.Drawing.Size(404, 387);
            this._flowLayoutPanel.TabIndex = 1;
            // 
            // _entityPane
            // 
            this._entityPane.AddButtonsVisible = true;
            this._entityPane.AutoSize = true;
            this._entityPane.Billable = false;
            this._entityPane.BillableVisible = true;
            this._entityPane.CustomerEnabled = true;
            this._entityPane.CustomerVisible = true;
            this._entityPane.Description = "";
            this._entityPane.EntryDate = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day, 0, 0, 0, 0);
            this._entityPane.EntryDateEnabled = true;
            this._entityPane.EntryDateVisible = true;
            this._entityPane.Location = new System.Drawing.Point(3, 3);
            this._entityPane.Name = "_entityPane";
            this._entityPane.ProjectEnabled = true;
            this._entityPane.ProjectVisible = true;
            this._entityPane.SelectedCustomer = null;
            this._entityPane.SelectedProject = null;
            this._entityPane.SelectedTask = null;
            this._entityPane.Size = new System.Drawing.Size(398, 281);
            this._entityPane.TabIndex = 0;
            this._entityPane.TaskEnabled = true;
            this._entityPane.TaskVisible = true;
            this._entityPane.TaskChanged += new ALBEZO.Controls.EntityPane.TaskChangedEventHandler(this._addEntityPane_TaskChanged);
            // 
            // _panelShowTimerWnd
            // 
            this._panelShowTimerWnd.Controls.Add(this._chbShowTimeWnd);
            this._panelShowTimerWnd.Controls.Add(this._lbShowTimerWnd);
            this._panelShowTimerWnd.Location = new System.Drawing.Point(3, 290);
            this._panelShowTimerWnd.Name = "_panelShowTimerWnd";
            this._panelShowTimerWnd.Size = new System.Drawing.Size(148, 18);
            this._panelShowTimerWnd.TabIndex = 9;
            // 
            // _chbShowTimeWnd
            // 
            this._chbShowTimeWnd.AutoSize = true;
            this._chbShowTimeWnd.Location = new System.Drawing.Point(116, 2);
            this._chbShowTimeWnd.Name = "_chbShowTimeWnd";
            this._chbShowTimeWnd.Size = new System.Drawing.Size(29, 17);
            this._chbShowTimeWnd.TabIndex = 1;
            this._chbShowTimeWnd.Text = " ";
            this._chbShowTimeWnd.UseVisualStyleBackColor = true;
            this._chbShowTimeWnd.CheckedChanged += new System.EventHandler(this._chbShowTimeWnd_CheckedChanged);
            // 
            // _lbShowTimerWnd
            // 
            this._lbShowTimerWnd.AutoEllipsis = true;
            this._lbShowTimerWnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbShowTimerWnd.Location = new System.Drawing.Point(3, 2);
            this._lbShowTimerWnd.Name = "_lbShowTimerWnd";
            this._lbShowTimerWnd.Size = new System.Drawing.Size(107, 13);
            this._lbShowTimerWnd.TabIndex = 2;
            this._lbShowTimerWnd.Text = "Show timer window";
            // 
            // _panelFavoriteTask
            // 
            this._panelFavoriteTask.Controls.Add(this._lbFavoriteTask);
            this._panelFavoriteTask.Controls.Add(this._chbFavoriteTask);
            this._panelFavoriteTask.Location = new System.Drawing.Point(3, 314);
            this._panelFavoriteTask.Name = "_panelFavoriteTask";
            this._panelFavoriteTask.Size = new System.Drawing.Size(148, 18);
            this._panelFavoriteTask.TabIndex = 10;
            // 
            // _lbFavoriteTask
            // 
            this._lbFavoriteTask.AutoEllipsis = true;
            this._lbFavoriteTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbFavoriteTask.Location = new System.Drawing.Point(3, 2);
            this._lbFavoriteTask.Name = "_lbFavoriteTask";
            this._lbFavoriteTask.Size = new System.Drawing.Size(107, 13);
            this._lbFavoriteTask.TabIndex = 2;
            this._lbFavoriteTask.Text = "Favorite task";
            // 
            // _chbFavoriteTask
            // 
            this._chbFavoriteTask.Location = new System.Drawing.Point(116, 0);
            this._chbFavoriteTask.Name = "_chbFavoriteTask";
            this._chbFavoriteTask.Size = new System.Drawing.Size(29, 20);
            this._chbFavoriteTask.TabIndex = 1;
            this._chbFavoriteTask.Text = " ";
            this._chbFavoriteTask.BeforeCheckStateChanged += new Infragistics.Win.CheckEditor.BeforeCheckStateChangedHandler(this._chbFavoriteTask_BeforeCheckStateChanged);
            // 
            // _panelDuration
            // 
            this._panelDuration.Location = new System.Drawing.Point(3, 338);
            this._panelDuration.Name = "_panelDuration";
            this._panelDuration.Size = new System.Drawing.Size(398, 46);
            this._panelDuration.TabIndex = 11;
            // 
            // _lbDuration
            // 
            this._lbDuration.AutoEllipsis = true;
            this._lbDuration.Location = new System.Drawing.Point(276, 3);
            this._lbDuration.Name = "_lbDuration";
            this._lbDuration.Size = new System.Drawing.Size(64, 13);
            this._lbDuration.TabIndex = 4;
            this._lbDuration.Text = "Duration";
            // 
            // _dtpTo
            // 
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpTo.Location = new System.Drawing.Point(196, 19);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.ShowUpDown = true;
            this._dtpTo.Size = new System.Drawing.Size(74, 20);
            this._dtpTo.TabIndex = 2;
            // 
            // _lbTo
            // 
            this._lbTo.AutoEllipsis = true;
            this._lbTo.Location = new System.Drawing.Point(193, 3);
            this._lbTo.Name = "_lbTo";
            this._lbTo.Size = new System.Drawing.Size(77, 13);
            this._lbTo.TabIndex = 2;
            this._lbTo.Text = "To";
            // 
            // _dtpFrom
            // 
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpFrom.Location = new System.Drawing.Point(113, 19);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.ShowUpDown = true;
            this._dtpFrom.Size = new System.Drawing.Size(74, 20);
            this._dtpFrom.TabIndex = 1;
            // 
            // _lbFrom
            // 
            this._lbFrom.AutoEllipsis = true;
            this._lbFrom.Location = new System.Drawing.Point(110, 3);
            this._lbFrom.Name = "_lbFrom";
            this._lbFrom.Size = new System.Drawing.Size(77, 13);
            this._lbFrom.TabIndex = 0;
            this._lbFrom.Text = "From";
            // 
            // TimeEntryPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this._flowLayoutPanel);
            this.Name = "TimeEntryPane";
            this.Size = new System.Drawing.Size(407, 390);
            this.Load += new System.EventHandler(this.TimeEntryPane_Load);
            this._flowLayoutPanel.ResumeLayout(false);
            this._flowLayoutPanel.PerformLayout();
            this._panelShowTimerWnd.ResumeLayout(false);
            this._panelShowTimerWnd.PerformLayout();
            this._panelFavoriteTask.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ALBEZO.Controls.EntityPane _entityPane;
        private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanel;
        private System.Windows.Forms.Panel _panelShowTimerWnd;
        private System.Windows.Forms.CheckBox _chbShowTimeWnd;
        private System.Windows.Forms.Label _lbShowTimerWnd;
        private System.Windows.Forms.Panel _panelFavoriteTask;
        private System.Windows.Forms.Label _lbFavoriteTask;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _chbFavoriteTask;
        private System.Windows.Forms.Panel _panelDuration;
        private System.Windows.Forms.DateTimePicker _dtpFrom;
        private System.Windows.Forms.Label _lbFrom;
        private System.Windows.Forms.Label _lbDuration;
        private System.Windows.Forms.DateTimePicker _dtpTo;
        private System.Windows.Forms.Label _lbTo;
    }
}
