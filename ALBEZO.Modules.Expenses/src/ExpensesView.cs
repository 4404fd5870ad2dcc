/*
 * A Windows Forms view that lists expense entries for a chosen date range in a grid, with a filter
 * panel, a statistics panel and group operations. The constructor builds the controls and wires
 * the log filter and date range filter to an ExpenseSheetPresenter: View loads the rows for a
 * period, and ApplyFilter narrows them. The presenter's TotalChanged event feeds the statistics
 * labels. Activate reloads data only after a deactivation. Deactivate and Persist save pending
 * edits, clear the grid columns and store the grid layout in MainSettings. A counter makes a
 * second Persist call, made right after the first, return the cached result without validating or
 * prompting again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.BaseGrid;
using ALBEZO.Controls.Filters;
using ALBEZO.Controls.Grid;
using ALBEZO.Localization;
using ALBEZO.Modules.Expenses;
using Infragistics.Win;
using Rensatix.Windows.UI.Framework;
using SourceGrid3;
using SourceGrid3.Styles;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Modules
{
	public class ExpensesView : SinglepaneView, IUpdateViewActions
	{
		#region Fields
		/// <summary>
		/// Owns the grid's data; it is created after InitializeComponent because it needs
		/// dataGrid1.
		/// </summary>
		private ExpenseSheetPresenter _expenseSheetPresenter;

		#endregion

		#region Controls
		private Panel _pnFilter;
		private GroupBox gbStatistics;
		private Label lbbDuration;
		private Label _lbBillible;
		private Label lbnDuration;
		private Label _lbNBillable;
		private Label lbDuration;
		private Label _lbTotal;
		private BaseGrid dataGrid1;
		private GroupBoxPatch gbFilter;
		private Button _btnReset;
		private GroupBox gbDayNavigator;
		private Panel _gridButtonPanel;
		private CheckBox _cbSelectAll;
		private DateRangeFilter _dateRangeFilter;
		private LogGridFilter _logGridFilter;
		private GroupOperationButtonPanel _flButtonPanel;

        private LabelDropDownButton _ddbShowHideColumns;
        private TableLayoutPanel _tlContent;
        private TableLayoutPanel _tlFilterContent;
        private TableLayoutPanel _tlStatistics;
		#endregion

		/// <summary>
		/// Set to 1 by a full Persist run; the next Persist call or Deactivate resets it to 0, and
		/// lastPerSistStatus holds the result that the cached call returns.
		/// </summary>
		private int persistCount = 0;
		private bool lastPerSistStatus = false;

		private bool showDialog = true;

		private IUpdateActions _updateViewActions;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Looks up localized strings keyed by this view's type.
		/// </summary>
		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(ExpensesView), name);
		}

		#region constructors
		public ExpensesView()
            : base()
		{
			// Must run first; every later line uses the controls it creates.
			InitializeComponent();

			this.UpdateViewActions = new ExpensesViewUpdateActions();
			
			// Runs before the change handlers are attached and before the presenter exists; had
			// the handlers been attached first, a change event raised here would reach a null
			// presenter.
			this.FilterInit();

			// The user filter shows only for a pro version and an admin user.
			this._logGridFilter.VisibleUserFilter = SecurityManager.IsProVersion() && NavigationHelper.CurrentUser.RoleId == Roles.Admin;
			
			this._logGridFilter.LogGridFilterChanged += new EventHandler<EventArgs>(this._logGridFilter_LogGridFilterChanged);
			this._dateRangeFilter.FilterValueChanged += new EventHandler<EventArgs>(this._dateRangeFilter_FilterValueChanged);

			this._ddbShowHideColumns.PopupItemProvider = this.dataGrid1.PopUpControlContainer;

			this.dataGrid1.ShowGridColumnMenuOnRightClick = true;
			this._expenseSheetPresenter = new ExpenseSheetPresenter(this.dataGrid1);
			this._expenseSheetPresenter.TotalChanged += new EventHandler<TotalChangedEventArgs>(totalChanged);
			this._expenseSheetPresenter.ServiceObjectAdded += new EventHandler(_expenseSheetPresenter_ServiceObjectAdded);
			// Restores the layout that Deactivate saves into the same setting.
			this._expenseSheetPresenter.LoadGridLayoutFromXml(MainSettings.Default.ExpensesGridSettings);
			
			MainSettings.Default.IsCompletedCustomerShownChanged += new EventHandler(MainSettings_IsCompletedCustomerShownChanged);
			// These controls, built before the approve dependency is resolved, fill the group
			// operation button panel.
			_flButtonPanel.Controls.AddRange(this.CreateEnableGroupOperations().ToArray());
			ResolveApproveOperationDependency();

            GlobalizatorRegisrty.Globalizator.Translate(this);
		}

		public void ResolveInvoiceModuleDependency()
		{
			this._logGridFilter.VisibleInvoicedFilter = false;
			// Also hides the invoiced filter, then hands over to the presenter's own invoice
			// dependency handling.
			this._expenseSheetPresenter.ResolveInvoiceDependency();
		}

		public void ResolveApproveOperationDependency() 
		{
			// Acts only when approval is off; otherwise the designer's visible approved filter
			// stays.
			if (!FunctionalUsingManager.IsApproveUsing)
			{
				_logGridFilter.VisibleApprovedFilter = false;
				_expenseSheetPresenter.ResolveApproveOperationDependency();
			}
		}

		void MainSettings_IsCompletedCustomerShownChanged(object sender, EventArgs e)
		{
			// Reloads the period and refreshes the filter lists but does not reapply the filter.
			this._expenseSheetPresenter.View(this._dateRangeFilter.GetSelectedPeriod());
			this.InitServiceFilters();
		}

		private List<UserControl> CreateEnableGroupOperations()
		{
			// Delete is always offered; Approve and Unapprove only when approval is in use,
			// matching ResolveApproveOperationDependency. Every control added here must implement
			// IGroupOperation, or the cast below throws.
			List<UserControl> operations = new List<UserControl>()
			{
				new DeleteExpensesFromGrid()
			};
			if (FunctionalUsingManager.IsApproveUsing)
            {
			    operations.Add(new ApproveExpenses());
			    operations.Add(new UnapproveExpenses());
			}
			operations.ForEach(operation => ((IGroupOperation)operation).OperationNeedSource += this.OnOperationNeedSource);
			
			return operations;
		}

		private void OnOperationNeedSource(object sender, CancelEventArgs e)
		{
			// Validate saves pending entries; if the save fails, the operation is cancelled and a
			// warning is shown. On success the editing row is committed so the selection includes
			// it, and the sender, which must be a GroupOperationControl<ExpenseEntry>, gets the
			// selected expenses.
			e.Cancel = !this.Validate();
			if (!e.Cancel)
			{
				this.dataGrid1.EndEditingRow(false);
				((GroupOperationControl<ExpenseEntry>)sender).ItemsSource = _expenseSheetPresenter.GetSelectedExpensesFromGrid();
			} else
				MessageBox.Show(GetString("BeforePerformOperation"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		void _expenseSheetPresenter_ServiceObjectAdded(object sender, EventArgs e)
		{
			this.RefreshServiceFilter();
		}
		#endregion

		#region filter binding

		private void _logGridFilter_LogGridFilterChanged(object sender, EventArgs e)
		{
			// A filter change only reapplies the filter to rows already loaded.
			this._expenseSheetPresenter.ApplyFilter(this.GetDefaultPartialFilter());
		}

		private void _dateRangeFilter_FilterValueChanged(object sender, EventArgs e)
		{
			// A new period needs a reload, so the current filter is reapplied afterwards to the
			// fresh rows.
			this._expenseSheetPresenter.View(this._dateRangeFilter.GetSelectedPeriod());
			this._expenseSheetPresenter.ApplyFilter(this.GetDefaultPartialFilter());
		}

		private ExpenseSheetPresenter.ExpensesGridFilter GetDefaultPartialFilter()
		{
			// Empty customer, project or task selections become null ids; selected users become a
			// list of user ids.
			ExpenseSheetPresenter.ExpensesGridFilter _filter = new ExpenseSheetPresenter.ExpensesGridFilter 
                {
					Approved = _logGridFilter.ApprovedFilter.SelectedValue, 
                    Invoiced = _logGridFilter.InvoicedFilter.SelectedValue, 
                    Billable = _logGridFilter.BillableFilter.SelectedValue,
					CustomerId = _logGridFilter.CustomerFilter.SelectedValue == null ? (int?)null : _logGridFilter.CustomerFilter.SelectedValue.CustomerID,
					ProjectId = _logGridFilter.ProjectFilter.SelectedValue == null ? (int?)null : _logGridFilter.ProjectFilter.SelectedValue.ProjectID,
					TaskId = _logGridFilter.TaskFilter.SelectedValue == null ? (int?)null : _logGridFilter.TaskFilter.SelectedValue.TaskID,				
				
					UsersId = _logGridFilter.UserFilter.SelectedValues.ConvertAll<int>(tmpUser => tmpUser.UserId)
				};
			return _filter;
		}
		#endregion

		#region Windows Forms Designer generated code

		/// <summary>
		/// Dock order follows z-order: _pnFilter, added last, docks at the top first,
		/// _gridButtonPanel goes under it, and the grid fills the rest. The filter, day navigator
		/// and statistics group boxes sit in columns 0, 1 and 2.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpensesView));
			this._pnFilter = new System.Windows.Forms.Panel();
			this._tlContent = new System.Windows.Forms.TableLayoutPanel();
			this.gbFilter = new ALBEZO.Controls.GroupBoxPatch();
			this._tlFilterContent = new System.Windows.Forms.TableLayoutPanel();
			this._logGridFilter = new ALBEZO.Controls.Filters.LogGridFilter();
			this._btnReset = new System.Windows.Forms.Button();
			this.gbStatistics = new System.Windows.Forms.GroupBox();
			this._tlStatistics = new System.Windows.Forms.TableLayoutPanel();
			this._lbBillible = new System.Windows.Forms.Label();
			this.lbDuration = new System.Windows.Forms.Label();
			this.lbnDuration = new System.Windows.Forms.Label();
			this.lbbDuration = new System.Windows.Forms.Label();
			this._lbNBillable = new System.Windows.Forms.Label();
			this._lbTotal = new System.Windows.Forms.Label();
			this.gbDayNavigator = new System.Windows.Forms.GroupBox();
			this._dateRangeFilter = new ALBEZO.Controls.Filters.DateRangeFilter();
			this._gridButtonPanel = new System.Windows.Forms.Panel();
			this._ddbShowHideColumns = new ALBEZO.Controls.BaseGrid.LabelDropDownButton();
			this._flButtonPanel = new ALBEZO.Controls.ItemsOperations.GroupOperationButtonPanel();
			this._cbSelectAll = new System.Windows.Forms.CheckBox();
			this.dataGrid1 = new ALBEZO.Controls.Grid.BaseGrid();
			this._pnFilter.SuspendLayout();
			this._tlContent.SuspendLayout();
			this.gbFilter.SuspendLayout();
			this._tlFilterContent.SuspendLayout();
			this.gbStatistics.SuspendLayout();
			this._tlStatistics.SuspendLayout();
			this.gbDayNavigator.SuspendLayout();
			this._gridButtonPanel.SuspendLayout();
			this.SuspendLayout();
            //
            // _pnFilter
            //
			this._pnFilter.AutoSize = true;
			this._pnFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._pnFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this._pnFilter.Controls.Add(this._tlContent);
			this._pnFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnFilter.Location = new System.Drawing.Point(0, 0);
			this._pnFilter.Name = "_pnFilter";
			this._pnFilter.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._pnFilter.Size = new System.Drawing.Size(880, 147);
			this._pnFilter.TabIndex = 0;
            //
            // _tlContent
            //
			this._tlContent.AutoSize = true;
			this._tlContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tlContent.ColumnCount = 3;
			this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlContent.Controls.Add(this.gbDayNavigator, 1, 0);
			this._tlContent.Controls.Add(this.gbFilter, 0, 0);
			this._tlContent.Controls.Add(this.gbStatistics, 2, 0);
			this._tlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlContent.Location = new System.Drawing.Point(0, 0);
			this._tlContent.Name = "_tlContent";
			this._tlContent.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._tlContent.RowCount = 1;
			this._tlContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlContent.Size = new System.Drawing.Size(880, 147);
			this._tlContent.TabIndex = 17;
            //
            // gbFilter
            //
			this.gbFilter.AutoSize = true;
			this.gbFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbFilter.Controls.Add(this._tlFilterContent);
			this.gbFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gbFilter.ImeMode = System.Windows.Forms.ImeMode.On;
			this.gbFilter.Location = new System.Drawing.Point(3, 3);
			this.gbFilter.MinimumSize = new System.Drawing.Size(0, 141);
			this.gbFilter.Name = "gbFilter";
			this.gbFilter.Padding = new System.Windows.Forms.Padding(0);
			this.gbFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.gbFilter.Size = new System.Drawing.Size(404, 141);
			this.gbFilter.TabIndex = 15;
			this.gbFilter.TabStop = false;
			this.gbFilter.Text = "Filter";
            //
            // _tlFilterContent
            //
			this._tlFilterContent.AutoSize = true;
			this._tlFilterContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tlFilterContent.ColumnCount = 1;
			this._tlFilterContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlFilterContent.Controls.Add(this._logGridFilter, 0, 0);
			this._tlFilterContent.Controls.Add(this._btnReset, 0, 1);
			this._tlFilterContent.Location = new System.Drawing.Point(5, 34);
			this._tlFilterContent.Name = "_tlFilterContent";
			this._tlFilterContent.RowCount = 2;
			this._tlFilterContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlFilterContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlFilterContent.Size = new System.Drawing.Size(396, 104);
			this._tlFilterContent.TabIndex = 0;
            //
            // _logGridFilter
            //
			this._logGridFilter.AutoSize = true;
			this._logGridFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._logGridFilter.Location = new System.Drawing.Point(0, 0);
			this._logGridFilter.Margin = new System.Windows.Forms.Padding(0);
			this._logGridFilter.Name = "_logGridFilter";
			this._logGridFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._logGridFilter.Size = new System.Drawing.Size(396, 75);
			this._logGridFilter.TabIndex = 1;
			this._logGridFilter.VisibleApprovedFilter = true;
			this._logGridFilter.VisibleInvoicedFilter = true;
			this._logGridFilter.VisibleUserFilter = true;
            //
            // _btnReset
            //
			this._btnReset.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._btnReset.Location = new System.Drawing.Point(318, 78);
			this._btnReset.Name = "_btnReset";
			this._btnReset.Size = new System.Drawing.Size(75, 23);
			this._btnReset.TabIndex = 2;
			this._btnReset.Text = "Reset";
			this._btnReset.UseVisualStyleBackColor = true;
			this._btnReset.Click += new System.EventHandler(this.button1_Click);
            //
            // gbStatistics
            //
			this.gbStatistics.AutoSize = true;
			this.gbStatistics.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbStatistics.Controls.Add(this._tlStatistics);
			this.gbStatistics.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gbStatistics.Location = new System.Drawing.Point(626, 3);
			this.gbStatistics.MinimumSize = new System.Drawing.Size(0, 141);
			this.gbStatistics.Name = "gbStatistics";
			this.gbStatistics.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.gbStatistics.Size = new System.Drawing.Size(123, 141);
			this.gbStatistics.TabIndex = 14;
			this.gbStatistics.TabStop = false;
			this.gbStatistics.Text = "Expense Statistics";
            //
            // _tlStatistics
            //
			this._tlStatistics.AutoSize = true;
			this._tlStatistics.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tlStatistics.BackColor = System.Drawing.Color.Transparent;
			this._tlStatistics.ColumnCount = 2;
			this._tlStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlStatistics.Controls.Add(this._lbBillible, 0, 0);
			this._tlStatistics.Controls.Add(this.lbDuration, 1, 2);
			this._tlStatistics.Controls.Add(this.lbnDuration, 1, 1);
			this._tlStatistics.Controls.Add(this.lbbDuration, 1, 0);
			this._tlStatistics.Controls.Add(this._lbNBillable, 0, 1);
			this._tlStatistics.Controls.Add(this._lbTotal, 0, 2);
			this._tlStatistics.Location = new System.Drawing.Point(8, 34);
			this._tlStatistics.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
			this._tlStatistics.MinimumSize = new System.Drawing.Size(0, 70);
			this._tlStatistics.Name = "_tlStatistics";
			this._tlStatistics.RowCount = 3;
			this._tlStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tlStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tlStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tlStatistics.Size = new System.Drawing.Size(104, 70);
			this._tlStatistics.TabIndex = 18;
            //
            // _lbBillible
            //
			this._lbBillible.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lbBillible.AutoSize = true;
			this._lbBillible.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lbBillible.Location = new System.Drawing.Point(0, 5);
			this._lbBillible.Margin = new System.Windows.Forms.Padding(0);
			this._lbBillible.Name = "_lbBillible";
			this._lbBillible.Size = new System.Drawing.Size(43, 13);
			this._lbBillible.TabIndex = 16;
			this._lbBillible.Text = "Billable:";
            //
            // lbDuration
            //
			this.lbDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbDuration.AutoSize = true;
			this.lbDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbDuration.Location = new System.Drawing.Point(66, 51);
			this.lbDuration.Margin = new System.Windows.Forms.Padding(0);
			this.lbDuration.Name = "lbDuration";
			this.lbDuration.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lbDuration.Size = new System.Drawing.Size(38, 13);
			this.lbDuration.TabIndex = 13;
			this.lbDuration.Text = "0.00";
            //
            // lbnDuration
            //
			this.lbnDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbnDuration.AutoSize = true;
			this.lbnDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbnDuration.Location = new System.Drawing.Point(66, 28);
			this.lbnDuration.Margin = new System.Windows.Forms.Padding(0);
			this.lbnDuration.Name = "lbnDuration";
			this.lbnDuration.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lbnDuration.Size = new System.Drawing.Size(38, 13);
			this.lbnDuration.TabIndex = 15;
			this.lbnDuration.Text = "0.00";
            //
            // lbbDuration
            //
			this.lbbDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbbDuration.AutoSize = true;
			this.lbbDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbbDuration.Location = new System.Drawing.Point(66, 5);
			this.lbbDuration.Margin = new System.Windows.Forms.Padding(0);
			this.lbbDuration.Name = "lbbDuration";
			this.lbbDuration.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lbbDuration.Size = new System.Drawing.Size(38, 13);
			this.lbbDuration.TabIndex = 17;
			this.lbbDuration.Text = "0.00";
            //
            // _lbNBillable
            //
			this._lbNBillable.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lbNBillable.AutoSize = true;
			this._lbNBillable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lbNBillable.Location = new System.Drawing.Point(0, 28);
			this._lbNBillable.Margin = new System.Windows.Forms.Padding(0);
			this._lbNBillable.Name = "_lbNBillable";
			this._lbNBillable.Size = new System.Drawing.Size(66, 13);
			this._lbNBillable.TabIndex = 14;
			this._lbNBillable.Text = "Non Billable:";
            //
            // _lbTotal
            //
			this._lbTotal.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lbTotal.AutoSize = true;
			this._lbTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lbTotal.Location = new System.Drawing.Point(0, 51);
			this._lbTotal.Margin = new System.Windows.Forms.Padding(0);
			this._lbTotal.Name = "_lbTotal";
			this._lbTotal.Size = new System.Drawing.Size(34, 13);
			this._lbTotal.TabIndex = 12;
			this._lbTotal.Text = "Total:";
            //
            // gbDayNavigator
            //
			this.gbDayNavigator.AutoSize = true;
			this.gbDayNavigator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbDayNavigator.Controls.Add(this._dateRangeFilter);
			this.gbDayNavigator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gbDayNavigator.Location = new System.Drawing.Point(413, 3);
			this.gbDayNavigator.MinimumSize = new System.Drawing.Size(207, 141);
			this.gbDayNavigator.Name = "gbDayNavigator";
			this.gbDayNavigator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.gbDayNavigator.Size = new System.Drawing.Size(207, 141);
			this.gbDayNavigator.TabIndex = 16;
			this.gbDayNavigator.TabStop = false;
			this.gbDayNavigator.Text = "Day Navigator";
            //
            // _dateRangeFilter
            //
			this._dateRangeFilter.AutoSize = true;
			this._dateRangeFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._dateRangeFilter.Location = new System.Drawing.Point(8, 34);
			this._dateRangeFilter.Name = "_dateRangeFilter";
			this._dateRangeFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._dateRangeFilter.Size = new System.Drawing.Size(187, 70);
			this._dateRangeFilter.TabIndex = 3;
            //
            // _gridButtonPanel
            //
			this._gridButtonPanel.AutoSize = true;
			this._gridButtonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._gridButtonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this._gridButtonPanel.Controls.Add(this._ddbShowHideColumns);
			this._gridButtonPanel.Controls.Add(this._flButtonPanel);
			this._gridButtonPanel.Controls.Add(this._cbSelectAll);
			this._gridButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._gridButtonPanel.Location = new System.Drawing.Point(0, 147);
			this._gridButtonPanel.Name = "_gridButtonPanel";
			this._gridButtonPanel.Size = new System.Drawing.Size(880, 35);
			this._gridButtonPanel.TabIndex = 5;
            //
            // _ddbShowHideColumns
            //
			this._ddbShowHideColumns.Image = ((System.Drawing.Image)(resources.GetObject("_ddbShowHideColumns.Image")));
			this._ddbShowHideColumns.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._ddbShowHideColumns.Location = new System.Drawing.Point(505, 10);
			this._ddbShowHideColumns.Name = "_ddbShowHideColumns";
			this._ddbShowHideColumns.PopupItemProvider = null;
			this._ddbShowHideColumns.Size = new System.Drawing.Size(143, 16);
			this._ddbShowHideColumns.TabIndex = 21;
			this._ddbShowHideColumns.TabStop = true;
			this._ddbShowHideColumns.Text = "Show/hide columns";
			this._ddbShowHideColumns.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._ddbShowHideColumns.Visible = false;
            //
            // _flButtonPanel
            //
			this._flButtonPanel.AutoSize = true;
			this._flButtonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._flButtonPanel.Location = new System.Drawing.Point(112, 3);
			this._flButtonPanel.MinimumSize = new System.Drawing.Size(326, 29);
			this._flButtonPanel.Name = "_flButtonPanel";
			this._flButtonPanel.Size = new System.Drawing.Size(326, 29);
			this._flButtonPanel.TabIndex = 20;
            //
            // _cbSelectAll
            //
			this._cbSelectAll.AutoSize = true;
			this._cbSelectAll.Location = new System.Drawing.Point(30, 9);
			this._cbSelectAll.Name = "_cbSelectAll";
			this._cbSelectAll.Size = new System.Drawing.Size(69, 17);
			this._cbSelectAll.TabIndex = 19;
			this._cbSelectAll.TabStop = false;
			this._cbSelectAll.Text = "Select all";
			this._cbSelectAll.UseVisualStyleBackColor = true;
			this._cbSelectAll.CheckedChanged += new System.EventHandler(this._cbSelectAll_CheckedChanged);
            //
            // dataGrid1
            //
			this.dataGrid1.BackColor = System.Drawing.SystemColors.Control;
			this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataGrid1.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid1.FixedRows = 1;
			this.dataGrid1.GridToolTipActive = true;
			this.dataGrid1.Location = new System.Drawing.Point(0, 182);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ShowGridColumnMenuOnRightClick = false;
			this.dataGrid1.Size = new System.Drawing.Size(880, 282);
			this.dataGrid1.SpecialKeys = ((SourceGrid3.GridSpecialKeys)(((((((SourceGrid3.GridSpecialKeys.Arrows | SourceGrid3.GridSpecialKeys.Tab) 
                        | SourceGrid3.GridSpecialKeys.PageDownUp) 
                        | SourceGrid3.GridSpecialKeys.Enter) 
                        | SourceGrid3.GridSpecialKeys.Escape) 
                        | SourceGrid3.GridSpecialKeys.Control) 
                        | SourceGrid3.GridSpecialKeys.Shift)));
			this.dataGrid1.StyleGrid = null;
			this.dataGrid1.TabIndex = 4;
			this.dataGrid1.VisibleSelectionColumn = true;
            //
            // ExpensesView
            //
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this._gridButtonPanel);
			this.Controls.Add(this._pnFilter);
			this.Name = "ExpensesView";
			this.Size = new System.Drawing.Size(880, 464);
			this._pnFilter.ResumeLayout(false);
			this._pnFilter.PerformLayout();
			this._tlContent.ResumeLayout(false);
			this._tlContent.PerformLayout();
			this.gbFilter.ResumeLayout(false);
			this.gbFilter.PerformLayout();
			this._tlFilterContent.ResumeLayout(false);
			this._tlFilterContent.PerformLayout();
			this.gbStatistics.ResumeLayout(false);
			this.gbStatistics.PerformLayout();
			this._tlStatistics.ResumeLayout(false);
			this._tlStatistics.PerformLayout();
			this.gbDayNavigator.ResumeLayout(false);
			this.gbDayNavigator.PerformLayout();
			this._gridButtonPanel.ResumeLayout(false);
			this._gridButtonPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Methods
		private void InitServiceFilters()
		{
			this._logGridFilter.UpdateDefaultServiceFilter();
		}

		private void InitUsersFilter()
		{
			this._logGridFilter.UpdateUserFilter();
		}

		public override void Activate()
		{
			// Reloads only after a deactivation. It loads the period, refreshes the service and
			// user lists, syncs the date controls, and then applies the filter built from them.
			if (this.isDeactivated) 
			{
				this._expenseSheetPresenter.View(this._dateRangeFilter.GetSelectedPeriod());
				this.InitServiceFilters();
				this.InitUsersFilter();
				this._dateRangeFilter.UpdateFromToControls();
                this._expenseSheetPresenter.ApplyFilter(this.GetDefaultPartialFilter());

			    base.Activate();
			}
		}
		
		public override void Deactivate(ref bool Cancel)
		{
			// If Persist succeeds, the cell and row edits are committed, the columns are cleared,
			// the base view deactivates, and the layout is saved. If it fails, Cancel keeps the
			// view open.
			if (Persist())
			{
				CellContext ce = new CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
				if (ce.Cell != null)
					ce.EndEdit(false);
                dataGrid1.EndEditingRow(false);
				dataGrid1.Columns.SuspendLayout();
				dataGrid1.Columns.Clear();
				dataGrid1.Columns.ResumeLayout();

				base.Deactivate(ref Cancel);

				MainSettings.Default.ExpensesGridSettings = this._expenseSheetPresenter.SaveGridLayoutToXml();
			}
			else
			{
				Cancel = true;
			}
			// Reset so the next Persist runs a full check instead of returning the cached result.
			persistCount = 0;
		}
		
		public override bool Persist()
		{
		    // A second call returns the first call's result and resets the counter. For example,
		    // Persist returning false and then Deactivate gives false again without a second
		    // prompt.
		    if (persistCount == 1)
		    {
				persistCount = 0;
				return lastPerSistStatus;
		    }
			persistCount = 1;
            DataRowView dr = null;
            bool wasEditing = false;
            
            // Commits the first selected data row, remembering whether it was being edited.
            if (dataGrid1.SelectedDataRows.Length > 0) 
            {
                dr = dataGrid1.SelectedDataRows[0];
                wasEditing = dr.IsEdit;
                dr.EndEdit();
            } 
            
			// False means some entries are invalid. The user chooses Yes to stay and edit, which
			// returns false, or No to leave anyway.
			bool isValid = this._expenseSheetPresenter.Persist();
			if (isValid == false)
			{
				DialogResult result = DialogResult.No;
				result = MessageBox.Show(GetString("NeedEdit"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result == DialogResult.No)
				{
                    // When No is chosen, a row that was being edited has its cell and row edits
                    // cancelled, and the grid columns and controls are cleared.
                    if (dr != null && wasEditing) 
                    {
                        CellContext ce = new CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
                        if (ce.Cell != null)
                            ce.EndEdit(true);
                        
                        dataGrid1.EndEditingRow(true);
                        dataGrid1.EndEditingRow(true);
                        dataGrid1.EndEditingRow(true);
                        dataGrid1.EndEditingRow(true);
                        dataGrid1.EndEditingRow(true);
                        dataGrid1.EndEditingRow(true);
                        dataGrid1.EndEditingRow(true);
                        dataGrid1.EndEditingRow(false);
                        dataGrid1.Columns.SuspendLayout();
                        dataGrid1.Columns.Clear();
                        dataGrid1.ClearControls();
                        dataGrid1.EditingRow = 0;
                        dataGrid1.Columns.ResumeLayout();
					}
					else
						this.showDialog = !this.showDialog;
					lastPerSistStatus = true;
					return true;
				}
				lastPerSistStatus = false;
				return false;
			}
			// Valid entries are saved, and leaving is allowed.
			this._expenseSheetPresenter.saveEntries(false);
			lastPerSistStatus = true;
			return true;
		}

		public override void OnShow()
		{
			// Activates before the base show so the data is current.
			this.Activate();
			base.OnShow();
		}

		public override bool CanClose()
		{
			bool cancel = false;
			// Runs a full deactivation, so a successful close also saves and clears the grid.
			this.Deactivate(ref cancel);
			return !cancel;
		}

		public override void PerformAction(object action)
		{
			// Unboxes to Actions, so a non-Actions value throws; unknown actions go to the base
			// view.
			switch((Actions)action)
			{
				case Actions.SaveEntity: 
					this._expenseSheetPresenter.saveEntries(true); break;
                case Actions.Refresh:
                    this.Activate(); break;
					case Actions.DeleteExpenseEntry: 
					this._expenseSheetPresenter.DeteteTimeEntry(); break;
				case Actions.FilterUpdated:
					this.RefreshServiceFilter(); break;
				case Actions.AddCustomer:
					this.AddCustomer(); break;
				case Actions.AddProject:
					this.AddProject(); break;
				case Actions.AddTask:
					this.AddTask(); break;

				default:
					base.PerformAction(action); break;
			}
		}

		public override bool Validate()
		{
			// Validation is a save: true only when saveEntries(false) succeeds.
			return this._expenseSheetPresenter.saveEntries(false);
		}

		void totalChanged(object sender, TotalChangedEventArgs e)
		{
			// The presenter supplies ready-formatted strings.
			this.lbDuration.Text = e.Total;
			this.lbbDuration.Text = e.Billable;
			this.lbnDuration.Text = e.NonBillable;
		}

		void button1_Click(object sender, System.EventArgs e)
		{
			// The reset button reinitializes the lists and restores a default date range.
			this.FilterInit();
		}

		private void FilterInit()
		{
			this.InitServiceFilters();
			this.InitUsersFilter();
			_dateRangeFilter.RangeFilter = new LogDateRangeFilterValue();
		}

		public void RefreshServiceFilter()
		{
			this.InitServiceFilters();
			// Reloads rows without calling ApplyFilter.
			this		._expenseSheetPresenter.View(this._dateRangeFilter.GetSelectedPeriod());
		}

		void _cbSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			// Checking selects every row; unchecking clears the selection.
			if (this._cbSelectAll.Checked)
				this._expenseSheetPresenter.SelectAll();
			else
				this._expenseSheetPresenter.DeselectAll();
		}

		private void AddCustomer()
		{
			// The filter lists are refreshed only when the dialog returns OK.
			if (AddEntityHelper.AddCustomer().DialogResult == DialogResult.OK)
				this.UpdateEntityList();
		}

		private void AddProject()
		{
			if (AddEntityHelper.AddProject().DialogResult == DialogResult.OK)
				this.UpdateEntityList();
		}

		private void AddTask()
		{
			if (AddEntityHelper.AddTask().DialogResult == DialogResult.OK)
				this.UpdateEntityList();
		}

		private void UpdateEntityList()
		{
			this._logGridFilter.UpdateDefaultServiceFilter();
		}
		#endregion

		#region IUpdateViewActions interface
		public IUpdateActions UpdateViewActions
		{
			get { return this._updateViewActions; }
			private set { this._updateViewActions = value; }
		}

		/// <summary>
		/// Whenever it runs, the delete command stays visible but disabled.
		/// </summary>
		private class ExpensesViewUpdateActions : IUpdateActions
		{
			public void UpdateActions()
			{
				GUIHelper.Manager.Commands[Actions.DeleteExpenseEntry.ToString()].Enabled = false;
				GUIHelper.Manager.Commands[Actions.DeleteExpenseEntry.ToString()].Visible = true;
			}
		}
		#endregion
	}
}
