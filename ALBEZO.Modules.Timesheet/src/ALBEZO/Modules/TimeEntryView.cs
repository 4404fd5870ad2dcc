/*
 * Builds a timesheet screen with a filter panel for customer, project, task, billable, invoiced,
 * approved and users, a date-range navigator, a statistics box and an editable grid with delete,
 * approve and unapprove buttons. The constructor hands the grid and the filter controls to a
 * TimeSheetPresenter. The view then feeds the presenter the date bounds, forwards menu actions to
 * it, and shows the totals it reports through TotalChanged. After a deactivation, Activate
 * rebuilds the user list from the remembered checked users, sets the dates, restores settings and
 * asks the presenter to load. Deactivate ends grid edits and saves grid settings, and closing goes
 * through Persist, which saves through the presenter or asks the user and, on No, discards the
 * edit.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

using Rensatix.Windows.UI.Framework;
using ALBEZO.Localization;

using ALBEZO.Common;
using DateRange = ALBEZO.Reports.ReportDateRange;
using System.Drawing;
using System.Data;
using System.Collections;
using Infragistics.Win;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.ObjectsTree;
using ALBEZO.Controls.Clasess;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.Controls.ShowHideColumns;
using System.Collections.Generic;

namespace ALBEZO.Modules
{
	public class TimeEntryView : SinglepaneView
    {
        #region Private fields
        private Panel _pnFilter;
        /// <summary>
        /// Created in the constructor after the date navigator is filled, so handlers that run
        /// before that point find it null.
        /// </summary>
        private TimeSheetPresenter _timeSheetPresenter;

        private int persistCount = 0;
        /// <summary>
        /// Records whether the most recent Persist call returned true.
        /// </summary>
        private bool lastPerSistStatus = false;

        private SourceGrid3.DataGrid dataGrid1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceCustomer;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceProjects;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceTasks;
        private CheckedListBox _clbUsers;
        private Label _lbUsers;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ubcBillable;
        private GroupBox gbDayNavigator;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cbxDayNav;
        private Label _lblDayNav;
        private DateTimePicker _dtpFrom;
        private Label _lbSelect;
        private DateTimePicker _dtpTo;
        private Label _lbTo;
        private Button button1;
        private Label lbDuration;
        private Label lbnDuration;
        private Label lbbDuration;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;
        private GroupBox gbStatistics;
        private Label lbBillible1;
        private Label lbNBillable;
        private Label lbTotal;
        private GroupBox gbFilter;
        private Label lbBillible;
        private Label lbTasks;
        private Label lbProjects;
        private Label lbCustomer;

        /// <summary>
        /// Maps a display name to a user id, with the "All" text mapped to 0; it is filled only in
        /// the pro version.
        /// </summary>
        private Hashtable users = new Hashtable();
        private bool showDialog = true;
        /// <summary>
        /// Snapshot of the users checked in the users list. It survives deactivation so Activate
        /// can re-check the same users when it rebuilds the list.
        /// </summary>
        private List<User> _lastSelectedUsers;

        private Label label1;
        private Label label2;
        private Label _lbBillableAmount;
        private Label _lbTotalAmount;
        private Label _lbNonBillableAmount;
        private System.Windows.Forms.CheckBox _cbShowGridCheckBox;
        private ItemsOperationsPane itemsOperationsPane1;
        private ApproveTimeLogs approveTimeLogs1;
        private UnapproveTimeLogs unapproveTimeLogs1;
        private DeleteTimeLogsFromGrid deleteTimeLogsFromGrid3;
        private PictureBox _pbUser;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _uceApproved;
        private Label _lbApproved;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _uceInvoiced;
        private Label _lbInvoiced;
        private ToolTip _toolTip;
        private ShowHideColumns _showHideColumns;
        private DataColumn _dataclmn;

        /// <summary>
        /// Looks up a localized string keyed by this view's type and the given name.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(TimeEntryView), name);
        }
		#endregion

		private System.ComponentModel.IContainer components = null;

		#region Contructors and Initialization methods.
		public TimeEntryView()
		{
			InitializeComponent();
			
			GlobalizatorRegisrty.Globalizator.Translate(this);
			
			// Each item's data value is a DateRange member, and _cbxDayNav_SelectedIndexChanged
			// switches on it.
			_cbxDayNav.Items.Add((object)DateRange.Select, GetString("CbIndexSelect"));
			_cbxDayNav.Items.Add((object)DateRange.Today, GetString("CbIndexToday"));
			_cbxDayNav.Items.Add((object)DateRange.Yesterday, GetString("CbIndexYesterday"));
			_cbxDayNav.Items.Add((object)DateRange.ThisWeek, GetString("CbIndexThisWeek"));
			_cbxDayNav.Items.Add((object)DateRange.LastWeek, GetString("CbIndexLastWeek"));
			_cbxDayNav.Items.Add((object)DateRange.ThisMonth, GetString("CbIndexThisMonth"));
			_cbxDayNav.Items.Add((object)DateRange.LastMonth, GetString("CbIndexLastMonth"));
			_cbxDayNav.Items.Add((object)DateRange.ThisYear, GetString("CbIndexThisYear"));
			_cbxDayNav.Items.Add((object)DateRange.LastYear, GetString("CbIndexLastyear"));
			// Index 3 is the fourth item added, ThisWeek. Selecting it raises ValueChanged, which
			// sets both date pickers while _timeSheetPresenter is still null.
			_cbxDayNav.SelectedIndex = 3;

            // A null data value stands for no filter. It sits beside the designer's Yes and No
            // items, and Reset returns each combo to it.
            ubcBillable.Items.Add(null, GetString("All"));
            ubcBillable.SortStyle = ValueListSortStyle.Ascending;

            _uceInvoiced.Items.Add(null, GetString("All"));
            _uceInvoiced.SortStyle = ValueListSortStyle.Ascending;

            _uceApproved.Items.Add(null, GetString("All"));
            _uceApproved.SortStyle = ValueListSortStyle.Ascending;

            // The presenter keeps references to these controls, so they must already be created by
            // InitializeComponent.
            _timeSheetPresenter = new TimeSheetPresenter(this.dataGrid1, uceCustomer,
				uceProjects, uceTasks, ubcBillable, _clbUsers, _uceInvoiced, _uceApproved);
            _timeSheetPresenter.TotalChanged += new TimeSheetPresenter.TotalChangedEventHandler(totalChanged);

            _lastSelectedUsers = new List<User>();

			// Hashtable.Add throws on a repeated key, so two users with the same display name, or
			// one named like the "All" text, would throw here.
			ArrayList userslist = SecurityHelper.Users();
			_clbUsers.Items.Clear();
			users.Clear();
			if (SecurityManager.IsProVersion())
			{
				users.Add(GetString("All"), 0);
				foreach (User usr in userslist)
					users.Add(usr.DisplayName, usr.UserId);
			}

			// The users filter is hidden by default and shown only to an Admin in the pro version.
			_lbUsers.Visible = _pbUser.Visible = _clbUsers.Visible = false;
			if (SecurityManager.IsProVersion())
			{
                if (NavigationHelper.CurrentUser.RoleId == Roles.Admin)
				{
					_lbUsers.Visible = _pbUser.Visible = _clbUsers.Visible = true;
				}
			}

            _showHideColumns.BringToFront();
            _showHideColumns.GridColumnsSettings = GridSettingsManager.Instance.TimeSheetColumnsSettings.GetSettingsList();

            // Money columns in the statistics box are shown only to admins, while time totals are
            // always shown.
            AmountStatisticVisible = (NavigationHelper.CurrentUser.RoleId == Roles.Admin);

            Trace.WriteLineIf(Common.LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView .ctor called"));
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.ValueListItem ubcBillable_ValueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ubcBillable_ValueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem _uceApproved_ValueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem _uceApproved_ValueListItem2 = new Infragistics.Win.ValueListItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeEntryView));
            Infragistics.Win.ValueListItem _uceInvoiced_ValueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem _uceInvoiced_ValueListItem2 = new Infragistics.Win.ValueListItem();
            this._pnFilter = new System.Windows.Forms.Panel();
            this.gbStatistics = new System.Windows.Forms.GroupBox();
            this._lbNonBillableAmount = new System.Windows.Forms.Label();
            this._lbTotalAmount = new System.Windows.Forms.Label();
            this._lbBillableAmount = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbbDuration = new System.Windows.Forms.Label();
            this.lbBillible1 = new System.Windows.Forms.Label();
            this.lbnDuration = new System.Windows.Forms.Label();
            this.lbNBillable = new System.Windows.Forms.Label();
            this.lbDuration = new System.Windows.Forms.Label();
            this.lbTotal = new System.Windows.Forms.Label();
            this.gbDayNavigator = new System.Windows.Forms.GroupBox();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._lbTo = new System.Windows.Forms.Label();
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._lbSelect = new System.Windows.Forms.Label();
            this._cbxDayNav = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._lblDayNav = new System.Windows.Forms.Label();
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this._uceApproved = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._lbApproved = new System.Windows.Forms.Label();
            this._uceInvoiced = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._lbInvoiced = new System.Windows.Forms.Label();
            this._pbUser = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ubcBillable = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lbBillible = new System.Windows.Forms.Label();
            this._clbUsers = new System.Windows.Forms.CheckedListBox();
            this._lbUsers = new System.Windows.Forms.Label();
            this.uceTasks = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lbTasks = new System.Windows.Forms.Label();
            this.uceProjects = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lbProjects = new System.Windows.Forms.Label();
            this.uceCustomer = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lbCustomer = new System.Windows.Forms.Label();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.itemsOperationsPane1 = new ALBEZO.Controls.ItemsOperations.ItemsOperationsPane();
            this._showHideColumns = new ALBEZO.Controls.ShowHideColumns.ShowHideColumns();
            this.dataGrid1 = new SourceGrid3.DataGrid();
            this.deleteTimeLogsFromGrid3 = new ALBEZO.Controls.ItemsOperations.DeleteTimeLogsFromGrid();
            this.approveTimeLogs1 = new ALBEZO.Controls.ItemsOperations.ApproveTimeLogs();
            this.unapproveTimeLogs1 = new ALBEZO.Controls.ItemsOperations.UnapproveTimeLogs();
            this._pnFilter.SuspendLayout();
            this.gbStatistics.SuspendLayout();
            this.gbDayNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbxDayNav)).BeginInit();
            this.gbFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._uceApproved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._uceInvoiced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ubcBillable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceProjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceCustomer)).BeginInit();
            this.itemsOperationsPane1.InnerGridPanel.SuspendLayout();
            this.itemsOperationsPane1.InnerPanel.SuspendLayout();
            this.itemsOperationsPane1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnFilter
            // 
            this._pnFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._pnFilter.Controls.Add(this.gbStatistics);
            this._pnFilter.Controls.Add(this.gbDayNavigator);
            this._pnFilter.Controls.Add(this.gbFilter);
            this._pnFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnFilter.Location = new System.Drawing.Point(0, 0);
            this._pnFilter.Name = "_pnFilter";
            this._pnFilter.Size = new System.Drawing.Size(976, 150);
            this._pnFilter.TabIndex = 1;
            // 
            // gbStatistics
            // 
            this.gbStatistics.Controls.Add(this._lbNonBillableAmount);
            this.gbStatistics.Controls.Add(this._lbTotalAmount);
            this.gbStatistics.Controls.Add(this._lbBillableAmount);
            this.gbStatistics.Controls.Add(this.label2);
            this.gbStatistics.Controls.Add(this.label1);
            this.gbStatistics.Controls.Add(this.lbbDuration);
            this.gbStatistics.Controls.Add(this.lbBillible1);
            this.gbStatistics.Controls.Add(this.lbnDuration);
            this.gbStatistics.Controls.Add(this.lbNBillable);
            this.gbStatistics.Controls.Add(this.lbDuration);
            this.gbStatistics.Controls.Add(this.lbTotal);
            this.gbStatistics.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbStatistics.Location = new System.Drawing.Point(632, 8);
            this.gbStatistics.Name = "gbStatistics";
            this.gbStatistics.Size = new System.Drawing.Size(248, 136);
            this.gbStatistics.TabIndex = 12;
            this.gbStatistics.TabStop = false;
            this.gbStatistics.Text = "Statistics";
            // 
            // _lbNonBillableAmount
            // 
            this._lbNonBillableAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbNonBillableAmount.Location = new System.Drawing.Point(160, 56);
            this._lbNonBillableAmount.Name = "_lbNonBillableAmount";
            this._lbNonBillableAmount.Size = new System.Drawing.Size(72, 23);
            this._lbNonBillableAmount.TabIndex = 22;
            this._lbNonBillableAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lbTotalAmount
            // 
            this._lbTotalAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTotalAmount.Location = new System.Drawing.Point(160, 80);
            this._lbTotalAmount.Name = "_lbTotalAmount";
            this._lbTotalAmount.Size = new System.Drawing.Size(72, 23);
            this._lbTotalAmount.TabIndex = 21;
            this._lbTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lbBillableAmount
            // 
            this._lbBillableAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbBillableAmount.Location = new System.Drawing.Point(160, 32);
            this._lbBillableAmount.Name = "_lbBillableAmount";
            this._lbBillableAmount.Size = new System.Drawing.Size(72, 23);
            this._lbBillableAmount.TabIndex = 20;
            this._lbBillableAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(160, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 19;
            this.label2.Text = "Amount";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(100, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 23);
            this.label1.TabIndex = 18;
            this.label1.Text = "Time";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbbDuration
            // 
            this.lbbDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbDuration.Location = new System.Drawing.Point(100, 32);
            this.lbbDuration.Name = "lbbDuration";
            this.lbbDuration.Size = new System.Drawing.Size(48, 23);
            this.lbbDuration.TabIndex = 17;
            this.lbbDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbBillible1
            // 
            this.lbBillible1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbBillible1.Location = new System.Drawing.Point(10, 32);
            this.lbBillible1.Name = "lbBillible1";
            this.lbBillible1.Size = new System.Drawing.Size(80, 23);
            this.lbBillible1.TabIndex = 16;
            this.lbBillible1.Text = "Billable:";
            this.lbBillible1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbnDuration
            // 
            this.lbnDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbnDuration.Location = new System.Drawing.Point(100, 56);
            this.lbnDuration.Name = "lbnDuration";
            this.lbnDuration.Size = new System.Drawing.Size(48, 23);
            this.lbnDuration.TabIndex = 15;
            this.lbnDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbNBillable
            // 
            this.lbNBillable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbNBillable.Location = new System.Drawing.Point(10, 56);
            this.lbNBillable.Name = "lbNBillable";
            this.lbNBillable.Size = new System.Drawing.Size(78, 23);
            this.lbNBillable.TabIndex = 14;
            this.lbNBillable.Text = "Non Billable:";
            this.lbNBillable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbDuration
            // 
            this.lbDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbDuration.Location = new System.Drawing.Point(100, 80);
            this.lbDuration.Name = "lbDuration";
            this.lbDuration.Size = new System.Drawing.Size(48, 23);
            this.lbDuration.TabIndex = 13;
            this.lbDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbTotal
            // 
            this.lbTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbTotal.Location = new System.Drawing.Point(10, 80);
            this.lbTotal.Name = "lbTotal";
            this.lbTotal.Size = new System.Drawing.Size(80, 23);
            this.lbTotal.TabIndex = 12;
            this.lbTotal.Text = "Total duration:";
            this.lbTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbDayNavigator
            // 
            this.gbDayNavigator.Controls.Add(this._dtpTo);
            this.gbDayNavigator.Controls.Add(this._lbTo);
            this.gbDayNavigator.Controls.Add(this._dtpFrom);
            this.gbDayNavigator.Controls.Add(this._lbSelect);
            this.gbDayNavigator.Controls.Add(this._cbxDayNav);
            this.gbDayNavigator.Controls.Add(this._lblDayNav);
            this.gbDayNavigator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbDayNavigator.Location = new System.Drawing.Point(418, 8);
            this.gbDayNavigator.Name = "gbDayNavigator";
            this.gbDayNavigator.Size = new System.Drawing.Size(207, 136);
            this.gbDayNavigator.TabIndex = 9;
            this.gbDayNavigator.TabStop = false;
            this.gbDayNavigator.Text = "Day Navigator";
            // 
            // _dtpTo
            // 
            this._dtpTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpTo.Location = new System.Drawing.Point(81, 80);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.Size = new System.Drawing.Size(120, 20);
            this._dtpTo.TabIndex = 13;
            this._dtpTo.Value = new System.DateTime(2006, 3, 15, 0, 0, 0, 0);
            this._dtpTo.ValueChanged += new System.EventHandler(this._dtpTo_ValueChanged);
            // 
            // _lbTo
            // 
            this._lbTo.AutoSize = true;
            this._lbTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lbTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTo.Location = new System.Drawing.Point(5, 84);
            this._lbTo.Name = "_lbTo";
            this._lbTo.Size = new System.Drawing.Size(19, 13);
            this._lbTo.TabIndex = 12;
            this._lbTo.Text = "to:";
            this._lbTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dtpFrom
            // 
            this._dtpFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpFrom.Location = new System.Drawing.Point(81, 56);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.Size = new System.Drawing.Size(120, 20);
            this._dtpFrom.TabIndex = 11;
            this._dtpFrom.Value = new System.DateTime(2006, 3, 15, 0, 0, 0, 0);
            this._dtpFrom.ValueChanged += new System.EventHandler(this._dtpFrom_ValueChanged);
            // 
            // _lbSelect
            // 
            this._lbSelect.AutoSize = true;
            this._lbSelect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lbSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbSelect.Location = new System.Drawing.Point(5, 61);
            this._lbSelect.Name = "_lbSelect";
            this._lbSelect.Size = new System.Drawing.Size(30, 13);
            this._lbSelect.TabIndex = 10;
            this._lbSelect.Text = "from:";
            this._lbSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxDayNav
            // 
            this._cbxDayNav.AutoSize = true;
            this._cbxDayNav.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cbxDayNav.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbxDayNav.Location = new System.Drawing.Point(81, 32);
            this._cbxDayNav.Name = "_cbxDayNav";
            this._cbxDayNav.Size = new System.Drawing.Size(120, 21);
            this._cbxDayNav.TabIndex = 9;
            this._cbxDayNav.ValueChanged += new System.EventHandler(this._cbxDayNav_SelectedIndexChanged);
            // 
            // _lblDayNav
            // 
            this._lblDayNav.AutoSize = true;
            this._lblDayNav.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lblDayNav.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblDayNav.Location = new System.Drawing.Point(5, 36);
            this._lblDayNav.Name = "_lblDayNav";
            this._lblDayNav.Size = new System.Drawing.Size(67, 13);
            this._lblDayNav.TabIndex = 8;
            this._lblDayNav.Text = "Select range";
            this._lblDayNav.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbFilter
            // 
            this.gbFilter.Controls.Add(this._uceApproved);
            this.gbFilter.Controls.Add(this._lbApproved);
            this.gbFilter.Controls.Add(this._uceInvoiced);
            this.gbFilter.Controls.Add(this._lbInvoiced);
            this.gbFilter.Controls.Add(this._pbUser);
            this.gbFilter.Controls.Add(this.pictureBox3);
            this.gbFilter.Controls.Add(this.pictureBox1);
            this.gbFilter.Controls.Add(this.pictureBox2);
            this.gbFilter.Controls.Add(this.button1);
            this.gbFilter.Controls.Add(this.ubcBillable);
            this.gbFilter.Controls.Add(this.lbBillible);
            this.gbFilter.Controls.Add(this._clbUsers);
            this.gbFilter.Controls.Add(this._lbUsers);
            this.gbFilter.Controls.Add(this.uceTasks);
            this.gbFilter.Controls.Add(this.lbTasks);
            this.gbFilter.Controls.Add(this.uceProjects);
            this.gbFilter.Controls.Add(this.lbProjects);
            this.gbFilter.Controls.Add(this.uceCustomer);
            this.gbFilter.Controls.Add(this.lbCustomer);
            this.gbFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbFilter.Location = new System.Drawing.Point(8, 8);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.Size = new System.Drawing.Size(404, 136);
            this.gbFilter.TabIndex = 8;
            this.gbFilter.TabStop = false;
            this.gbFilter.Text = "Filter";
            // 
            // _uceApproved
            // 
            this._uceApproved.AutoSize = true;
            this._uceApproved.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._uceApproved.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _uceApproved_ValueListItem1.DataValue = true;
            _uceApproved_ValueListItem1.DisplayText = "Yes";
            _uceApproved_ValueListItem2.DataValue = false;
            _uceApproved_ValueListItem2.DisplayText = "No";
            this._uceApproved.Items.Add(_uceApproved_ValueListItem1);
            this._uceApproved.Items.Add(_uceApproved_ValueListItem2);
            this._uceApproved.Location = new System.Drawing.Point(178, 80);
            this._uceApproved.Name = "_uceApproved";
            this._uceApproved.NullText = "All";
            this._uceApproved.Size = new System.Drawing.Size(56, 21);
            this._uceApproved.TabIndex = 107;
            // 
            // _lbApproved
            // 
            this._lbApproved.AutoSize = true;
            this._lbApproved.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lbApproved.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbApproved.Location = new System.Drawing.Point(122, 83);
            this._lbApproved.Name = "_lbApproved";
            this._lbApproved.Size = new System.Drawing.Size(53, 13);
            this._lbApproved.TabIndex = 106;
            this._lbApproved.Text = "Approved";
            // 
            // _uceInvoiced
            // 
            this._uceInvoiced.AutoSize = true;
            this._uceInvoiced.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._uceInvoiced.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _uceInvoiced_ValueListItem1.DataValue = -1;
            _uceInvoiced_ValueListItem1.DisplayText = "Yes";
            _uceInvoiced_ValueListItem2.DataValue = 0;
            _uceInvoiced_ValueListItem2.DisplayText = "No";
            this._uceInvoiced.Items.Add(_uceInvoiced_ValueListItem1);
            this._uceInvoiced.Items.Add(_uceInvoiced_ValueListItem2);
            this._uceInvoiced.Location = new System.Drawing.Point(178, 56);
            this._uceInvoiced.Name = "_uceInvoiced";
            this._uceInvoiced.NullText = "All";
            this._uceInvoiced.Size = new System.Drawing.Size(56, 21);
            this._uceInvoiced.TabIndex = 105;
            // 
            // _lbInvoiced
            // 
            this._lbInvoiced.AutoSize = true;
            this._lbInvoiced.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lbInvoiced.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbInvoiced.Location = new System.Drawing.Point(122, 59);
            this._lbInvoiced.Name = "_lbInvoiced";
            this._lbInvoiced.Size = new System.Drawing.Size(48, 13);
            this._lbInvoiced.TabIndex = 104;
            this._lbInvoiced.Text = "Invoiced";
            // 
            // _pbUser
            // 
            this._pbUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._pbUser.Image = ((System.Drawing.Image)(resources.GetObject("_pbUser.Image")));
            this._pbUser.Location = new System.Drawing.Point(249, 33);
            this._pbUser.Name = "_pbUser";
            this._pbUser.Size = new System.Drawing.Size(16, 16);
            this._pbUser.TabIndex = 103;
            this._pbUser.TabStop = false;
            this._toolTip.SetToolTip(this._pbUser, "User");
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(8, 80);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.TabIndex = 52;
            this.pictureBox3.TabStop = false;
            this._toolTip.SetToolTip(this.pictureBox3, "Task");
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 56);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 51;
            this.pictureBox1.TabStop = false;
            this._toolTip.SetToolTip(this.pictureBox1, "Project");
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(8, 32);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 50;
            this.pictureBox2.TabStop = false;
            this._toolTip.SetToolTip(this.pictureBox2, "Customer");
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.button1.Location = new System.Drawing.Point(314, 106);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "Reset";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ubcBillable
            // 
            this.ubcBillable.AutoSize = true;
            this.ubcBillable.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ubcBillable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            ubcBillable_ValueListItem1.DataValue = true;
            ubcBillable_ValueListItem1.DisplayText = "Yes";
            ubcBillable_ValueListItem2.DataValue = false;
            ubcBillable_ValueListItem2.DisplayText = "No";
            this.ubcBillable.Items.Add(ubcBillable_ValueListItem1);
            this.ubcBillable.Items.Add(ubcBillable_ValueListItem2);
            this.ubcBillable.Location = new System.Drawing.Point(178, 32);
            this.ubcBillable.Name = "ubcBillable";
            this.ubcBillable.NullText = "All";
            this.ubcBillable.Size = new System.Drawing.Size(56, 21);
            this.ubcBillable.TabIndex = 19;
            // 
            // lbBillible
            // 
            this.lbBillible.AutoSize = true;
            this.lbBillible.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lbBillible.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbBillible.Location = new System.Drawing.Point(124, 35);
            this.lbBillible.Name = "lbBillible";
            this.lbBillible.Size = new System.Drawing.Size(40, 13);
            this.lbBillible.TabIndex = 18;
            this.lbBillible.Text = "Billable";
            // 
            // _clbUsers
            // 
            this._clbUsers.CheckOnClick = true;
            this._clbUsers.DisplayMember = "DisplayName";
            this._clbUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._clbUsers.Location = new System.Drawing.Point(272, 32);
            this._clbUsers.Name = "_clbUsers";
            this._clbUsers.Size = new System.Drawing.Size(117, 64);
            this._clbUsers.Sorted = true;
            this._clbUsers.TabIndex = 17;
            this._clbUsers.SelectedIndexChanged += new System.EventHandler(this._clbUsers_SelectedIndexChanged);
            // 
            // _lbUsers
            // 
            this._lbUsers.AutoSize = true;
            this._lbUsers.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lbUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbUsers.Location = new System.Drawing.Point(294, 33);
            this._lbUsers.Name = "_lbUsers";
            this._lbUsers.Size = new System.Drawing.Size(37, 13);
            this._lbUsers.TabIndex = 16;
            this._lbUsers.Text = "Users:";
            this._lbUsers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lbUsers.Visible = false;
            // 
            // uceTasks
            // 
            this.uceTasks.AutoSize = true;
            this.uceTasks.DropDownListWidth = 200;
            this.uceTasks.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.uceTasks.Location = new System.Drawing.Point(28, 79);
            this.uceTasks.Name = "uceTasks";
            this.uceTasks.Size = new System.Drawing.Size(88, 21);
            this.uceTasks.TabIndex = 15;
            // 
            // lbTasks
            // 
            this.lbTasks.AutoSize = true;
            this.lbTasks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lbTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbTasks.Location = new System.Drawing.Point(24, 80);
            this.lbTasks.Name = "lbTasks";
            this.lbTasks.Size = new System.Drawing.Size(31, 13);
            this.lbTasks.TabIndex = 14;
            this.lbTasks.Text = "Task";
            this.lbTasks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbTasks.Visible = false;
            // 
            // uceProjects
            // 
            this.uceProjects.AutoSize = true;
            this.uceProjects.DropDownListWidth = 200;
            this.uceProjects.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceProjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.uceProjects.Location = new System.Drawing.Point(28, 55);
            this.uceProjects.Name = "uceProjects";
            this.uceProjects.Size = new System.Drawing.Size(88, 21);
            this.uceProjects.TabIndex = 13;
            // 
            // lbProjects
            // 
            this.lbProjects.AutoSize = true;
            this.lbProjects.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lbProjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbProjects.Location = new System.Drawing.Point(24, 56);
            this.lbProjects.Name = "lbProjects";
            this.lbProjects.Size = new System.Drawing.Size(40, 13);
            this.lbProjects.TabIndex = 12;
            this.lbProjects.Text = "Project";
            this.lbProjects.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbProjects.Visible = false;
            // 
            // uceCustomer
            // 
            this.uceCustomer.AutoSize = true;
            this.uceCustomer.DropDownListWidth = 200;
            this.uceCustomer.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.uceCustomer.Location = new System.Drawing.Point(28, 31);
            this.uceCustomer.Name = "uceCustomer";
            this.uceCustomer.Size = new System.Drawing.Size(88, 21);
            this.uceCustomer.TabIndex = 11;
            // 
            // lbCustomer
            // 
            this.lbCustomer.AutoSize = true;
            this.lbCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lbCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbCustomer.Location = new System.Drawing.Point(24, 32);
            this.lbCustomer.Name = "lbCustomer";
            this.lbCustomer.Size = new System.Drawing.Size(51, 13);
            this.lbCustomer.TabIndex = 10;
            this.lbCustomer.Text = "Customer";
            this.lbCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCustomer.Visible = false;
            // 
            // itemsOperationsPane1
            // 
            this.itemsOperationsPane1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.itemsOperationsPane1.Controls.Add(this._showHideColumns);
            this.itemsOperationsPane1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemsOperationsPane1.EnabledGroupOperationPane = true;
            // 
            // itemsOperationsPane1.InnerGridPanel
            // 
            this.itemsOperationsPane1.InnerGridPanel.Controls.Add(this.dataGrid1);
            this.itemsOperationsPane1.InnerGridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemsOperationsPane1.InnerGridPanel.Location = new System.Drawing.Point(0, 32);
            this.itemsOperationsPane1.InnerGridPanel.Margin = new System.Windows.Forms.Padding(1);
            this.itemsOperationsPane1.InnerGridPanel.Name = "innerGridPanel1";
            this.itemsOperationsPane1.InnerGridPanel.Size = new System.Drawing.Size(976, 319);
            this.itemsOperationsPane1.InnerGridPanel.TabIndex = 0;
            // 
            // itemsOperationsPane1.InnerPanel
            // 
            this.itemsOperationsPane1.InnerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemsOperationsPane1.InnerPanel.Controls.Add(this.deleteTimeLogsFromGrid3);
            this.itemsOperationsPane1.InnerPanel.Controls.Add(this.approveTimeLogs1);
            this.itemsOperationsPane1.InnerPanel.Controls.Add(this.unapproveTimeLogs1);
            this.itemsOperationsPane1.InnerPanel.Location = new System.Drawing.Point(94, 0);
            this.itemsOperationsPane1.InnerPanel.Name = "OperationsPaneDesigner1";
            this.itemsOperationsPane1.InnerPanel.Size = new System.Drawing.Size(825, 29);
            this.itemsOperationsPane1.InnerPanel.TabIndex = 3;
            this.itemsOperationsPane1.Location = new System.Drawing.Point(0, 150);
            this.itemsOperationsPane1.Name = "itemsOperationsPane1";
            this.itemsOperationsPane1.Size = new System.Drawing.Size(976, 351);
            this.itemsOperationsPane1.TabIndex = 3;
            // 
            // _showHideColumns
            // 
            this._showHideColumns.AutoSize = true;
            this._showHideColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._showHideColumns.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._showHideColumns.GridColumnsSettings = null;
            this._showHideColumns.Location = new System.Drawing.Point(632, 0);
            this._showHideColumns.Name = "_showHideColumns";
            this._showHideColumns.Size = new System.Drawing.Size(126, 26);
            this._showHideColumns.TabIndex = 2;
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataGrid1.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.FixedRows = 1;
            this.dataGrid1.GridToolTipActive = true;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(976, 319);
            this.dataGrid1.SpecialKeys = ((SourceGrid3.GridSpecialKeys)(((((((SourceGrid3.GridSpecialKeys.Arrows | SourceGrid3.GridSpecialKeys.Tab) 
            | SourceGrid3.GridSpecialKeys.PageDownUp) 
            | SourceGrid3.GridSpecialKeys.Enter) 
            | SourceGrid3.GridSpecialKeys.Escape) 
            | SourceGrid3.GridSpecialKeys.Control) 
            | SourceGrid3.GridSpecialKeys.Shift)));
            this.dataGrid1.StyleGrid = null;
            this.dataGrid1.TabIndex = 2;
            // 
            // deleteTimeLogsFromGrid3
            // 
            this.deleteTimeLogsFromGrid3.ItemsSource = null;
            this.deleteTimeLogsFromGrid3.Location = new System.Drawing.Point(3, 3);
            this.deleteTimeLogsFromGrid3.Name = "deleteTimeLogsFromGrid3";
            this.deleteTimeLogsFromGrid3.Size = new System.Drawing.Size(56, 22);
            this.deleteTimeLogsFromGrid3.TabIndex = 4;
            // 
            // approveTimeLogs1
            // 
            this.approveTimeLogs1.ItemsSource = null;
            this.approveTimeLogs1.Location = new System.Drawing.Point(65, 3);
            this.approveTimeLogs1.Name = "approveTimeLogs1";
            this.approveTimeLogs1.Size = new System.Drawing.Size(70, 22);
            this.approveTimeLogs1.TabIndex = 1;
            // 
            // unapproveTimeLogs1
            // 
            this.unapproveTimeLogs1.ItemsSource = null;
            this.unapproveTimeLogs1.Location = new System.Drawing.Point(141, 3);
            this.unapproveTimeLogs1.Name = "unapproveTimeLogs1";
            this.unapproveTimeLogs1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.unapproveTimeLogs1.Size = new System.Drawing.Size(70, 22);
            this.unapproveTimeLogs1.TabIndex = 2;
            // 
            // TimeEntryView
            // 
            this.Controls.Add(this.itemsOperationsPane1);
            this.Controls.Add(this._pnFilter);
            this.Name = "TimeEntryView";
            this.Size = new System.Drawing.Size(976, 501);
            this._pnFilter.ResumeLayout(false);
            this.gbStatistics.ResumeLayout(false);
            this.gbDayNavigator.ResumeLayout(false);
            this.gbDayNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbxDayNav)).EndInit();
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._uceApproved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._uceInvoiced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ubcBillable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceProjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceCustomer)).EndInit();
            this.itemsOperationsPane1.InnerGridPanel.ResumeLayout(false);
            this.itemsOperationsPane1.InnerPanel.ResumeLayout(false);
            this.itemsOperationsPane1.ResumeLayout(false);
            this.itemsOperationsPane1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region WorkSpaceView methods.
        /// <summary>
        /// Rebuilds state only while the base-class flag isDeactivated is set, so calling it again
        /// on an active view only writes the trace lines.
        /// </summary>
        public override void Activate()
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Activate() enter"));
            
            if (isDeactivated)
            {
                // Handlers are removed while the users list and date filters are rebuilt, and they
                // are set again only after View(null) has loaded the grid.
                _timeSheetPresenter.RemoveHandlers();

				_clbUsers.Items.Clear();

                // The "All" entry is a User with id 0, and Reset finds it by that id. With no
                // earlier selection it is checked and recorded as the selection.
                User fakeAll = new User(GetString("All"), null, 0, null,
					Roles.None, null, true, 0, null, null);
                
                if (_lastSelectedUsers.Count == 0)
                {
                    _lastSelectedUsers.Add(fakeAll);
                    _clbUsers.Items.Add(fakeAll, true);
                }
                else
                {
                    _clbUsers.Items.Add(fakeAll, _lastSelectedUsers.Exists(delegate(User tmp) { return fakeAll.UserId == tmp.UserId; }));
                }

				// Each user is re-checked if its id matches one in _lastSelectedUsers. For
				// example, if ids 0 and 7 were checked, "All" and user 7 come back checked.
				foreach (User user in AllUsers.Values)
				{
                    _clbUsers.Items.Add(user, _lastSelectedUsers.Exists(delegate(User tmp) { return user.UserId == tmp.UserId; }));
				}

                _timeSheetPresenter.FromFilter = _dtpFrom.Value;
                // The presenter gets the day after the picked end date. A range picked as 1 to 3
                // March therefore passes 4 March as the upper bound.
                _timeSheetPresenter.ToFilter = _dtpTo.Value.AddDays(1);
                this.RestoreSettings();
				_timeSheetPresenter.View(null);
				base.Activate();

				_timeSheetPresenter.SetHandlers();
				this.GroupOperationPanelEnabled = true;
            }

            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Activate() finished"));
        }

        /// <summary>
        /// Disables the editing and clipboard commands, then lets UpdateTimeEntryActionsStatus
        /// enable only adding a time entry.
        /// </summary>
        private void UpdateActionsStatus()
        {
            GUIHelper.Manager.Commands[Actions.Copy.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.Cut.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.Paste.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.ClearFormat.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.Formatting.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.Increment.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.Decrement.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.Clone.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.Refresh.ToString()].Enabled = false;
            UpdateTimeEntryActionsStatus();
        }

        private void UpdateTimeEntryActionsStatus()
        {
            GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()].Enabled = true;
            GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].Enabled = false;
        }

        /// <summary>
        /// Routes menu actions to the presenter; any action not listed falls through to the base
        /// view.
        /// </summary>
        public override void PerformAction(object action)
        {
            Actions actionType = (Actions)action;

            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView PerformAction enter, action {0}", actionType.ToString()));

            switch (actionType)
            {
                case Actions.SaveEntity:
                    this._timeSheetPresenter.SaveCurrentRow(true);
                    break;

                case Actions.Refresh:
                    // Refresh re-runs Activate, which only reloads when the view is flagged as
                    // deactivated.
                    this.Activate();
                    break;

                case Actions.AddTimeEntry:
                    this._timeSheetPresenter.AddTimeEntry();
                    break;

                case Actions.DeleteTimeEntry:
                    this._timeSheetPresenter.DeteteTimeEntry();
                    break;

                case Actions.FilterUpdated:
                    this._timeSheetPresenter.updateFilters();
                    break;

                default:
                    base.PerformAction(action);
                    break;
            }

            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView PerformAction finished"));
        }

        /// <summary>
        /// Commits any cell being edited (EndEdit(false)) and the editing row before the grid
        /// columns are cleared.
        /// </summary>
        public override void Deactivate(ref bool Cancel)
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Deactivate enter"));
            
            SourceGrid3.CellContext cellContext = new SourceGrid3.CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
            if (cellContext.Cell != null)
            {
                cellContext.EndEdit(false);
            }

            dataGrid1.EndEditingRow(false);

            // A failure while clearing columns is logged and ignored, so deactivation still saves
            // settings.
            try
            {
                dataGrid1.Columns.SuspendLayout();
                dataGrid1.Columns.Clear();
                dataGrid1.Columns.ResumeLayout();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, "TimeEntryView error : ", ex.Message);
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("Stack trace: {0}", ex.StackTrace));
            }

            this.SaveSettings();
            base.Deactivate(ref Cancel);
			// Grid settings are saved after the base deactivation, which keeps any column layout
			// changes made during it.
			GridSettingsManager.Instance.SaveSettings();

            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Deactivate finished"));
        }

		#endregion

		#region Overrided properties and methods.

		/// <summary>
		/// Pickers can change before the presenter exists, because the constructor selects a range
		/// first, hence the null check. Any exception is swallowed, and the group operations pane
		/// is re-enabled on each change.
		/// </summary>
		private void _dtpFrom_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (_timeSheetPresenter != null)
					_timeSheetPresenter.FromFilter = _dtpFrom.Value;
                GroupOperationPanelEnabled = true;
            }
			catch
			{				
			}
		}

		private void _dtpTo_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (_timeSheetPresenter != null)
					_timeSheetPresenter.ToFilter = _dtpTo.Value.AddDays(1);
                GroupOperationPanelEnabled = true;
            }
			catch
			{				
			}
		}
		
        public override void SaveSettings()
		{
		}

        /// <summary>
        /// Write-only switch for the amount column of the statistics box, covering its heading and
        /// the three amount labels.
        /// </summary>
        private bool AmountStatisticVisible
        {
            set
            {
                // amount statistic
                label2.Visible =
                    _lbBillableAmount.Visible =
                    _lbNonBillableAmount.Visible =
                    _lbTotalAmount.Visible = value;
            }
        }

        private void RefreshLayout()
        {
            string s = Config.Instance.TimeEntitySettings.VisibleColumns;
        }

        /// <summary>
        /// Replaces the saved selection with every item checked at this moment; each item in the
        /// list is a User, as Activate adds them.
        /// </summary>
        private void _clbUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            _lastSelectedUsers.Clear();

            foreach (User user in _clbUsers.CheckedItems)
            {
                _lastSelectedUsers.Add(user);
            }
        }
        #endregion
        
        #region Save

        #region WorkspaceView properties

        /// <summary>
        /// A view may close only when Persist reports the edits were saved or discarded.
        /// </summary>
        public override bool CanClose()
        {
            return this.Persist();
            
        }

        /// <summary>
        /// Commits the first selected grid row before asking the presenter to persist. If the
        /// presenter returns false, the user is asked whether to go on.
        /// </summary>
        public override bool Persist()
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Persist enter"));

            DataRowView dataRow = null;

                if (dataGrid1.SelectedDataRows.Length >0)
                {
                    dataRow = dataGrid1.SelectedDataRows[0];
                    
                    dataRow.EndEdit();
                }

            

            bool hasChanged = this._timeSheetPresenter.Persist();
            if (!hasChanged)
            {
                if (MessageBox.Show(GetString("NeedEdit"), ApplicationInfo.ALBEZO,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    if (dataRow != null && dataRow.IsEdit )
                    {
                        // Cancels the active cell edit, ends row editing, then clears the grid's
                        // columns and editor controls and resets EditingRow to 0 so nothing of the
                        // dropped row stays.
                        SourceGrid3.CellContext context = new SourceGrid3.CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
                        if (context.Cell != null)
                        {
                            context.EndEdit(true);
                        }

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
                    else showDialog = !showDialog;

                    // The presenter's data is cleared after a discard, whether or not a row was
                    // still being edited.
                    this._timeSheetPresenter.Clear();
                    lastPerSistStatus = true;
                    Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Persist finished, persistcount {0}", persistCount));
                    return true;
                }
                else
                {
                    Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Persist finished, persistcount {0}", persistCount));
                    lastPerSistStatus = false;
                    return false;
                }
            }
            else
            {
                Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Persist finished, persistcount {0}", persistCount));
                // When the presenter's Persist returns true, the entries are also saved through
                // saveEntries(false) before reporting success.
                this._timeSheetPresenter.saveEntries(false);

                lastPerSistStatus = true;
                return true;
            }
        }

        /// <summary>
        /// Validation is the result of asking the presenter to save the entries.
        /// </summary>
        public override bool Validate()
        {
            Trace.WriteLineIf(LogHelper.BoolSwitch.Enabled, string.Format("TimeEntryView Validate enter"));

            return this._timeSheetPresenter.saveEntries(false);
        }

        #endregion


        #endregion

        #region InfragisticsEvents

        private void _cbxDayNav_SelectedIndexChanged(object sender, EventArgs e)
		{
			// All ranges are computed from today's date at midnight. Select leaves both pickers
			// alone for manual entry, and each picker change reaches the presenter through its
			// ValueChanged handler.
			DateTime dtNow = DateTime.Today;
            DateTime dtTemp;

			try
			{

				switch((DateRange)_cbxDayNav.SelectedItem.DataValue)
                {
                    case DateRange.Select:
                        break;

                    case DateRange.Today:
                        _dtpFrom.Value = dtNow;
                        _dtpTo.Value = dtNow;
                        break;


                    case DateRange.Yesterday:
                         _dtpFrom.Value = dtNow.AddDays(-1);
                         _dtpTo.Value = dtNow.AddDays(-1);
                         break;
                    

                    case DateRange.ThisWeek:

                        int k = 0;
                        // k shifts the week start: Monday when configured, otherwise Sunday. On a
                        // Wednesday (3) with Monday start, (3 - 1 + 7) % 7 = 2 days back gives
                        // Monday; on a Sunday (0) it is 6 days back, the previous Monday.
                        if (ALBEZO.Common.Config.Instance.MainSettings.DayOfWeekStart == DayOfWeek.Monday) k=-1;
                        // The +7 keeps the dividend non-negative, so the modulo always yields 0 to
                        // 6 days back.
                        dtTemp = dtNow.Subtract(new TimeSpan(((int)dtNow.DayOfWeek + k + 7) % 7, 0, 0, 0));
                        _dtpFrom.Value = dtTemp;
                        _dtpTo.Value = dtTemp.AddDays(6);
                        break;
                   

                    case DateRange.LastWeek:
                        k = 0;
                        // For last week the offset is the day count back to this week's start plus
                        // 7. On a Wednesday with Monday start, (3 + 7 - 1) % 7 + 7 = 9 days back
                        // gives last week's Monday.
                        if (ALBEZO.Common.Config.Instance.MainSettings.DayOfWeekStart == DayOfWeek.Monday) k=1;
                        dtTemp = dtNow.AddDays(- ( ((int)dtNow.DayOfWeek + 7 - k) % 7 + 7 )  );
                        _dtpFrom.Value = dtTemp;
                        _dtpTo.Value = dtTemp.AddDays(6);
                        break;
                    
                    case DateRange.ThisMonth:
                        _dtpFrom.Value = new DateTime(dtNow.Year, dtNow.Month, 1);
                        // DaysInMonth gives the last day, for example 29 in February 2024.
                        _dtpTo.Value = new DateTime(dtNow.Year, dtNow.Month, DateTime.DaysInMonth(dtNow.Year, dtNow.Month));
                        break;
                    
                    case DateRange.LastMonth:

                        // January wraps to December of the previous year, so January 2025 yields 1
                        // to 31 December 2024.
                        if (DateTime.Now.Month == 1)
                        {
                            _dtpFrom.Value = new DateTime(dtNow.Year - 1, 12, 1);
                            _dtpTo.Value = new DateTime(dtNow.Year - 1, 12, DateTime.DaysInMonth(dtNow.Year - 1, 12));
                        }
                        else
                        {
                            _dtpFrom.Value = new DateTime(dtNow.Year, dtNow.Month - 1, 1);
                            _dtpTo.Value = new DateTime(dtNow.Year, dtNow.Month - 1, DateTime.DaysInMonth(dtNow.Year, dtNow.Month - 1));
                        }
                        break;
                    
                    case DateRange.ThisYear:
                        _dtpFrom.Value = new DateTime(dtNow.Year, 1, 1);
                        _dtpTo.Value = new DateTime(dtNow.Year, 12, DateTime.DaysInMonth(dtNow.Year, 12));
                        break;
                    
                    case DateRange.LastYear:
                        _dtpFrom.Value = new DateTime(dtNow.Year - 1, 1, 1);
                        _dtpTo.Value = new DateTime(dtNow.Year - 1, 12, DateTime.DaysInMonth(dtNow.Year - 1, 12));
                        break;
                    
                    default:
                        _dtpFrom.Value = dtNow;
                        _dtpTo.Value = dtNow;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors, such as a selected item without a DateRange value, are only written to
                // the console.
                Console.WriteLine(ex.Message + "--" + ex.StackTrace);
            }
        }

        #endregion InfragisticsEvents

        private void button1_Click(object sender, EventArgs e)
        {
            // Reset clears every filter combo to null, which displays each combo's NullText of
            // "All".
            uceCustomer.Value = null;
            uceProjects.Value = null;
            uceTasks.Value = null;
            ubcBillable.Value = null;

            _uceApproved.Value = null;
            _uceInvoiced.Value = null;
            
            // Unchecking by index while walking CheckedIndices changes that collection during the
            // loop; afterwards the "All" entry is checked and selected.
            foreach(int index in _clbUsers.CheckedIndices)
            {
                _clbUsers.SetItemChecked(index, false);
            }
            // The list is sorted, so the "All" entry's position depends on its text and is found
            // by its user id of 0. If no entry has id 0, index 0 is checked instead.
            int allIndex = 0;
            for (int i = 0; i < _clbUsers.Items.Count; i++)
            {
                if (((User)_clbUsers.Items[i]).UserId == 0)
                {
                    allIndex = i;
                    break;
                }
            }
            _clbUsers.SetItemChecked(allIndex, true);
            _clbUsers.SelectedIndex = allIndex;
        }

        /// <summary>
        /// Copies the presenter's preformatted totals straight into the statistics labels.
        /// </summary>
        private void totalChanged(object sender, TotalChangedEventArgs e)
        {
            this.lbDuration.Text = e.Total;
            this.lbbDuration.Text = e.Billable;
            this.lbnDuration.Text = e.NonBillable;

            this._lbBillableAmount.Text = e.BillableAmount;
            this._lbNonBillableAmount.Text = e.NonBillableAmount;
            this._lbTotalAmount.Text = e.TotalAmount;
        }

        private void _cbShowGridCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void _cbShowGroupOperation_CheckedChanged(object sender, EventArgs e)
        {
            this.GroupOperationPanelEnabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Wraps the operations pane's flag that enables the delete, approve and unapprove buttons.
        /// </summary>
        private bool GroupOperationPanelEnabled
        {
            set
            {
                this.itemsOperationsPane1.EnabledGroupOperationPane = value;
            }
            get
            {
                return this.itemsOperationsPane1.EnabledGroupOperationPane;
            }
        }

        private void ultraDropDownButton1_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        
        
    }
}
