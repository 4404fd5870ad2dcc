/*
 * Shows invoices in a grid under a panel with a filter box and a billing-summary box. On show,
 * Activate loads every invoice, turns any stored prepayment on an invoice with no payments into a
 * real payment, fills the grid, rebuilds the customer filter and applies the current filter. After
 * that, events drive the view. A filter change re-filters the grid. A grid change recomputes the
 * billing totals and rebuilds the customer list. On deactivation, settings are saved and the grid
 * layout is copied into the settings object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Localization;
using ALBEZO.Modules.Invoices.Controls;
using ALBEZO.Controls.Filters;
using System.Collections;


namespace ALBEZO.Modules.Invoices
{
	internal class InvoiceView : Rensatix.Windows.UI.Framework.SinglepaneView, IInvoiceListUpdate, ALBEZO.Controls.IUpdateViewActions
	{

#region Controls declarations

        private Panel _contentPanel;
        private Button _btnCreateIvoice;
		private LineOnBillingInfo _billLineTaxes, _billLineBalanceDue, _billLineTotalPaid, _billLineTotal;
		private ALBEZO.Controls.GroupBoxPatch _gbBillingInfo;
        private ALBEZO.Controls.GroupBoxPatch _gbInvFilter;
        private ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo _billLineTotalInvoiced;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SinglepaneView_Toolbars_Dock_Area_Bottom;

        private InvoiceGrid _invoiceGrid;
        private System.Windows.Forms.ToolTip _toolTip;
        private TableLayoutPanel _tlContent;
        private TableLayoutPanel _tlBillingInfo;   
        private InvoiceListFilter _invoiceListFilter;
#endregion





		/// <summary>
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Invoice list loaded by the most recent Activate and passed to the grid; stays null until
		/// the view is first activated.
		/// </summary>
		private List<Invoice> _invoices = null;
		private IUpdateActions _updateViewActions = null;

		/// <summary>
		/// The filter values are set up before FilterValueChanged is subscribed, and grid settings
		/// are loaded before InvoiceGridChanged is subscribed, so the handlers are attached only
		/// once setup is done.
		/// </summary>
		public InvoiceView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Caption = InvoiceView.GetString("CaptionText");
			ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
			
            _toolTip.SetToolTip(_btnCreateIvoice, InvoiceView.GetString("CreateInvoicesTooltip"));

            this.UpdateViewActions = new InvoiceViewUpdateActions();

            _invoiceListFilter.DateRangeFilter = new InvoiceDateRangeFilterValue();
            _invoiceListFilter.CustomerFilter = new CustomerFilterValue();
            _invoiceListFilter.FilterValueChanged += new EventHandler<EventArgs>(_invoiceListFilter_FilterValueChanged);

            _invoiceGrid.LoadGridSettings(ALBEZO.Modules.Invoices.Properties.Settings.Default.InvoiceViewInvoiceGridSettings);            
            _invoiceGrid.InvoiceGridChanged += new EventHandler<EventArgs>(_invoiceGrid_InvoiceGridChanged);
		}
        public void ResolveExpensesModuleDependency()
        {
            this._invoiceGrid.DisableExpensesModuleDependency();
        }

        /// <summary>
        /// Builds a new grid filter from the filter control's current customer and period
        /// selections each time either of them changes.
        /// </summary>
        void _invoiceListFilter_FilterValueChanged(object sender, EventArgs e)
        {
            this._invoiceGrid.ApplyFilter(GetDefaultFilter());
        }
        /// <summary>
        /// Totals are computed from InvoiceSourceView, while the customer list is rebuilt from
        /// InvoiceSource.
        /// </summary>
        void _invoiceGrid_InvoiceGridChanged(object sender, EventArgs e)
        {
            UpdateBillingInfo(_invoiceGrid.InvoiceSourceView);
            CustomerFilterInit(_invoiceGrid.InvoiceSource);
        }

        
        /// <summary>
        /// True only when there are no payments and the prepayment is nonzero. Prepayment 50 with
        /// no payments gives true; prepayment 0, or any payment present, gives false. Negative
        /// prepayments also count.
        /// </summary>
        private static bool IsInvoiceIncorrectByPayments(Invoice invoice)
        {
            return invoice.InvoicePayments.Count == 0 && invoice.MetaData.Prepayment != 0;
        }

		/// <summary>
		/// Looks up strings keyed by this view's type, so the resource names must exist for
		/// InvoiceView.
		/// </summary>
		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(InvoiceView), name);
		}

        

            


		#region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool button1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_PDF");
            Infragistics.Win.UltraWinToolbars.ButtonTool button3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_TIFF");
            Infragistics.Win.UltraWinToolbars.ButtonTool button2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_Web");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_PDF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_TIFF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send_Web");
            this._contentPanel = new System.Windows.Forms.Panel();
            this._tlContent = new System.Windows.Forms.TableLayoutPanel();
            this._gbInvFilter = new ALBEZO.Controls.GroupBoxPatch();
            this._invoiceListFilter = new ALBEZO.Modules.Invoices.Controls.InvoiceListFilter();
            this._btnCreateIvoice = new System.Windows.Forms.Button();
            this._gbBillingInfo = new ALBEZO.Controls.GroupBoxPatch();
            this._tlBillingInfo = new System.Windows.Forms.TableLayoutPanel();
            this._billLineTotalInvoiced = new ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo();
            this._billLineBalanceDue = new ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo();
            this._billLineTotal = new ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo();
            this._billLineTotalPaid = new ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo();
            this._billLineTaxes = new ALBEZO.Modules.Invoices.Controls.LineOnBillingInfo();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._SinglepaneView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SinglepaneView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SinglepaneView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SinglepaneView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._invoiceGrid = new ALBEZO.Modules.InvoiceGrid();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._contentPanel.SuspendLayout();
            this._tlContent.SuspendLayout();
            this._gbInvFilter.SuspendLayout();
            this._gbBillingInfo.SuspendLayout();
            this._tlBillingInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _contentPanel
            // 
            this._contentPanel.AutoSize = true;
            this._contentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._contentPanel.Controls.Add(this._tlContent);
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._contentPanel.Location = new System.Drawing.Point(0, 0);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Size = new System.Drawing.Size(909, 175);
            this._contentPanel.TabIndex = 1;
            // 
            // _tlContent
            // 
            this._tlContent.AutoSize = true;
            this._tlContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tlContent.ColumnCount = 2;
            this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlContent.Controls.Add(this._gbInvFilter, 0, 1);
            this._tlContent.Controls.Add(this._btnCreateIvoice, 0, 0);
            this._tlContent.Controls.Add(this._gbBillingInfo, 1, 1);
            this._tlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlContent.Location = new System.Drawing.Point(0, 0);
            this._tlContent.Name = "_tlContent";
            this._tlContent.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tlContent.RowCount = 2;
            this._tlContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlContent.Size = new System.Drawing.Size(909, 175);
            this._tlContent.TabIndex = 5;
            // 
            // _gbInvFilter
            // 
            this._gbInvFilter.AutoSize = true;
            this._gbInvFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._gbInvFilter.Controls.Add(this._invoiceListFilter);
            this._gbInvFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbInvFilter.Location = new System.Drawing.Point(13, 39);
            this._gbInvFilter.Name = "_gbInvFilter";
            this._gbInvFilter.Size = new System.Drawing.Size(232, 133);
            this._gbInvFilter.TabIndex = 2;
            this._gbInvFilter.TabStop = false;
            this._gbInvFilter.Text = "Filter";
            // 
            // _invoiceListFilter
            // 
            this._invoiceListFilter.AutoSize = true;
            this._invoiceListFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._invoiceListFilter.BackColor = System.Drawing.Color.Transparent;
            this._invoiceListFilter.Location = new System.Drawing.Point(3, 14);
            this._invoiceListFilter.Name = "_invoiceListFilter";
            this._invoiceListFilter.Size = new System.Drawing.Size(223, 113);
            this._invoiceListFilter.TabIndex = 3;
            // 
            // _btnCreateIvoice
            // 
            this._btnCreateIvoice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._btnCreateIvoice.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.PlusBig;
            this._btnCreateIvoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCreateIvoice.Location = new System.Drawing.Point(13, 8);
            this._btnCreateIvoice.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this._btnCreateIvoice.Name = "_btnCreateIvoice";
            this._btnCreateIvoice.Size = new System.Drawing.Size(110, 25);
            this._btnCreateIvoice.TabIndex = 1;
            this._btnCreateIvoice.Text = "New invoice";
            this._btnCreateIvoice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._btnCreateIvoice.UseVisualStyleBackColor = true;
            this._btnCreateIvoice.Click += new System.EventHandler(this._btnCreateIvoice_Click);
            // 
            // _gbBillingInfo
            // 
            this._gbBillingInfo.AutoSize = true;
            this._gbBillingInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._gbBillingInfo.Controls.Add(this._tlBillingInfo);
            this._gbBillingInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbBillingInfo.Location = new System.Drawing.Point(251, 39);
            this._gbBillingInfo.Name = "_gbBillingInfo";
            this._gbBillingInfo.Size = new System.Drawing.Size(206, 125);
            this._gbBillingInfo.TabIndex = 4;
            this._gbBillingInfo.TabStop = false;
            this._gbBillingInfo.Text = "Billing info";
            // 
            // _tlBillingInfo
            // 
            this._tlBillingInfo.AutoSize = true;
            this._tlBillingInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tlBillingInfo.ColumnCount = 1;
            this._tlBillingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlBillingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlBillingInfo.Controls.Add(this._billLineTotalInvoiced, 0, 0);
            this._tlBillingInfo.Controls.Add(this._billLineBalanceDue, 0, 4);
            this._tlBillingInfo.Controls.Add(this._billLineTotal, 0, 2);
            this._tlBillingInfo.Controls.Add(this._billLineTotalPaid, 0, 3);
            this._tlBillingInfo.Controls.Add(this._billLineTaxes, 0, 1);
            this._tlBillingInfo.Location = new System.Drawing.Point(6, 19);
            this._tlBillingInfo.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this._tlBillingInfo.Name = "_tlBillingInfo";
            this._tlBillingInfo.RowCount = 5;
            this._tlBillingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._tlBillingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._tlBillingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._tlBillingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._tlBillingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._tlBillingInfo.Size = new System.Drawing.Size(191, 100);
            this._tlBillingInfo.TabIndex = 6;
            // 
            // _billLineTotalInvoiced
            // 
            this._billLineTotalInvoiced.AmountValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this._billLineTotalInvoiced.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._billLineTotalInvoiced.AutoSize = true;
            this._billLineTotalInvoiced.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._billLineTotalInvoiced.ItemName = "Total Invoiced:";
            this._billLineTotalInvoiced.LineFontStyle = System.Drawing.FontStyle.Regular;
            this._billLineTotalInvoiced.Location = new System.Drawing.Point(0, 0);
            this._billLineTotalInvoiced.Margin = new System.Windows.Forms.Padding(0);
            this._billLineTotalInvoiced.Name = "_billLineTotalInvoiced";
            this._billLineTotalInvoiced.ShowLine = false;
            this._billLineTotalInvoiced.Size = new System.Drawing.Size(187, 19);
            this._billLineTotalInvoiced.TabIndex = 1;
            this._billLineTotalInvoiced.TabStop = false;
            // 
            // _billLineBalanceDue
            // 
            this._billLineBalanceDue.AmountValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this._billLineBalanceDue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._billLineBalanceDue.AutoSize = true;
            this._billLineBalanceDue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._billLineBalanceDue.ItemName = "Balance Due:";
            this._billLineBalanceDue.LineFontStyle = System.Drawing.FontStyle.Bold;
            this._billLineBalanceDue.Location = new System.Drawing.Point(0, 80);
            this._billLineBalanceDue.Margin = new System.Windows.Forms.Padding(0);
            this._billLineBalanceDue.Name = "_billLineBalanceDue";
            this._billLineBalanceDue.ShowLine = false;
            this._billLineBalanceDue.Size = new System.Drawing.Size(191, 19);
            this._billLineBalanceDue.TabIndex = 5;
            this._billLineBalanceDue.TabStop = false;
            // 
            // _billLineTotal
            // 
            this._billLineTotal.AmountValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this._billLineTotal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._billLineTotal.AutoSize = true;
            this._billLineTotal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._billLineTotal.ItemName = "Total Due:";
            this._billLineTotal.LineFontStyle = System.Drawing.FontStyle.Regular;
            this._billLineTotal.Location = new System.Drawing.Point(0, 40);
            this._billLineTotal.Margin = new System.Windows.Forms.Padding(0);
            this._billLineTotal.Name = "_billLineTotal";
            this._billLineTotal.ShowLine = false;
            this._billLineTotal.Size = new System.Drawing.Size(187, 19);
            this._billLineTotal.TabIndex = 3;
            this._billLineTotal.TabStop = false;
            // 
            // _billLineTotalPaid
            // 
            this._billLineTotalPaid.AmountValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this._billLineTotalPaid.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._billLineTotalPaid.AutoSize = true;
            this._billLineTotalPaid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._billLineTotalPaid.ItemName = "Total Paid:";
            this._billLineTotalPaid.LineFontStyle = System.Drawing.FontStyle.Regular;
            this._billLineTotalPaid.Location = new System.Drawing.Point(0, 60);
            this._billLineTotalPaid.Margin = new System.Windows.Forms.Padding(0);
            this._billLineTotalPaid.Name = "_billLineTotalPaid";
            this._billLineTotalPaid.ShowLine = true;
            this._billLineTotalPaid.Size = new System.Drawing.Size(187, 20);
            this._billLineTotalPaid.TabIndex = 4;
            this._billLineTotalPaid.TabStop = false;
            // 
            // _billLineTaxes
            // 
            this._billLineTaxes.AmountValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this._billLineTaxes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._billLineTaxes.AutoSize = true;
            this._billLineTaxes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._billLineTaxes.ItemName = "Total Tax:";
            this._billLineTaxes.LineFontStyle = System.Drawing.FontStyle.Regular;
            this._billLineTaxes.Location = new System.Drawing.Point(0, 20);
            this._billLineTaxes.Margin = new System.Windows.Forms.Padding(0);
            this._billLineTaxes.Name = "_billLineTaxes";
            this._billLineTaxes.ShowLine = true;
            this._billLineTaxes.Size = new System.Drawing.Size(187, 20);
            this._billLineTaxes.TabIndex = 2;
            this._billLineTaxes.TabStop = false;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            popupMenu1.SharedProps.Caption = "PopupMenu";
            popupMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            button1,
            button3,
            button2});
            buttonTool1.SharedProps.Caption = "PDF Document";
            buttonTool2.SharedProps.Caption = "TIFF Image";
            buttonTool3.SharedProps.Caption = "Webpage Archive";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenu1,
            buttonTool1,
            buttonTool2,
            buttonTool3});
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Left
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._SinglepaneView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Left.Name = "_SinglepaneView_Toolbars_Dock_Area_Left";
            this._SinglepaneView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 434);
            this._SinglepaneView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Right
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._SinglepaneView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(909, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Right.Name = "_SinglepaneView_Toolbars_Dock_Area_Right";
            this._SinglepaneView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 434);
            this._SinglepaneView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Top
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._SinglepaneView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Top.Name = "_SinglepaneView_Toolbars_Dock_Area_Top";
            this._SinglepaneView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(909, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _SinglepaneView_Toolbars_Dock_Area_Bottom
            // 
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 434);
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.Name = "_SinglepaneView_Toolbars_Dock_Area_Bottom";
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(909, 0);
            this._SinglepaneView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _invoiceGrid
            // 
            this._invoiceGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._invoiceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._invoiceGrid.InvoiceSource = null;
            this._invoiceGrid.Location = new System.Drawing.Point(0, 175);
            this._invoiceGrid.Name = "_invoiceGrid";
            this._invoiceGrid.Size = new System.Drawing.Size(909, 259);
            this._invoiceGrid.TabIndex = 10;
            // 
            // InvoiceView
            // 
            this.Controls.Add(this._invoiceGrid);
            this.Controls.Add(this._contentPanel);
            this.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._SinglepaneView_Toolbars_Dock_Area_Bottom);
            this.Name = "InvoiceView";
            this.Size = new System.Drawing.Size(909, 434);
            this._contentPanel.ResumeLayout(false);
            this._contentPanel.PerformLayout();
            this._tlContent.ResumeLayout(false);
            this._tlContent.PerformLayout();
            this._gbInvFilter.ResumeLayout(false);
            this._gbInvFilter.PerformLayout();
            this._gbBillingInfo.ResumeLayout(false);
            this._gbBillingInfo.PerformLayout();
            this._tlBillingInfo.ResumeLayout(false);
            this._tlBillingInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private void _btnCreateIvoice_Click(object sender, EventArgs e)
        {
            this._invoiceGrid.CreateNewInvoice();
        }

        /// <summary>
        /// Returns the customers from the service list (fetched with argument true) that appear on
        /// at least one invoice, in the service list's order. A null list gives an empty result
        /// without calling the service. Each customer is matched by CustomerID against every
        /// invoice.
        /// </summary>
        private List<Customer> GetAvaliableCustomers(List<Invoice> invoices)
        {
            List<Customer> res = new List<Customer>();
            if (invoices != null)
            {
                ArrayList allCustomers = CustomerService.GetAllCustomers(true);

                foreach (Customer customer in allCustomers)
                {
                    if (invoices.Exists(invoice => invoice.Customer.CustomerID == customer.CustomerID))
                    {
                        res.Add(customer);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// One-time data migration run on every Activate. Each flagged invoice gets a Payment dated
        /// now for its prepayment amount, then its prepayment is set to 0 and the invoice is saved.
        /// For example, prepayment 100 with no payments becomes one payment of 100 and prepayment
        /// 0. Once migrated, an invoice no longer matches IsInvoiceIncorrectByPayments, so it is
        /// not migrated again. The splash and the message box appear only when at least one invoice
        /// is flagged. The argument must not be null.
        /// </summary>
        private void InvoiceUpgrade(List<Invoice> allInvoices)
        {
            List<Invoice> incorrectInvoices = new List<Invoice>(allInvoices.FindAll(IsInvoiceIncorrectByPayments));

            if (incorrectInvoices.Count > 0)
            {                
                BusySplash.Show("Upgrading invoices... Please, wait");
                incorrectInvoices.ForEach(delegate(Invoice incorrectInvoice)
                {
                    incorrectInvoice.InvoicePayments.Add(new Payment(incorrectInvoice.InvoiceID, DateTime.Now, incorrectInvoice.MetaData.Prepayment, ""));
                    incorrectInvoice.MetaData.Prepayment = 0;
                    InvoiceService.SaveInvoice(incorrectInvoice);
                });
                
                BusySplash.Hide();

                MessageBox.Show(InvoiceView.GetString("InvoicesUpgrading"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Order matters. The migration runs before UpdateGrid so the grid shows the new payments.
        /// The customer filter is rebuilt before ApplyFilter so GetDefaultFilter reads a selection
        /// that exists in the new list.
        /// </summary>
        public override void Activate()
        {
            this._invoices = InvoiceService.GetAllInvoices();
            this.InvoiceUpgrade(this._invoices);
            this._invoiceGrid.UpdateGrid(this._invoices);
            this.CustomerFilterInit(this._invoices);
            this._invoiceListFilter.UpdateFromToControls();
            this._invoiceGrid.ApplyFilter(GetDefaultFilter());
            base.Activate();
        }

        /// <summary>
        /// CustomerId stays null when no customer is selected; otherwise it takes the selected
        /// customer's ID. Period comes from the filter control.
        /// </summary>
        private ALBEZO.Modules.InvoiceGrid.InvoiceGridFilter GetDefaultFilter()
        {
            InvoiceGrid.InvoiceGridFilter filter = new ALBEZO.Modules.InvoiceGrid.InvoiceGridFilter();
            filter.CustomerId = null;
            if (_invoiceListFilter.CustomerFilter.SelectedValue != null)
            {
                filter.CustomerId = _invoiceListFilter.CustomerFilter.SelectedValue.CustomerID;
            }

            filter.Period = _invoiceListFilter.GetSelectedPeriod();
            return filter;
        }
        
        /// <summary>
        /// Replaces the whole CustomerFilter value. The previous selection is kept only if a
        /// customer with the same ID is still in the new list. For example, if customer 7 was
        /// selected and no remaining invoice belongs to 7, the selection becomes null.
        /// </summary>
        private void CustomerFilterInit(List<Invoice> invoices)
        {
            List<Customer> customers = new List<Customer>();

            foreach (Customer customer in GetAvaliableCustomers(invoices))
            {
                customers.Add(customer);
            }
            
            Customer currentCustomer = null;
            if (_invoiceListFilter.CustomerFilter.SelectedValue != null)
            {
                currentCustomer = customers.Find(customer => customer.CustomerID == _invoiceListFilter.CustomerFilter.SelectedValue.CustomerID);
            }

            _invoiceListFilter.CustomerFilter = new CustomerFilterValue {Values = customers, SelectedValue = currentCustomer};
        }

        /// <summary>
        /// Shows the company info dialog modally, only when the settings flag is on.
        /// </summary>
        private void ShowCompanyInfoForm()
        {
            if (ALBEZO.Modules.Invoices.Properties.Settings.Default.ShowCompanuInfoAtActiovation)
            {
                Forms.CompanyInfoForm f = new Invoices.Forms.CompanyInfoForm();
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Unboxing cast: an action that is not an Actions value throws InvalidCastException.
        /// </summary>
        public override void PerformAction(object action)
        {
            Actions a = (Actions)action;

            switch (a)
            {
                case Actions.NEW_INVOICE:
                    break;
            }
        }
        /// <summary>
        /// Activate runs before the company info dialog opens, so the grid is already loaded behind
        /// it.
        /// </summary>
        public override void OnShow()
        {
            this.Activate();
            this.ShowCompanyInfoForm();
            base.OnShow();
        }

        /// <summary>
        /// SaveSettings writes the settings store before base deactivation. The grid layout is
        /// copied into the in-memory setting afterwards.
        /// </summary>
        public override void Deactivate(ref bool Cancel)
        {
            this.SaveSettings();
            base.Deactivate(ref Cancel);
            ALBEZO.Modules.Invoices.Properties.Settings.Default.InvoiceViewInvoiceGridSettings = _invoiceGrid.SaveGridSetting();
        }

        public override void SaveSettings()
        {
			ALBEZO.Modules.Invoices.Properties.Settings.Default.Save();
            base.SaveSettings();
        }

        /// <summary>
        /// Adds up five figures from each invoice's StaticBilling and puts them into the summary
        /// lines. An empty list shows all zeros. For example, invoices with totals 100 and 50 show
        /// Total Due 150. Total Invoiced is the sum of the subtotals.
        /// </summary>
        private void UpdateBillingInfo(List<Invoice> invoices)
        {
            decimal totalInvoiced = 0;
            decimal totalTaxes = 0;
            decimal total = 0;
            decimal payments = 0;
            decimal balanceDue = 0;
            foreach (Invoice invoice in invoices)
            {
                totalTaxes += invoice.StaticBilling.GetTaxes();
                total += invoice.StaticBilling.GetTotal();
                payments += invoice.StaticBilling.GetPayments();
                balanceDue += invoice.StaticBilling.GetBalanceDue();

                totalInvoiced += invoice.StaticBilling.GetSubTotal();
            }
            _billLineTotalInvoiced.AmountValue = totalInvoiced;
            _billLineTaxes.AmountValue = totalTaxes;
            _billLineTotal.AmountValue = total;
            _billLineTotalPaid.AmountValue = payments;
            _billLineBalanceDue.AmountValue = balanceDue;
        }

		#region IUpdateViewList Members

			public void UpdateEnityList()
			{
			}

		#endregion

        #region IUpdateViewActions Members

        /// <summary>
        /// Set once in the constructor; the private setter stops outside code from replacing it.
        /// </summary>
        public IUpdateActions UpdateViewActions
        {
            get { return _updateViewActions; }
            private set { _updateViewActions = value; }
        }

        #endregion

        /// <summary>
        /// Simple action.
        /// </summary>
        private class InvoiceViewUpdateActions : IUpdateActions
        {
            #region IUpdateActions Members

            /// <summary>
            /// Does nothing.
            /// </summary>
            public void UpdateActions()
            {
            }

            #endregion
        }



	}
}
