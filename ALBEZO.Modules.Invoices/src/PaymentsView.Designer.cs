namespace ALBEZO.Modules
{
    partial class PaymentsView
    {
        private System.Windows.Forms.GroupBox _gbFilter;
        private ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo _totalPayments;
        private System.Windows.Forms.GroupBox _gbPaymentsInfo;
        private System.Windows.Forms.Panel _actionButtonsPanel;
        private System.Windows.Forms.TableLayoutPanel _tlContent;
        private System.Windows.Forms.Button _btnEditPayment;
        private System.Windows.Forms.Button _btnDeletePayment;
        private System.Windows.Forms.Button _btnAddPayment;
        private ALBEZO.Controls.GroupBoxPatch _gbDayNavigator;
        private System.Windows.Forms.Panel _contentPanel;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._gbFilter = new System.Windows.Forms.GroupBox();
            this._gbPaymentsInfo = new System.Windows.Forms.GroupBox();
            this._actionButtonsPanel = new System.Windows.Forms.Panel();
            this._btnEditPayment = new System.Windows.Forms.Button();
            this._btnDeletePayment = new System.Windows.Forms.Button();
            this._contentPanel = new System.Windows.Forms.Panel();
            this._tlContent = new System.Windows.Forms.TableLayoutPanel();
            this._btnAddPayment = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._dataGrid = new ALBEZO.Controls.Grid.BaseGrid();
            this._totalPayments = new ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo();
            this._gbDayNavigator = new ALBEZO.Controls.GroupBoxPatch();
            this._dayNavigator = new ALBEZO.Modules.Invoices.Controls.DayNavigator();
            this._selectInvoiceNumberPane = new ALBEZO.Modules.Controls.Payments.SelectInvoiceNumberPane();
            this._gbFilter.SuspendLayout();
            this._gbPaymentsInfo.SuspendLayout();
            this._actionButtonsPanel.SuspendLayout();
            this._contentPanel.SuspendLayout();
            this._tlContent.SuspendLayout();
            this._gbDayNavigator.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbFilter
            // 
            this._gbFilter.AutoSize = true;
            this._gbFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._gbFilter.Controls.Add(this._selectInvoiceNumberPane);
            this._gbFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbFilter.Location = new System.Drawing.Point(13, 39);
            this._gbFilter.MinimumSize = new System.Drawing.Size(0, 101);
            this._gbFilter.Name = "_gbFilter";
            this._gbFilter.Size = new System.Drawing.Size(258, 101);
            this._gbFilter.TabIndex = 2;
            this._gbFilter.TabStop = false;
            this._gbFilter.Text = "Filter";
            // 
            // _gbPaymentsInfo
            // 
            this._gbPaymentsInfo.AutoSize = true;
            this._gbPaymentsInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._gbPaymentsInfo.Controls.Add(this._totalPayments);
            this._gbPaymentsInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbPaymentsInfo.Location = new System.Drawing.Point(514, 39);
            this._gbPaymentsInfo.MinimumSize = new System.Drawing.Size(0, 101);
            this._gbPaymentsInfo.Name = "_gbPaymentsInfo";
            this._gbPaymentsInfo.Size = new System.Drawing.Size(199, 101);
            this._gbPaymentsInfo.TabIndex = 4;
            this._gbPaymentsInfo.TabStop = false;
            this._gbPaymentsInfo.Text = "Payments info";
            // 
            // _actionButtonsPanel
            // 
            this._actionButtonsPanel.Controls.Add(this._btnEditPayment);
            this._actionButtonsPanel.Controls.Add(this._btnDeletePayment);
            this._actionButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._actionButtonsPanel.Location = new System.Drawing.Point(0, 143);
            this._actionButtonsPanel.Name = "_actionButtonsPanel";
            this._actionButtonsPanel.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);            
            this._actionButtonsPanel.Size = new System.Drawing.Size(786, 32);
            this._actionButtonsPanel.TabIndex = 8;
            // 
            // _btnEditPayment
            // 
            this._btnEditPayment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this._btnEditPayment.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.edit;
            this._btnEditPayment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnEditPayment.Location = new System.Drawing.Point(13, 6);
            this._btnEditPayment.Name = "_btnEditPayment";
            this._btnEditPayment.Size = new System.Drawing.Size(76, 23);
            this._btnEditPayment.TabIndex = 5;
            this._btnEditPayment.Text = "Edit";
            this._btnEditPayment.UseVisualStyleBackColor = true;
            this._btnEditPayment.Click += new System.EventHandler(this._btnEditPayment_Click);
            // 
            // _btnDeletePayment
            // 
            this._btnDeletePayment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this._btnDeletePayment.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.delete;
            this._btnDeletePayment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnDeletePayment.Location = new System.Drawing.Point(94, 6);
            this._btnDeletePayment.Name = "_btnDeletePayment";
            this._btnDeletePayment.Size = new System.Drawing.Size(68, 23);
            this._btnDeletePayment.TabIndex = 6;
            this._btnDeletePayment.Text = "Delete";
            this._btnDeletePayment.UseVisualStyleBackColor = true;
            this._btnDeletePayment.Click += new System.EventHandler(this._btnDeletePayment_Click);
            // 
            // _contentPanel
            // 
            this._contentPanel.AutoSize = true;
            this._contentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._contentPanel.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this._contentPanel.Controls.Add(this._tlContent);
            this._contentPanel.Controls.Add(this._actionButtonsPanel);
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._contentPanel.Location = new System.Drawing.Point(0, 0);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Size = new System.Drawing.Size(786, 175);
            this._contentPanel.TabIndex = 1;
            // 
            // _tlContent
            // 
            this._tlContent.AutoSize = true;
            this._tlContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tlContent.ColumnCount = 3;
            this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlContent.Controls.Add(this._btnAddPayment, 0, 0);
            this._tlContent.Controls.Add(this._gbPaymentsInfo, 2, 1);
            this._tlContent.Controls.Add(this._gbDayNavigator, 1, 1);
            this._tlContent.Controls.Add(this._gbFilter, 0, 1);
            this._tlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlContent.Location = new System.Drawing.Point(0, 0);
            this._tlContent.Name = "_tlContent";
            this._tlContent.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tlContent.RowCount = 2;
            this._tlContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlContent.Size = new System.Drawing.Size(786, 143);
            this._tlContent.TabIndex = 9;
            // 
            // _btnAddPayment
            // 
            this._btnAddPayment.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.PlusBig;
            this._btnAddPayment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAddPayment.Location = new System.Drawing.Point(13, 8);
            this._btnAddPayment.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this._btnAddPayment.Name = "_btnAddPayment";
            this._btnAddPayment.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._btnAddPayment.Size = new System.Drawing.Size(110, 25);
            this._btnAddPayment.TabIndex = 1;
            this._btnAddPayment.Text = "Add Payment";
            this._btnAddPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAddPayment.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._btnAddPayment.UseVisualStyleBackColor = true;
            this._btnAddPayment.Click += new System.EventHandler(this._btnAddPayment_Click);
            // 
            // _dataGrid
            // 
            this._dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._dataGrid.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            this._dataGrid.DispayEditingState = false;
            this._dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGrid.FixedRows = 1;
            this._dataGrid.GridToolTipActive = true;
            this._dataGrid.Location = new System.Drawing.Point(0, 175);
            this._dataGrid.Name = "_dataGrid";
            this._dataGrid.ShowGridColumnMenuOnRightClick = false;
            this._dataGrid.Size = new System.Drawing.Size(786, 187);
            this._dataGrid.SpecialKeys = SourceGrid3.GridSpecialKeys.Arrows | SourceGrid3.GridSpecialKeys.Tab | SourceGrid3.GridSpecialKeys.PageDownUp | SourceGrid3.GridSpecialKeys.Enter | SourceGrid3.GridSpecialKeys.Escape | SourceGrid3.GridSpecialKeys.Control | SourceGrid3.GridSpecialKeys.Shift;
            this._dataGrid.StyleGrid = null;
            this._dataGrid.TabIndex = 2;
            this._dataGrid.VisibleSelectionColumn = true;
            // 
            // _totalPayments
            // 
            this._totalPayments.AmountValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this._totalPayments.AutoSize = true;
            this._totalPayments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._totalPayments.ItemName = "Total payments:";
            this._totalPayments.LineFontStyle = System.Drawing.FontStyle.Regular;
            this._totalPayments.Location = new System.Drawing.Point(6, 24);
            this._totalPayments.Name = "_totalPayments";
            this._totalPayments.ShowLine = false;
            this._totalPayments.Size = new System.Drawing.Size(187, 19);
            this._totalPayments.TabIndex = 4;
            // 
            // _gbDayNavigator
            // 
            this._gbDayNavigator.AutoSize = true;
            this._gbDayNavigator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._gbDayNavigator.Controls.Add(this._dayNavigator);
            this._gbDayNavigator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbDayNavigator.Location = new System.Drawing.Point(277, 39);
            this._gbDayNavigator.MinimumSize = new System.Drawing.Size(0, 101);
            this._gbDayNavigator.Name = "_gbDayNavigator";
            this._gbDayNavigator.Size = new System.Drawing.Size(231, 101);
            this._gbDayNavigator.TabIndex = 3;
            this._gbDayNavigator.TabStop = false;
            this._gbDayNavigator.Text = "Day navigator";
            // 
            // _dayNavigator
            // 
            this._dayNavigator.AutoSize = true;
            this._dayNavigator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._dayNavigator.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this._dayNavigator.DateRange = ALBEZO.Modules.Invoices.ReportDateRange.AllDates;
            this._dayNavigator.Location = new System.Drawing.Point(6, 24);
            this._dayNavigator.Name = "_dayNavigator";
            this._dayNavigator.Size = new System.Drawing.Size(219, 71);
            this._dayNavigator.TabIndex = 1;
            this._dayNavigator.DateRangeChanged += new ALBEZO.Modules.Invoices.Controls.DayNavigator.DateRangeChangedEventHandler(this._dayNavigator_DateRangeChanged);
            // 
            // _selectInvoiceNumberPane
            // 
            this._selectInvoiceNumberPane.AutoSize = true;
            this._selectInvoiceNumberPane.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._selectInvoiceNumberPane.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this._selectInvoiceNumberPane.Location = new System.Drawing.Point(9, 21);
            this._selectInvoiceNumberPane.Name = "_selectInvoiceNumberPane";
            this._selectInvoiceNumberPane.SelectInvoicePaneMode = ALBEZO.Modules.Controls.Payments.SelectInvoiceNumberPane.PaneMode.Filter; 
            this._selectInvoiceNumberPane.Size = new System.Drawing.Size(243, 53);
            this._selectInvoiceNumberPane.TabIndex = 1;
            this._selectInvoiceNumberPane.CustomerChanged += new System.EventHandler(this.paymentsFilter1_CustomerChanged);
            this._selectInvoiceNumberPane.InvoiceNumberChanged += new System.EventHandler(this.paymentsFilter1_InvoiceNumberChanged);
            // 
            // PaymentsView
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._dataGrid);
            this.Controls.Add(this._contentPanel);
            this.Name = "PaymentsView";
            this.Size = new System.Drawing.Size(786, 362);
            this._gbFilter.ResumeLayout(false);
            this._gbFilter.PerformLayout();
            this._gbPaymentsInfo.ResumeLayout(false);
            this._gbPaymentsInfo.PerformLayout();
            this._actionButtonsPanel.ResumeLayout(false);
            this._contentPanel.ResumeLayout(false);
            this._contentPanel.PerformLayout();
            this._tlContent.ResumeLayout(false);
            this._tlContent.PerformLayout();
            this._gbDayNavigator.ResumeLayout(false);
            this._gbDayNavigator.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ALBEZO.Controls.Grid.BaseGrid _dataGrid;
        private ALBEZO.Modules.Invoices.Controls.DayNavigator _dayNavigator;
        private System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.Payment> _payments;
        private ALBEZO.Modules.Controls.Payments.SelectInvoiceNumberPane _selectInvoiceNumberPane;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
    }
}
