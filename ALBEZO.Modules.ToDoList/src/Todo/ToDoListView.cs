/*
 * A WinForms screen that shows to-do items in a grid, with filters for project, completion state,
 * priority and a date range. A separate presenter does the loading, saving, deleting and
 * filtering, and is handed the grid and the three filter combos. The day navigator combo fills the
 * two date pickers, and the pickers pass their dates to the presenter's filters. Activate reloads
 * the presenter. Deactivate first runs Persist, which saves the edits or lets the user discard
 * them, and only then clears the grid columns and writes the grid layout to the main settings that
 * the constructor reads back.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using ALBEZO.Localization;
using ALBEZO.Common.GUI;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using Rensatix.Windows.UI.Framework;
using System.Collections.Generic;
using SourceGrid3.CellModels;
using SourceGrid3;
using ALBEZO.Controls;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.Misc;
namespace ALBEZO.Modules.Todo
{
    /// <summary>
    /// Grid screen for to-do items, filtered by project, completion state, priority and a date
    /// range. Pending edits are saved or discarded before the view can be left.
    /// </summary>
    public class ToDoListView : SinglepaneView
    {	
        /// <summary>
        /// Looks up a localized string by this view's type and the given key. The range labels, the
        /// "All" item and the discard prompt all come from here.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ToDoListView), name);
        }
        #region Constructors

        /// <summary>
        /// Built in the constructor from the grid and the three filter combos, and used by every
        /// data action. It stays null while InitializeComponent runs, which is why the picker
        /// handlers test it.
        /// </summary>
        private ToDoListPresenter _presenter;
        private GroupBox gbDayNavigator;
        private DateTimePicker _dtpTo;
        private System.Windows.Forms.Label _lbTo;
        private DateTimePicker _dtpFrom;
        private Label _lblDayNav;
        private GroupBox groupBox1;
        private PictureBox pictureBox1;
        private Label lbProjects;
        private UltraComboEditor uceProjects;
        private Panel panel1;
        /// <summary>
        /// The same grid instance is passed to the presenter, so edits made here and data loaded
        /// there share one control.
        /// </summary>
        private ALBEZO.Controls.Grid.BaseGrid dataGrid1;
        /// <summary>
        /// Holds only 0 or 1. A value of 1 means Persist has just run and its result is stored in
        /// lastPerSistStatus.
        /// </summary>
        private int persistCount = 0;
        /// <summary>
        /// The cached result of the last full Persist call, returned when Persist is called again
        /// while persistCount is 1.
        /// </summary>
        private bool lastPerSistStatus = false;
        private System.ComponentModel.Container components = null;
        private UltraComboEditor _cbxDayNav;
        private UltraComboEditor uceTodo;
        private Label label1;
        private UltraComboEditor ucePriority;
        private Label _lbFrom;
        private Label lbTodo;
        private HelpLabel helpLabel1;
        private Label _lbInfo;

		/// <summary>
		/// The steps must run in this order. Controls are created first and then translated. The
		/// range items are added next, then the presenter is built and the saved layout is
		/// restored. Only after that is the range chosen, so its picker updates reach a presenter
		/// that exists.
		/// </summary>
		public ToDoListView()
		{

            InitializeComponent();


            GlobalizatorRegisrty.Globalizator.Translate(this);


            // Each item's DataValue is a DateRange, and the range handler switches on that value.
            // The order in which the items are added only matters for the SelectedIndex set below.
            _cbxDayNav.Items.Add(DateRange.Select, GetString("CbIndexSelect"));
            _cbxDayNav.Items.Add(DateRange.Today, GetString("CbIndexToday"));
            _cbxDayNav.Items.Add(DateRange.Yesterday, GetString("CbIndexYesterday"));
            _cbxDayNav.Items.Add(DateRange.ThisWeek, GetString("CbIndexThisWeek"));
            _cbxDayNav.Items.Add(DateRange.LastWeek, GetString("CbIndexLastWeek"));
            _cbxDayNav.Items.Add(DateRange.ThisMonth, GetString("CbIndexThisMonth"));
            _cbxDayNav.Items.Add(DateRange.LastMonth, GetString("CbIndexLastMonth"));
            _cbxDayNav.Items.Add(DateRange.ThisYear, GetString("CbIndexThisYear"));
            _cbxDayNav.Items.Add(DateRange.LastYear, GetString("CbIndexLastyear"));


            // The date pickers are not passed in here. Dates reach the presenter only through the
            // FromFilter and ToFilter properties set in the picker handlers.
            _presenter = new ToDoListPresenter(dataGrid1, uceProjects, uceTodo, ucePriority);
            // Restores the grid layout that SaveSettings stores under the same setting.
            _presenter.LoadGridLayoutFromXml(Common.Properties.MainSettings.Default.TodoGridSettings);

            // Index 3 is ThisWeek, the fourth item added above. Setting it fires the range
            // handler, which fills both pickers. This must run after the presenter exists, or the
            // picker handlers would ignore the new dates.
            _cbxDayNav.SelectedIndex = 3; //Select this week

            //Add all the items
            uceTodo.Items.Add(null, GetString("All"));
            // The null-valued "All" item means no completion filter.
            uceTodo.SortStyle = ValueListSortStyle.Ascending;

        }
		#endregion

        #region Event Handlers

        /// <summary>
        /// The end filter is set to midnight of the day after the picked date, so the picked day
        /// itself lies before the bound. Any exception thrown by the presenter's setter is caught
        /// and dropped without a message.
        /// </summary>
        private void _dtpTo_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Picker changes that happen before the presenter is built are ignored.
                if (_presenter != null)
                    _presenter.ToFilter = _dtpTo.Value.AddDays(1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The start filter takes the picker value as it is, with no day added.
        /// </summary>
        private void _dtpFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (_presenter != null)
                    _presenter.FromFilter = _dtpFrom.Value;
            }
            catch
            {
            }
        }


        /// <summary>
        /// Goes through the same presenter call as the DeleteToDo action in PerformAction.
        /// </summary>
        private void _btnDelete_Click(object sender, EventArgs e)
        {
            _presenter.DeteteTimeEntry();
        }

        /// <summary>
        /// Hooked to the combo's ValueChanged event. Each case sets From before To, and each
        /// assignment fires that picker's handler. A single range choice can therefore update the
        /// presenter's filters twice.
        /// </summary>
        private void _cbxDayNav_SelectedIndexChanged(object sender, EventArgs e)
        {
            DateTime today = DateTime.Today;
            try
            {
                // If no item is selected, the cast of a null DataValue throws. The exception is
                // only written to the console.
                switch ((DateRange)_cbxDayNav.SelectedItem.DataValue)
                {
                    // Select leaves both pickers as they are, so dates the user entered by hand
                    // are kept.
                    case DateRange.Select:
                        //do nothing
                        break;
                    case DateRange.Today:
                        _dtpFrom.Value = today;
                        _dtpTo.Value = today;
                        break;
                    case DateRange.Yesterday:
                        _dtpFrom.Value = today.AddDays(-1);
                        _dtpTo.Value = today.AddDays(-1);
                        break;
                    case DateRange.ThisWeek:
                        {
                            // Any DayOfWeekStart other than Monday leaves Offset at 0, so the week
                            // starts on Sunday. On a Wednesday (3) that steps back 3 days.
                            int Offset = 0;   
                            if(Common.Properties.MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
                                Offset--;	
                            
                            // The day count back to the week start. On a Wednesday (3) with a
                            // Monday start it is (3 - 1 + 7) % 7 = 2, which gives Monday. On a
                            // Sunday (0) it is 6, which gives the previous Monday. The + 7 keeps
                            // the operand non-negative when Offset is -1.
                            DateTime newWeek= today.Subtract(TimeSpan.FromDays(((int)today.DayOfWeek +Offset + 7) % 7));
                            _dtpFrom.Value = newWeek;
                            // To is six days after From, so the range covers seven days, both ends
                            // included.
                            _dtpTo.Value = newWeek.AddDays(6);
                        }
                        break;
                    case DateRange.LastWeek:
                        {
                            // Offset is +1 here and is subtracted, which matches the -1 that is
                            // added in the ThisWeek case.
                            int Offset = 0;   
                            if(Common.Properties.MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
                                Offset++;	

                            // The count to last week's first day is this week's count plus 7. On a
                            // Wednesday with a Monday start it is (3 + 7 - 1) % 7 + 7 = 9, which
                            // gives the Monday of the previous week.
                            DateTime lastweek = today.AddDays(-(((int)today.DayOfWeek+7-Offset) % 7 + 7));
                            _dtpFrom.Value =
                                lastweek;
                            _dtpTo.Value =
                                lastweek.AddDays(6);
                        }
                        break;
                    case DateRange.ThisMonth:
                        _dtpFrom.Value = new DateTime(today.Year, today.Month, 1);
                        // DaysInMonth gives the last day of the current month. February gets 29 in
                        // a leap year and 28 otherwise.
                        _dtpTo.Value = new DateTime(today.Year, today.Month, DateTime.DaysInMonth(today.Year, today.Month));
                        break;
                    case DateRange.LastMonth:
                        // January wraps to December of the previous year, because Month - 1 would
                        // be 0 and the DateTime constructor throws.
                        if (DateTime.Now.Month == 1)
                        {
                            _dtpFrom.Value = new DateTime(today.Year - 1, 12, 1);
                            _dtpTo.Value = new DateTime(today.Year - 1, 12, DateTime.DaysInMonth(today.Year - 1, 12));
                        }
                        else
                        {
                            _dtpFrom.Value = new DateTime(today.Year, today.Month - 1, 1);
                            _dtpTo.Value = new DateTime(today.Year, today.Month - 1, DateTime.DaysInMonth(today.Year, today.Month - 1));
                        }
                        break;
                    case DateRange.ThisYear:
                        _dtpFrom.Value = new DateTime(today.Year, 1, 1);
                        // December always has 31 days, so this is 31 Dec.
                        _dtpTo.Value = new DateTime(today.Year, 12, DateTime.DaysInMonth(today.Year, 12));
                        break;
                    case DateRange.LastYear:
                        _dtpFrom.Value = new DateTime(today.Year - 1, 1, 1);
                        _dtpTo.Value = new DateTime(today.Year - 1, 12, DateTime.DaysInMonth(today.Year - 1, 12));
                        break;
                    // Any DataValue that no case above matches falls back to a one-day range of
                    // today.
                    default:
                        _dtpFrom.Value = today;
                        _dtpTo.Value = today;
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "--" + ex.StackTrace);
            }
        }

        #endregion

        #region View methods
        /// <summary>
        /// Commands are looked up by the action's name as a string. Both properties are set on the
        /// same DeleteToDo entry.
        /// </summary>
        public void UpdateActions()
        {          
            // Delete stays visible but starts disabled.
            GUIHelper.Manager.Commands[Actions.DeleteToDo.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.DeleteToDo.ToString()].Visible = true;
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Activate runs before the base OnShow, so the presenter is reloaded by the time the base
        /// show logic runs.
        /// </summary>
        public override void OnShow()
        {
            Activate();
            base.OnShow();
        }
        /// <summary>
        /// This runs the whole Deactivate. A true result therefore means the edits have already
        /// been saved or discarded, the columns cleared and the settings written.
        /// </summary>
        public override bool CanClose()
        {
            // CanClose is false whenever Deactivate cancelled.
            bool parmCancel = false;
            Deactivate(ref parmCancel);
            return !parmCancel;
        }
        /// <summary>
        /// The Refresh action also calls this, so each refresh reloads the presenter and calls
        /// SetHandlers again.
        /// </summary>
        public override void Activate()
        {
            // The presenter is reloaded before base activation, and its handlers are attached
            // after it.
            _presenter.View(null);
            base.Activate();
            _presenter.SetHandlers();
        }
        /// <summary>
        /// SaveSettings runs before the base Deactivate. The layout is therefore read from the
        /// presenter after the columns have been cleared.
        /// </summary>
        public override void Deactivate(ref bool Cancel)
        {
            // A failed or refused save sets Cancel, which keeps the view open. Columns are cleared
            // only when leaving.
            if (Persist())
            {
                // The active cell's editor is closed with false and the row edit is ended with
                // false, the non-cancelling form. The Persist branch uses true where it discards
                // edits.
                CellContext currentCell = new CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
                if (currentCell.Cell != null)
                {
                    currentCell.EndEdit(false);
                }

                dataGrid1.EndEditingRow(false);


                dataGrid1.Columns.SuspendLayout();
                dataGrid1.Columns.Clear();
                dataGrid1.Columns.ResumeLayout();


                SaveSettings();
                base.Deactivate(ref Cancel);
            }
            else
            {
                Cancel = true;
            }
            // The reset makes the next Persist call save and ask again, whatever happened here.
            persistCount = 0;
        }
        /// <summary>
        /// Example of the call pattern. The first call saves and sets the count to 1. A second call
        /// returns that result and sets the count back to 0. A third call saves again.
        /// </summary>
        public override bool Persist()
        {
            // A second call right after the first returns the cached result and does not save or
            // ask again. The count then drops back to 0.
            if (persistCount == 1)
            {
                persistCount = 0;
                return lastPerSistStatus;
            }

            persistCount = 1;

            DataRowView editedRow = null;
            bool wasEditing = false;

            // Only the first selected row's pending edit is committed before saving. Other
            // selected rows are not touched here.
            if (dataGrid1.SelectedDataRows.Length > 0)
            {
                editedRow = dataGrid1.SelectedDataRows[0];
                wasEditing = editedRow.IsEdit;
                // This commits the pending row edit, so the presenter sees it when persisting.
                editedRow.EndEdit();
            }

            // The presenter's result decides whether the discard prompt appears. A true result
            // skips the prompt and reports success.
            bool persisted = _presenter.Persist();



            if (!persisted)
            {

                // The user answers whether to discard the invalid edits. No keeps the user on the
                // view and reports failure.
                if (MessageBox.Show(GetString("NeedEdit"), ApplicationInfo.ALBEZO, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.No)
                {

                    lastPerSistStatus = false;

                    return false;
                }
                else
                {
                    // After Yes, the open edit is cancelled, the grid columns and editors are
                    // cleared and the presenter data is cleared. Leaving can then proceed as if
                    // saved.
                    if (editedRow != null)
                    {
                        if (wasEditing)
                        {
                            CellContext currentCell = new CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
                            if (currentCell.Cell != null)
                            {
                                currentCell.EndEdit(true);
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
                    }


                    // This runs on every Yes answer, even when no row was selected or being
                    // edited.
                    _presenter.Clear();
                    lastPerSistStatus = true;
                    return true;
                }
            }

            lastPerSistStatus = true;
            return true;
        }

        /// <summary>
        /// The action is unboxed to Actions, so an argument that is not an Actions value throws.
        /// Actions that are not listed here go to the base view.
        /// </summary>
        public override void PerformAction(object action)
        {
            switch ((Actions)action)
            {
                case Actions.SaveEntity:
                    _presenter.saveTodo(true);
                    break;
                case Actions.Refresh:
                    Activate();
                    break;
                case Actions.DeleteToDo:
                    _presenter.DeteteTimeEntry();
                    break;
                case Actions.FilterUpdated:
                    _presenter.updateFilters();
                    break;
                case Actions.AddCustomer:
                    AddEntityHelper.AddCustomer();
                    break;
                case Actions.AddProject:
                    // Filters are reloaded only when the project dialog returns OK.
                    if (AddEntityHelper.AddProject().DialogResult == DialogResult.OK)
                    {
                        _presenter.updateFilters();
                    }
                    break;
                case Actions.AddTask:
                    AddEntityHelper.AddTask();
                    break;
                default:
                    base.PerformAction(action);
                    break;
            }
        }

        /// <summary>
        /// The components container is released only on explicit disposal, and the base class
        /// disposal runs in every case.
        /// </summary>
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

        #endregion

        #region Method
        public override void SaveSettings()
        {
            Common.Properties.MainSettings.Default.TodoGridSettings = _presenter.SaveGridLayoutToXml();
            base.SaveSettings();
        }

        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        

        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToDoListView));
            this.gbDayNavigator = new System.Windows.Forms.GroupBox();
            this._cbxDayNav = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._lbTo = new System.Windows.Forms.Label();
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._lbFrom = new System.Windows.Forms.Label();
            this._lblDayNav = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucePriority = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.uceTodo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lbTodo = new System.Windows.Forms.Label();
            this.uceProjects = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbProjects = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._lbInfo = new System.Windows.Forms.Label();
            this.helpLabel1 = new ALBEZO.Controls.HelpLabel();
            this.dataGrid1 = new ALBEZO.Controls.Grid.BaseGrid();
            this.gbDayNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbxDayNav)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucePriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceTodo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceProjects)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDayNavigator
            // 
            this.gbDayNavigator.Controls.Add(this._cbxDayNav);
            this.gbDayNavigator.Controls.Add(this._dtpTo);
            this.gbDayNavigator.Controls.Add(this._lbTo);
            this.gbDayNavigator.Controls.Add(this._dtpFrom);
            this.gbDayNavigator.Controls.Add(this._lbFrom);
            this.gbDayNavigator.Controls.Add(this._lblDayNav);
            this.gbDayNavigator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbDayNavigator.Location = new System.Drawing.Point(256, 8);
            this.gbDayNavigator.Name = "gbDayNavigator";
            this.gbDayNavigator.Size = new System.Drawing.Size(232, 112);
            this.gbDayNavigator.TabIndex = 14;
            this.gbDayNavigator.TabStop = false;
            this.gbDayNavigator.Text = "Day Navigator";
            // 
            // _cbxDayNav
            // 
            this._cbxDayNav.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cbxDayNav.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbxDayNav.Location = new System.Drawing.Point(104, 24);
            this._cbxDayNav.Name = "_cbxDayNav";
            this._cbxDayNav.Size = new System.Drawing.Size(120, 21);
            this._cbxDayNav.TabIndex = 14;
            this._cbxDayNav.ValueChanged += new System.EventHandler(this._cbxDayNav_SelectedIndexChanged);
            // 
            // _dtpTo
            // 
            this._dtpTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpTo.Location = new System.Drawing.Point(104, 72);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.Size = new System.Drawing.Size(120, 20);
            this._dtpTo.TabIndex = 13;
            this._dtpTo.Value = new System.DateTime(2006, 3, 15, 0, 0, 0, 0);
            this._dtpTo.ValueChanged += new System.EventHandler(this._dtpTo_ValueChanged);
            // 
            // _lbTo
            // 
            this._lbTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lbTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTo.Location = new System.Drawing.Point(8, 72);
            this._lbTo.Name = "_lbTo";
            this._lbTo.Size = new System.Drawing.Size(40, 23);
            this._lbTo.TabIndex = 12;
            this._lbTo.Text = "to:";
            this._lbTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dtpFrom
            // 
            this._dtpFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpFrom.Location = new System.Drawing.Point(104, 48);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.Size = new System.Drawing.Size(120, 20);
            this._dtpFrom.TabIndex = 11;
            this._dtpFrom.Value = new System.DateTime(2006, 3, 15, 0, 0, 0, 0);
            this._dtpFrom.ValueChanged += new System.EventHandler(this._dtpFrom_ValueChanged);
            // 
            // _lbFrom
            // 
            this._lbFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lbFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbFrom.Location = new System.Drawing.Point(8, 48);
            this._lbFrom.Name = "_lbFrom";
            this._lbFrom.Size = new System.Drawing.Size(56, 23);
            this._lbFrom.TabIndex = 10;
            this._lbFrom.Text = "from:";
            this._lbFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblDayNav
            // 
            this._lblDayNav.AutoSize = true;
            this._lblDayNav.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._lblDayNav.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblDayNav.Location = new System.Drawing.Point(8, 24);
            this._lblDayNav.Name = "_lblDayNav";
            this._lblDayNav.Size = new System.Drawing.Size(68, 16);
            this._lblDayNav.TabIndex = 8;
            this._lblDayNav.Text = "Select range";
            this._lblDayNav.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucePriority);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.uceTodo);
            this.groupBox1.Controls.Add(this.lbTodo);
            this.groupBox1.Controls.Add(this.uceProjects);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.lbProjects);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 112);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter";
            // 
            // ucePriority
            // 
            this.ucePriority.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ucePriority.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            valueListItem1.DataValue = "ValueListItem0";
            valueListItem2.DataValue = "ValueListItem1";
            this.ucePriority.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.ucePriority.Location = new System.Drawing.Point(96, 80);
            this.ucePriority.Name = "ucePriority";
            this.ucePriority.NullText = "All";
            this.ucePriority.Size = new System.Drawing.Size(120, 21);
            this.ucePriority.TabIndex = 59;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(24, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 16);
            this.label1.TabIndex = 58;
            this.label1.Text = "Priority:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uceTodo
            // 
            this.uceTodo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceTodo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            valueListItem3.DataValue = true;
            valueListItem3.DisplayText = "Completed";
            valueListItem4.DataValue = false;
            valueListItem4.DisplayText = "Uncompleted";
            this.uceTodo.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.uceTodo.Location = new System.Drawing.Point(96, 52);
            this.uceTodo.Name = "uceTodo";
            this.uceTodo.NullText = "All";
            this.uceTodo.Size = new System.Drawing.Size(120, 21);
            this.uceTodo.TabIndex = 56;
            // 
            // lbTodo
            // 
            this.lbTodo.AutoSize = true;
            this.lbTodo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lbTodo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbTodo.Location = new System.Drawing.Point(24, 52);
            this.lbTodo.Name = "lbTodo";
            this.lbTodo.Size = new System.Drawing.Size(37, 16);
            this.lbTodo.TabIndex = 55;
            this.lbTodo.Text = "To-do:";
            this.lbTodo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uceProjects
            // 
            this.uceProjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.uceProjects.Location = new System.Drawing.Point(96, 24);
            this.uceProjects.Name = "uceProjects";
            this.uceProjects.Size = new System.Drawing.Size(120, 21);
            this.uceProjects.TabIndex = 54;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 53;
            this.pictureBox1.TabStop = false;
            // 
            // lbProjects
            // 
            this.lbProjects.AutoSize = true;
            this.lbProjects.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lbProjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbProjects.Location = new System.Drawing.Point(24, 24);
            this.lbProjects.Name = "lbProjects";
            this.lbProjects.Size = new System.Drawing.Size(43, 16);
            this.lbProjects.TabIndex = 52;
            this.lbProjects.Text = "Project:";
            this.lbProjects.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panel1.Controls.Add(this._lbInfo);
            this.panel1.Controls.Add(this.helpLabel1);
            this.panel1.Controls.Add(this.gbDayNavigator);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 192);
            this.panel1.TabIndex = 16;
            // 
            // _lbInfo
            // 
            this._lbInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this._lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbInfo.Location = new System.Drawing.Point(48, 136);
            this._lbInfo.Name = "_lbInfo";
            this._lbInfo.Size = new System.Drawing.Size(424, 32);
            this._lbInfo.TabIndex = 17;
            this._lbInfo.Text = "label2";
            // 
            // helpLabel1
            // 
            this.helpLabel1.Location = new System.Drawing.Point(8, 125);
            this.helpLabel1.Name = "helpLabel1";
            this.helpLabel1.Size = new System.Drawing.Size(480, 56);
            this.helpLabel1.TabIndex = 16;
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataGrid1.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.FixedRows = 1;
            this.dataGrid1.GridToolTipActive = true;
            this.dataGrid1.Location = new System.Drawing.Point(0, 192);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(752, 160);
            this.dataGrid1.SpecialKeys = ((SourceGrid3.GridSpecialKeys)(((((((SourceGrid3.GridSpecialKeys.ArrowDown | SourceGrid3.GridSpecialKeys.ArrowLeft)
                        | SourceGrid3.GridSpecialKeys.ArrowRight)
                        | SourceGrid3.GridSpecialKeys.ArrowUp)
                        | SourceGrid3.GridSpecialKeys.Tab)
                        | SourceGrid3.GridSpecialKeys.Ctrl)
                        | SourceGrid3.GridSpecialKeys.Shift)));
            this.dataGrid1.StyleGrid = null;
            this.dataGrid1.TabIndex = 17;
            // 
            // ToDoListView
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.panel1);
            this.Name = "ToDoListView";
            this.Size = new System.Drawing.Size(752, 352);
            this.gbDayNavigator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cbxDayNav)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ucePriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceTodo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceProjects)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

       
	}
}
