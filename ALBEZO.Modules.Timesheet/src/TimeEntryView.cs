/*
 * Shows one user's time logs for a chosen date range in an editable grid, with a filter panel, a
 * date navigator and a statistics box above it. Changing the date range, a refresh or certain
 * settings reloads the logs on a background worker through BindTimeLogs; changing the property
 * filter only re-filters the rows already loaded. Each grid change passes the visible logs to
 * UpdateStatistic, which rebuilds the billable, non-billable and total duration and amount labels.
 * Activate does a full reload only after the view was deactivated, and Deactivate saves the grid
 * layout unless it was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessObjects;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using static ALBEZO.Common.Hepler;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.Filters;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.Localization;
using Rensatix.Windows.UI.Framework;

namespace ALBEZO.Modules.Timesheet
{
    public class TimeEntryView : SinglepaneView, ITimesheetListsUpdate, IUpdateViewActions, IMainWindowStateChanged
    {
        private Panel _pnFilter;
        private GroupBox gbDayNavigator;
        private Label lbDuration;
        private Label lbnDuration;
        private Label lbbDuration;
        private GroupBox gbStatistics;
        private Label _lbBillible;
        private Label _lbNBillable;
        private Label _lbTotal;
        private Label _lbTime;
        private Label _lbAmount;
        private Label _lbBillableAmount;
        private Label _lbTotalAmount;
        private Label _lbNonBillableAmount;
        private TimeLogsGrid _timeLogGrid;
        private ToolTip _toolTip;
        private TableLayoutPanel _tlStatistics;
        private DateRangeFilter _dateRangeFilter;
        private TableLayoutPanel _upperTableLayout;
        private TableLayoutPanel _tlFilterContent;
        private GroupBoxPatch gbFilter;
        private Button button1;
        private LogGridFilter _logGridFilter;

        private IUpdateActions _updateViewActions;

        /// <summary>
        /// Wires the view in a fixed order: controls exist before translation and tooltips, and
        /// filters are filled before their change events are hooked, so filling them does not
        /// trigger a reload. The user filter is shown only to an admin on the pro edition, and the
        /// amount column only to admins.
        /// </summary>
        public TimeEntryView()
        {
            InitializeComponent();
            GlobalizatorRegisrty.Globalizator.Translate(this);
            _toolTip.SetToolTip(button1, GetString("ResetButtonTooltip"));
            UpdateViewActions = new TimeEntryViewUpdateActions();
            FilterInit();
            _logGridFilter.VisibleUserFilter = SecurityManager.IsProVersion() && NavigationHelper.CurrentUser.RoleId == Roles.Admin;
            _logGridFilter.LogGridFilterChanged += _logGridFilter_LogGridFilterChanged;
            _dateRangeFilter.FilterValueChanged += _dateRangeFilter_FilterValueChanged;
            AmountStatisticVisible = NavigationHelper.CurrentUser.RoleId == Roles.Admin;
            _timeLogGrid.EnableRowChecking = true;
            _timeLogGrid.GridView = TimeLogsGrid.GridViewType.TableView;
            _timeLogGrid.LoadGridLayoutFromXml(MainSettings.Default.TableViewGridSettings);
            _timeLogGrid.TimeLogGridChanged += _timeLogGrid_TimeLogGridChanged;
            AddGroupOperations(GetEnableGroupOperations());
            MainSettings.Default.DurationMeausereChanged += MainSettings_DurationMeausereChanged;
            MainSettings.Default.IsCompletedCustomerShownChanged += MainSettings_IsCompletedCustomerShownChanged;
            ResolveApproveOperationDependency();
        }


        /// <summary>
        /// Whether the program's active window is the view's form (Form.ActiveForm: user32's
        /// GetActiveWindow is not there on Mono).
        /// </summary>
        private bool IsParentFormActive
        {
            get { return ParentForm != null && Form.ActiveForm == ParentForm; }
        }

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof (TimeEntryView), name);
        }

        /// <summary>
        /// Reloads only while the view is visible; a hidden view picks up the setting on its next
        /// Activate.
        /// </summary>
        private void MainSettings_IsCompletedCustomerShownChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                BindTimeLogs(_dateRangeFilter.GetSelectedPeriod());
                InitServiceFilters();
            }
        }

        /// <summary>
        /// Recomputes the statistics from the rows already in the grid, so no reload is needed to
        /// switch the display unit.
        /// </summary>
        private void MainSettings_DurationMeausereChanged(object sender, DurationMeasureEventArgs e)
        {
            if (!isDeactivated)
            {
                UpdateStatistic(_timeLogGrid.TimeLogsFromGrid);
            }
        }

        /// <summary>
        /// Four group operations offered on checked rows (row checking is turned on in the
        /// constructor).
        /// </summary>
        private List<IGroupOperation> GetEnableGroupOperations()
        {
            return new List<IGroupOperation>
                       {
                           new DeleteTimeLogsFromGrid(),
                           new ApproveTimeLogs(),
                           new UnapproveTimeLogs(),
                           new MoveTimeLogsToTask(),
                       };
        }

        public void AddGroupOperations(List<IGroupOperation> operations)
        {
            _timeLogGrid.AddGroupOperations(operations);
        }

        /// <summary>
        /// Hides the invoiced filter and lets the grid drop its invoice-related parts.
        /// </summary>
        public void ResolveInvoiceModuleDependency()
        {
            _logGridFilter.VisibleInvoicedFilter = false;
            _timeLogGrid.ResolveInvoiceDependency();
        }

        /// <summary>
        /// Runs from the constructor; when approval is not in use, both the filter and the grid
        /// drop their approval parts.
        /// </summary>
        public void ResolveApproveOperationDependency()
        {
            if (!FunctionalUsingManager.IsApproveUsing)
            {
                _logGridFilter.VisibleApprovedFilter = false;
                _timeLogGrid.ResolveApproveOperationDependency();
            }            
        }

        private void _timeLogGrid_TimeLogGridChanged(object sender, TimeLogGridChangedEventArgs e)
        {
            UpdateStatistic(e.TimeLogsInfo);
        }

        private void _dateRangeFilter_FilterValueChanged(object sender, EventArgs e)
        {
            BindTimeLogs(_dateRangeFilter.GetSelectedPeriod());
        }

        /// <summary>
        /// Filters the rows already loaded without going back to the data source; only a date range
        /// change reloads.
        /// </summary>
        private void _logGridFilter_LogGridFilterChanged(object sender, EventArgs e)
        {
            _timeLogGrid.ApplyFilter(GetDefaultPartialFilter());
        }

        #region Component Designer generated code
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

        /// <summary>
        /// Lays out a top panel with filter, day navigator and statistics boxes side by side above
        /// a grid that fills the rest; the statistics box is a four-row grid of caption, duration
        /// and amount labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._pnFilter = new System.Windows.Forms.Panel();
            this._upperTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.gbStatistics = new System.Windows.Forms.GroupBox();
            this._tlStatistics = new System.Windows.Forms.TableLayoutPanel();
            this._lbNBillable = new System.Windows.Forms.Label();
            this._lbAmount = new System.Windows.Forms.Label();
            this._lbNonBillableAmount = new System.Windows.Forms.Label();
            this._lbTime = new System.Windows.Forms.Label();
            this._lbTotal = new System.Windows.Forms.Label();
            this.lbbDuration = new System.Windows.Forms.Label();
            this._lbBillableAmount = new System.Windows.Forms.Label();
            this.lbnDuration = new System.Windows.Forms.Label();
            this._lbBillible = new System.Windows.Forms.Label();
            this.lbDuration = new System.Windows.Forms.Label();
            this._lbTotalAmount = new System.Windows.Forms.Label();
            this.gbDayNavigator = new System.Windows.Forms.GroupBox();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._tlFilterContent = new System.Windows.Forms.TableLayoutPanel();
            this._dateRangeFilter = new ALBEZO.Controls.Filters.DateRangeFilter();
            this._logGridFilter = new ALBEZO.Controls.Filters.LogGridFilter();
            this.gbFilter = new ALBEZO.Controls.GroupBoxPatch();
            this.button1 = new System.Windows.Forms.Button();
            this._timeLogGrid = new ALBEZO.Modules.Timesheet.TimeLogsGrid();
            this._pnFilter.SuspendLayout();
            this._upperTableLayout.SuspendLayout();
            this.gbStatistics.SuspendLayout();
            this._tlStatistics.SuspendLayout();
            this.gbDayNavigator.SuspendLayout();
            this._tlFilterContent.SuspendLayout();
            this.gbFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnFilter
            // 
            this._pnFilter.AutoSize = true;
            this._pnFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._pnFilter.Controls.Add(this._upperTableLayout);
            this._pnFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnFilter.Location = new System.Drawing.Point(0, 0);
            this._pnFilter.MinimumSize = new System.Drawing.Size(976, 150);
            this._pnFilter.Name = "_pnFilter";
            this._pnFilter.Size = new System.Drawing.Size(1053, 150);
            this._pnFilter.TabIndex = 1;
            // 
            // _upperTableLayout
            // 
            this._upperTableLayout.AutoSize = true;
            this._upperTableLayout.ColumnCount = 3;
            this._upperTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._upperTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._upperTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._upperTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._upperTableLayout.Controls.Add(this.gbStatistics, 2, 0);
            this._upperTableLayout.Controls.Add(this.gbDayNavigator, 1, 0);
            this._upperTableLayout.Controls.Add(this.gbFilter, 0, 0);
            this._upperTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._upperTableLayout.Location = new System.Drawing.Point(0, 0);
            this._upperTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._upperTableLayout.Name = "_upperTableLayout";
            this._upperTableLayout.RowCount = 1;
            this._upperTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._upperTableLayout.Size = new System.Drawing.Size(1053, 150);
            this._upperTableLayout.TabIndex = 8;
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
            this.gbStatistics.Padding = new System.Windows.Forms.Padding(0);
            this.gbStatistics.Size = new System.Drawing.Size(200, 141);
            this.gbStatistics.TabIndex = 7;
            this.gbStatistics.TabStop = false;
            this.gbStatistics.Text = "Statistics";
            // 
            // _tlStatistics
            // 
            this._tlStatistics.AutoSize = true;
            this._tlStatistics.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tlStatistics.BackColor = System.Drawing.Color.Transparent;
            this._tlStatistics.ColumnCount = 3;
            this._tlStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlStatistics.Controls.Add(this._lbNBillable, 0, 2);
            this._tlStatistics.Controls.Add(this._lbAmount, 2, 0);
            this._tlStatistics.Controls.Add(this._lbNonBillableAmount, 2, 2);
            this._tlStatistics.Controls.Add(this._lbTime, 1, 0);
            this._tlStatistics.Controls.Add(this._lbTotal, 0, 3);
            this._tlStatistics.Controls.Add(this.lbbDuration, 1, 1);
            this._tlStatistics.Controls.Add(this._lbBillableAmount, 2, 1);
            this._tlStatistics.Controls.Add(this.lbnDuration, 1, 2);
            this._tlStatistics.Controls.Add(this._lbBillible, 0, 1);
            this._tlStatistics.Controls.Add(this.lbDuration, 1, 3);
            this._tlStatistics.Controls.Add(this._lbTotalAmount, 2, 3);
            this._tlStatistics.Location = new System.Drawing.Point(8, 12);
            this._tlStatistics.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this._tlStatistics.MinimumSize = new System.Drawing.Size(0, 90);
            this._tlStatistics.Name = "_tlStatistics";
            this._tlStatistics.RowCount = 4;
            this._tlStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlStatistics.Size = new System.Drawing.Size(172, 90);
            this._tlStatistics.TabIndex = 23;
            // 
            // _lbNBillable
            // 
            this._lbNBillable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbNBillable.AutoEllipsis = true;
            this._lbNBillable.AutoSize = true;
            this._lbNBillable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbNBillable.Location = new System.Drawing.Point(0, 48);
            this._lbNBillable.Margin = new System.Windows.Forms.Padding(0);
            this._lbNBillable.Name = "_lbNBillable";
            this._lbNBillable.Size = new System.Drawing.Size(66, 13);
            this._lbNBillable.TabIndex = 9;
            this._lbNBillable.Text = "Non Billable:";
            // 
            // _lbAmount
            // 
            this._lbAmount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbAmount.AutoEllipsis = true;
            this._lbAmount.AutoSize = true;
            this._lbAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbAmount.Location = new System.Drawing.Point(119, 4);
            this._lbAmount.Margin = new System.Windows.Forms.Padding(0);
            this._lbAmount.Name = "_lbAmount";
            this._lbAmount.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._lbAmount.Size = new System.Drawing.Size(53, 13);
            this._lbAmount.TabIndex = 12;
            this._lbAmount.Text = "Amount";
            // 
            // _lbNonBillableAmount
            // 
            this._lbNonBillableAmount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbNonBillableAmount.AutoEllipsis = true;
            this._lbNonBillableAmount.AutoSize = true;
            this._lbNonBillableAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbNonBillableAmount.Location = new System.Drawing.Point(119, 48);
            this._lbNonBillableAmount.Margin = new System.Windows.Forms.Padding(0);
            this._lbNonBillableAmount.Name = "_lbNonBillableAmount";
            this._lbNonBillableAmount.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._lbNonBillableAmount.Size = new System.Drawing.Size(38, 13);
            this._lbNonBillableAmount.TabIndex = 22;
            this._lbNonBillableAmount.Text = "0.00";
            // 
            // _lbTime
            // 
            this._lbTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbTime.AutoEllipsis = true;
            this._lbTime.AutoSize = true;
            this._lbTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTime.Location = new System.Drawing.Point(75, 4);
            this._lbTime.Margin = new System.Windows.Forms.Padding(0);
            this._lbTime.Name = "_lbTime";
            this._lbTime.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._lbTime.Size = new System.Drawing.Size(40, 13);
            this._lbTime.TabIndex = 11;
            this._lbTime.Text = "Time";
            // 
            // _lbTotal
            // 
            this._lbTotal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbTotal.AutoEllipsis = true;
            this._lbTotal.AutoSize = true;
            this._lbTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTotal.Location = new System.Drawing.Point(0, 71);
            this._lbTotal.Margin = new System.Windows.Forms.Padding(0);
            this._lbTotal.Name = "_lbTotal";
            this._lbTotal.Size = new System.Drawing.Size(75, 13);
            this._lbTotal.TabIndex = 10;
            this._lbTotal.Text = "Total duration:";
            // 
            // lbbDuration
            // 
            this.lbbDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbbDuration.AutoEllipsis = true;
            this.lbbDuration.AutoSize = true;
            this.lbbDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbDuration.Location = new System.Drawing.Point(75, 26);
            this.lbbDuration.Margin = new System.Windows.Forms.Padding(0);
            this.lbbDuration.Name = "lbbDuration";
            this.lbbDuration.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lbbDuration.Size = new System.Drawing.Size(44, 13);
            this.lbbDuration.TabIndex = 17;
            this.lbbDuration.Text = "00:00";
            // 
            // _lbBillableAmount
            // 
            this._lbBillableAmount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbBillableAmount.AutoEllipsis = true;
            this._lbBillableAmount.AutoSize = true;
            this._lbBillableAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbBillableAmount.Location = new System.Drawing.Point(119, 26);
            this._lbBillableAmount.Margin = new System.Windows.Forms.Padding(0);
            this._lbBillableAmount.Name = "_lbBillableAmount";
            this._lbBillableAmount.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._lbBillableAmount.Size = new System.Drawing.Size(38, 13);
            this._lbBillableAmount.TabIndex = 20;
            this._lbBillableAmount.Text = "0.00";
            // 
            // lbnDuration
            // 
            this.lbnDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbnDuration.AutoEllipsis = true;
            this.lbnDuration.AutoSize = true;
            this.lbnDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbnDuration.Location = new System.Drawing.Point(75, 48);
            this.lbnDuration.Margin = new System.Windows.Forms.Padding(0);
            this.lbnDuration.Name = "lbnDuration";
            this.lbnDuration.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lbnDuration.Size = new System.Drawing.Size(44, 13);
            this.lbnDuration.TabIndex = 15;
            this.lbnDuration.Text = "00:00";
            // 
            // _lbBillible
            // 
            this._lbBillible.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbBillible.AutoEllipsis = true;
            this._lbBillible.AutoSize = true;
            this._lbBillible.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbBillible.Location = new System.Drawing.Point(0, 26);
            this._lbBillible.Margin = new System.Windows.Forms.Padding(0);
            this._lbBillible.Name = "_lbBillible";
            this._lbBillible.Size = new System.Drawing.Size(43, 13);
            this._lbBillible.TabIndex = 8;
            this._lbBillible.Text = "Billable:";
            // 
            // lbDuration
            // 
            this.lbDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbDuration.AutoEllipsis = true;
            this.lbDuration.AutoSize = true;
            this.lbDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbDuration.Location = new System.Drawing.Point(75, 71);
            this.lbDuration.Margin = new System.Windows.Forms.Padding(0);
            this.lbDuration.Name = "lbDuration";
            this.lbDuration.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lbDuration.Size = new System.Drawing.Size(44, 13);
            this.lbDuration.TabIndex = 13;
            this.lbDuration.Text = "00:00";
            // 
            // _lbTotalAmount
            // 
            this._lbTotalAmount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbTotalAmount.AutoEllipsis = true;
            this._lbTotalAmount.AutoSize = true;
            this._lbTotalAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTotalAmount.Location = new System.Drawing.Point(119, 71);
            this._lbTotalAmount.Margin = new System.Windows.Forms.Padding(0);
            this._lbTotalAmount.Name = "_lbTotalAmount";
            this._lbTotalAmount.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._lbTotalAmount.Size = new System.Drawing.Size(38, 13);
            this._lbTotalAmount.TabIndex = 21;
            this._lbTotalAmount.Text = "0.00";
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
            this.gbDayNavigator.Size = new System.Drawing.Size(207, 141);
            this.gbDayNavigator.TabIndex = 6;
            this.gbDayNavigator.TabStop = false;
            this.gbDayNavigator.Text = "Day Navigator";
            // 
            // _tlFilterContent
            // 
            this._tlFilterContent.AutoSize = true;
            this._tlFilterContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tlFilterContent.ColumnCount = 1;
            this._tlFilterContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlFilterContent.Controls.Add(this._logGridFilter, 0, 0);
            this._tlFilterContent.Controls.Add(this.button1, 0, 1);
            this._tlFilterContent.Location = new System.Drawing.Point(5, 34);
            this._tlFilterContent.Name = "_tlFilterContent";
            this._tlFilterContent.RowCount = 2;
            this._tlFilterContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlFilterContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlFilterContent.Size = new System.Drawing.Size(396, 104);
            this._tlFilterContent.TabIndex = 8;
            // 
            // _dateRangeFilter
            // 
            this._dateRangeFilter.AutoSize = true;
            this._dateRangeFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._dateRangeFilter.Location = new System.Drawing.Point(8, 34);
            this._dateRangeFilter.Margin = new System.Windows.Forms.Padding(0);
            this._dateRangeFilter.Name = "_dateRangeFilter";
            this._dateRangeFilter.Size = new System.Drawing.Size(187, 70);
            this._dateRangeFilter.TabIndex = 4;
            // 
            // _logGridFilter
            // 
            this._logGridFilter.AutoSize = true;
            this._logGridFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._logGridFilter.Location = new System.Drawing.Point(0, 0);
            this._logGridFilter.Margin = new System.Windows.Forms.Padding(0);
            this._logGridFilter.MinimumSize = new System.Drawing.Size(0, 70);
            this._logGridFilter.Name = "_logGridFilter";
            this._logGridFilter.Size = new System.Drawing.Size(396, 75);
            this._logGridFilter.TabIndex = 1;
            this._logGridFilter.VisibleApprovedFilter = true;
            this._logGridFilter.VisibleInvoicedFilter = true;
            this._logGridFilter.VisibleUserFilter = true;
            // 
            // gbFilter
            // 
            this.gbFilter.AutoSize = true;
            this.gbFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbFilter.Controls.Add(this._tlFilterContent);
            this.gbFilter.Location = new System.Drawing.Point(3, 3);
            this.gbFilter.MinimumSize = new System.Drawing.Size(0, 141);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.Padding = new System.Windows.Forms.Padding(0);
            this.gbFilter.Size = new System.Drawing.Size(404, 141);
            this.gbFilter.TabIndex = 10;
            this.gbFilter.TabStop = false;
            this.gbFilter.Text = "Filter";
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button1.Location = new System.Drawing.Point(318, 78);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Reset";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // _timeLogGrid
            // 
            this._timeLogGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._timeLogGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._timeLogGrid.Location = new System.Drawing.Point(0, 150);
            this._timeLogGrid.Name = "_timeLogGrid";
            this._timeLogGrid.Size = new System.Drawing.Size(1053, 351);
            this._timeLogGrid.TabIndex = 4;
            this._timeLogGrid.VisibleTopPanel = true;
            // 
            // TimeEntryView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._timeLogGrid);
            this.Controls.Add(this._pnFilter);
            this.Name = "TimeEntryView";
            this.Size = new System.Drawing.Size(1053, 501);
            this._pnFilter.ResumeLayout(false);
            this._pnFilter.PerformLayout();
            this._upperTableLayout.ResumeLayout(false);
            this._upperTableLayout.PerformLayout();
            this.gbStatistics.ResumeLayout(false);
            this.gbStatistics.PerformLayout();
            this._tlStatistics.ResumeLayout(false);
            this._tlStatistics.PerformLayout();
            this.gbDayNavigator.ResumeLayout(false);
            this.gbDayNavigator.PerformLayout();
            this._tlFilterContent.ResumeLayout(false);
            this._tlFilterContent.PerformLayout();
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		#endregion

        public void UpdateEntityList()
		{
		    _logGridFilter.UpdateDefaultServiceFilter();
		}

        /// <summary>
        /// Ends any open edit first so the pending row is committed before settings are reapplied.
        /// After a deactivation the grid takes the current entry mode, billable default and
        /// duration unit, then reloads logs and filters; otherwise only the modes are switched on
        /// the loaded rows.
        /// </summary>
        public override void Activate()
        {
            _timeLogGrid.EndEditCurrentRow();
            if (isDeactivated)
            {
                base.Activate();
                _timeLogGrid.GridEntryMode = MainSettings.Default.IsFromTo ? EntryMode.FromTo : EntryMode.Duration;
                _timeLogGrid.DefaultTimeLogsBillable = MainSettings.Default.IsBillable;
                _timeLogGrid.GridDurationMeasure = MainSettings.Default.DurationMeasure;
                BindTimeLogs(_dateRangeFilter.GetSelectedPeriod());
                InitServiceFilters();
                InitUsersFilter();
                _dateRangeFilter.UpdateFromToControls();
            }
            else
            {
                // Assigns GridEntryMode and passes the same value to SwitchEntryMode in one
                // expression.
                _timeLogGrid.SwitchEntryMode(_timeLogGrid.GridEntryMode = MainSettings.Default.IsFromTo ? EntryMode.FromTo : EntryMode.Duration);
                _timeLogGrid.SwitchDefaultTimeLogsBillable(MainSettings.Default.IsBillable);
                _timeLogGrid.SwitchDurationMeasure(MainSettings.Default.DurationMeasure);
            }
        }

        /// <summary>
        /// Builds the grid filter from the current selections; an unselected customer, project or
        /// task gives a null id, and the user ids come from all selected users.
        /// </summary>
        private TimeLogsGrid.TimeLogGridFilter GetDefaultPartialFilter()
        {
            return new TimeLogsGrid.TimeLogGridFilter
            {
                Approved = _logGridFilter.ApprovedFilter.SelectedValue,
                Invoiced = _logGridFilter.InvoicedFilter.SelectedValue,
                Billable = _logGridFilter.BillableFilter.SelectedValue,
                CustomerId = _logGridFilter.CustomerFilter.SelectedValue == null ? null : (int?)_logGridFilter.CustomerFilter.SelectedValue.CustomerID,
                ProjectId = _logGridFilter.ProjectFilter.SelectedValue == null ? null : (int?)_logGridFilter.ProjectFilter.SelectedValue.ProjectID,
                TaskId = _logGridFilter.TaskFilter.SelectedValue == null ? null : (int?)_logGridFilter.TaskFilter.SelectedValue.TaskID,
                UsersId = _logGridFilter.UserFilter.SelectedValues.ConvertAll(tmpUser => tmpUser.UserId)
            };
        }

        /// <summary>
        /// Clears the grid at once, then loads on a BackgroundWorker so the UI thread stays free;
        /// the period goes in as the worker argument. The busy splash is shown only when the parent
        /// form is open, not minimized and active.
        /// </summary>
        private void BindTimeLogs(DatePeriod period)
        {
            _timeLogGrid.ClearGrid();
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork +=worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.RunWorkerAsync(period);

            if ((ParentForm != null) && (ParentForm.WindowState!=FormWindowState.Minimized) && IsParentFormActive)
            {
                BusySplash.DoWork("Please wait...");
            }
        }

        /// <summary>
        /// Runs off the UI thread; it reads the current user's role and the completed-shown setting
        /// at the moment the load runs.
        /// </summary>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var period = (DatePeriod)e.Argument;
            var res = ALBEZO.BusinessLogic.Operations.TimeEntryService.GetTimeLogsForGrid(period, NavigationHelper.CurrentUser.RoleId, MainSettings.Default.IsCompletedShown);
            e.Result = res;
        }

        /// <summary>
        /// Raised back on the UI thread by BackgroundWorker. e.Result is read only when there is no
        /// error, because reading it after a failed DoWork throws. The loaded rows are filtered
        /// again with the current filter selections, so a reload keeps what the user selected.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                var res = (List<ALBEZO.BusinessObjects.TimeLogInfo>)e.Result;
                _timeLogGrid.UpdateGrid(res);
                _timeLogGrid.ApplyFilter(GetDefaultPartialFilter());
            }
            if (BusySplash.SplashForm.Visible)
            {
                BusySplash.Hide();
            }
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
        }

        /// <summary>
        /// Refresh goes through Activate, so it reloads only if the view had been deactivated;
        /// actions not handled here go to the base view.
        /// </summary>
        public override void PerformAction(object action)
        {
            switch ((Actions)action)
            {
                case Actions.Refresh:
                    Activate();
                    break;
                case Actions.DeleteTimeEntry:
                    _timeLogGrid.DeleteSelectedTimeLog();
                    break;
                case Actions.FilterUpdated:
                    RefreshServiceFilter();
                    break;
                default:
                    base.PerformAction(action);
                    break;
            }
        }

        /// <summary>
        /// Refills both filters before reloading so the new rows are filtered with current
        /// selections.
        /// </summary>
        public void RefreshServiceFilter()
        {
            InitServiceFilters();
            InitUsersFilter();
            BindTimeLogs(_dateRangeFilter.GetSelectedPeriod());
        }

        /// <summary>
        /// Settings are saved only when no handler cancelled the deactivation.
        /// </summary>
        public override void Deactivate(ref bool Cancel)
        {
            base.Deactivate(ref Cancel);
            if (!Cancel)
            {
                SaveSettings();
            }
        }

        /// <summary>
        /// Write-only; shows or hides the whole amount column, including its header label.
        /// </summary>
        private bool AmountStatisticVisible
        {
            set
            {
                _lbAmount.Visible =
                _lbBillableAmount.Visible =
                _lbNonBillableAmount.Visible =
                _lbTotalAmount.Visible = value;
            }
        }

        public override bool CanClose()
        {
            return Persist();
        }

        /// <summary>
        /// Drops a new row that holds only default data before validating, so an untouched new row
        /// does not block closing.
        /// </summary>
        public override bool Persist()
        {
            _timeLogGrid.TryClearNewRowWithDefData();
            return _timeLogGrid.ValidateGrid();
        }

        public override bool Validate()
        {
            return _timeLogGrid.ValidateGrid();
        }

        /// <summary>
        /// Stores the grid layout in settings before the base saves them, which is also where the
        /// constructor reads it back.
        /// </summary>
        public override void SaveSettings()
        {
            MainSettings.Default.TableViewGridSettings = _timeLogGrid.SaveGridLayoutToXml();
            base.SaveSettings();
        }

        /// <summary>
        /// Resets the service, users and property filters.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            _logGridFilter.ResetServiceFilter();
            _logGridFilter.ResetUsersFilter();
            _logGridFilter.ResetPropertyFilter();
        }

        /// <summary>
        /// Sums hour and minute parts separately per group, then carries whole hours out of the
        /// minutes; only Hour and Minute of each duration are read. Example: billable logs of 1:45
        /// and 0:30 give 1 h and 75 min, then 2 h 15 min. The total is built from the raw sums
        /// before each group is carried, which gives the same result.
        /// </summary>
        private void UpdateStatistic(List<TimeLogInfo> timeLogs)
        {
            int durHour = 0;
            int durMinutes = 0;
            int duranHour = 0; 
            int duranMinutes = 0;         
            decimal amount = 0.0M;
            decimal ndoramount = 0.0M;

            int duraHour = 0;
            int duraMinutes = 0;
            decimal amouMount = 0.0M;

            foreach (TimeLogInfo currTimeLog in timeLogs)
            {
                if (currTimeLog.TimeLog.IsBillable)
                {
                    durHour += currTimeLog.TimeLog.Duration.Hour;
                    durMinutes += currTimeLog.TimeLog.Duration.Minute;
                    amount += currTimeLog.TimeLogCost;                    
                }
                else
                {
                    duranHour += currTimeLog.TimeLog.Duration.Hour;
                    duranMinutes += currTimeLog.TimeLog.Duration.Minute;
                    ndoramount += currTimeLog.TimeLogCost;
                }
            }

            //all
            duraHour = durHour + duranHour;
            duraMinutes = durMinutes + duranMinutes;
            amouMount = amount + ndoramount;

            //billable
            durHour += durMinutes / 60;
            durMinutes = durMinutes % 60;

            //non billable
            duranHour += duranMinutes / 60;
            duranMinutes = duranMinutes % 60;

            //all
            duraHour += duraMinutes / 60;
            duraMinutes = duraMinutes % 60;


            // With neither unit selected, the duration labels keep their previous text; the
            // amounts are still updated.
            if (MainSettings.Default.DurationMeasure == DurationMeasure.HoursMinutes)
            {
                lbDuration.Text = string.Format("{0}:{1}", duraHour.ToString("00"), duraMinutes.ToString("00"));
                lbbDuration.Text = string.Format("{0}:{1}", durHour.ToString("00"), durMinutes.ToString("00"));
                lbnDuration.Text = string.Format("{0}:{1}", duranHour.ToString("00"), duranMinutes.ToString("00"));
            }
            else if (MainSettings.Default.DurationMeasure == DurationMeasure.FractionOfHour)
            {
                lbDuration.Text = DurationMeasureConvert.ToFractionsOfHourString(duraHour, duraMinutes);
                lbbDuration.Text = DurationMeasureConvert.ToFractionsOfHourString(durHour, durMinutes);
                lbnDuration.Text = DurationMeasureConvert.ToFractionsOfHourString(duranHour, duranMinutes);
            }

            // Amounts use the current culture's currency format.
            _lbBillableAmount.Text = string.Format("{0:c}", amount);
            _lbNonBillableAmount.Text = string.Format("{0:c}", ndoramount);
            _lbTotalAmount.Text = string.Format("{0:c}", amouMount);
        }

        private void InitServiceFilters()
        {
            _logGridFilter.UpdateDefaultServiceFilter();
        }

        private void InitUsersFilter()
        {
            _logGridFilter.UpdateUserFilter();
        }

        private void FilterInit()
        {
            InitServiceFilters();
            InitUsersFilter();
            _dateRangeFilter.RangeFilter = new LogDateRangeFilterValue();            
        }

        /// <summary>
        /// Set once in the constructor; the private setter keeps other code from replacing it.
        /// </summary>
        public IUpdateActions UpdateViewActions
        {
            get { return _updateViewActions; }
            private set { _updateViewActions = value; }
        }

        /// <summary>
        /// Commits the row being edited when the main window loses focus.
        /// </summary>
        public void MainFromDeactivated()
        {
            _timeLogGrid.EndEditCurrentRow();
        }

        /// <summary>
        /// Makes the delete command visible but disabled whenever the view's actions are updated.
        /// </summary>
        private class TimeEntryViewUpdateActions : IUpdateActions
        {
            public void UpdateActions()
            {
                GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].Visible = true;
                GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].Enabled = false;
            }
        }
    }
}
