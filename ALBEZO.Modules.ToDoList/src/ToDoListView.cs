using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using SourceGrid3;

using Rensatix.Windows.UI.Framework;
using ALBEZO.Common;
using ALBEZO.Controls;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules
{
	public class ToDoListView : SinglepaneView
	{
        private ToDoListPresenter _presenter;
        private System.Windows.Forms.GroupBox gbDayNavigator;
        private System.Windows.Forms.DateTimePicker _dtpTo;
        private System.Windows.Forms.Label _lbTo;
        private System.Windows.Forms.DateTimePicker _dtpFrom;
        private System.Windows.Forms.Label _lblDayNav;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbProjects;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceProjects;
        private System.Windows.Forms.Panel panel1;
        private SourceGrid3.DataGrid dataGrid1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cbxDayNav;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceTodo;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucePriority;
        private System.Windows.Forms.Label _lbFrom;
        private System.Windows.Forms.Label lbTodo;
        private ALBEZO.Controls.HelpLabel helpLabel1;
        private System.Windows.Forms.Label _lbInfo;
        /// <summary>
        /// Looks up localized text keyed by this view's type.
        /// </summary>
        private static string GetString(string name)
        {
            return Globalizator.GetString(typeof(ToDoListView), name);
        }
        /// <summary>
        /// Set to 1 after Persist has run and stored its result in lastPerSistStatus, so the next
        /// Persist call returns that stored result without saving again and resets the count to 0.
        /// </summary>
        private int persistCount = 0;
        private bool lastPerSistStatus = false;
        private System.ComponentModel.Container components = null;
        public ToDoListView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            Globalizator.Translate((Control)this);

            _cbxDayNav.Items.Add(DateRange.Select, GetString("CbIndexSelect"));
            _cbxDayNav.Items.Add(DateRange.Today, GetString("CbIndexToday"));
            _cbxDayNav.Items.Add(DateRange.Yesterday, GetString("CbIndexYesterday"));
            _cbxDayNav.Items.Add(DateRange.ThisWeek, GetString("CbIndexThisWeek"));
            _cbxDayNav.Items.Add(DateRange.LastWeek, GetString("CbIndexLastWeek"));
            _cbxDayNav.Items.Add(DateRange.ThisMonth, GetString("CbIndexThisMonth"));
            _cbxDayNav.Items.Add(DateRange.LastMonth, GetString("CbIndexLastMonth"));
            _cbxDayNav.Items.Add(DateRange.ThisYear, GetString("CbIndexThisYear"));
            _cbxDayNav.Items.Add(DateRange.Lastyear, GetString("CbIndexLastyear"));

            // The presenter is created before SelectedIndex is set below, so the date-range change
            // handlers it triggers can reach it.
            _presenter = new ALBEZO.Controls.ToDoListPresenter(dataGrid1, uceProjects, uceTodo, ucePriority);

            // Index 3 is ThisWeek, given the add order above (Select is 0). Setting it fires the
            // range handler, which fills both date pickers and so the presenter's date filters.
            _cbxDayNav.SelectedIndex = 3;
            // Adds an "All" entry with a null value next to the designer's Completed (true) and
            // Uncompleted (false) entries.
            uceTodo.Items.Add(null, GetString("All"));
            uceTodo.SortStyle = ValueListSortStyle.Ascending;
        }
		
		/// <summary>
		/// Activate runs before base.OnShow, so the presenter has loaded before the base show logic
		/// runs.
		/// </summary>
		public override void OnShow()
		{
			this.Activate();
			base.OnShow();
		}
		/// <summary>
		/// Closing is allowed only if Deactivate did not set Cancel, and Deactivate sets it only
		/// when Persist returns false.
		/// </summary>
		public override bool CanClose()
		{
            bool Cancel = false;
            this.Deactivate(ref Cancel);
            return !Cancel;
		}
        /// <summary>
        /// Loads through the presenter with a null argument, then runs base activation, and calls
        /// SetHandlers last.
        /// </summary>
        public override void Activate()
        {
            _presenter.View(null);
            base.Activate();
            _presenter.SetHandlers();
        }
        /// <summary>
        /// On a successful Persist, closes the active cell's editor, ends row editing, drops the
        /// grid columns, saves view settings and deactivates the base. Grid settings are saved and
        /// persistCount is reset whether or not Persist succeeded, so the next Persist call does
        /// its work again.
        /// </summary>
        public override void Deactivate(ref bool Cancel)
        {
            if (this.Persist())
            {
				CellContext cnt = new CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
				if(cnt.Cell!=null)
				{
					cnt.EndEdit(false);
				}
			

                dataGrid1.EndEditingRow(false);
                dataGrid1.Columns.SuspendLayout();
                dataGrid1.Columns.Clear();
                dataGrid1.Columns.ResumeLayout();
                SaveSettings();
                base.Deactivate(ref Cancel);
            }
            else
                Cancel = true;

           Common.GridSettingsManager.Instance.SaveSettings();
           persistCount = 0;
        }

        /// <summary>
        /// Example of the persistCount guard: a first call saves, stores the result and sets the
        /// count to 1. A second call returns the stored result and sets the count to 0. A third
        /// call saves again.
        /// </summary>
        public override bool Persist()
        {
            if (persistCount == 1)
            {
                persistCount = 0;
                return lastPerSistStatus;
            }
            persistCount = 1;
            DataRowView currentRow = null;
            bool wasEditing = false;

            // Ends the edit on the first selected row so its pending values are in the data before
            // the presenter saves. Whether that row was being edited is kept for the discard path
            // below.
            if (dataGrid1.SelectedDataRows.Length > 0)
            {
                currentRow = dataGrid1.SelectedDataRows[0];
                wasEditing = currentRow.IsEdit;
                currentRow.EndEdit();
            }

            bool persisted = _presenter.Persist();
            // If the user answers No, the view stays as it is and false is returned. If the user
            // answers Yes, any in-progress row edit is ended with a true argument, the grid
            // columns and controls are cleared, and EditingRow is reset to 0.
            if (!persisted)
            {
                //if the user wants to resume the operation
                //return to the override methodse
                if (MessageBox.Show(GetString("NeedEdit"), ApplicationInfo.ALBEZO,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    lastPerSistStatus = false;
                    return false;
                }

                //if the user doesn't wants to save in DB
                //reject changes made so far
               
                if(currentRow!=null && wasEditing)
                {
                    CellContext cnt = new CellContext(dataGrid1, dataGrid1.Selection.ActivePosition);
                    if (cnt.Cell != null)
                    {
                        cnt.EndEdit(true);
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
                // The presenter is cleared whether or not a row was being edited, and the result
                // is reported as persisted, so callers go on closing.
                _presenter.Clear();
                lastPerSistStatus = true;
                return true;
                
            }

            lastPerSistStatus = true;
            return true;
        }

        /// <summary>
        /// Sends one day past the picked date, so a To date of the 15th becomes midnight of the
        /// 16th.
        /// </summary>
        private void _dtpTo_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (_presenter != null)
                    _presenter.ToFilter = _dtpTo.Value.AddDays(1);
            }
            catch
            {
            }
        }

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

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            _presenter.DeteteTimeEntry();
        }

        /// <summary>
        /// Attached to the combo's ValueChanged event. Each case sets both pickers, which update
        /// the presenter filters through their own handlers. Select leaves the pickers unchanged.
        /// </summary>
        private void _cbxDayNav_SelectedIndexChanged(object sender, EventArgs e)
        {
            DateTime currDate = DateTime.Today;
            try
            {
                switch ((DateRange)_cbxDayNav.SelectedItem.DataValue)
                {
                    case DateRange.Select:
                        {
                            break;
                        }
                    case DateRange.Today:
                        {
                            _dtpFrom.Value = currDate;
                            _dtpTo.Value = currDate;
                            break;
                        }
                    case DateRange.Yesterday:
                        {
                            _dtpFrom.Value = currDate.AddDays(-1);
                            _dtpTo.Value = currDate.AddDays(-1);
                            break;
                        }
                    case DateRange.ThisWeek:
                        {
                            // Worked examples for This week. With a Monday week start the offset
                            // is -1. On a Wednesday (day 3) the start is 3 - 1 = 2 days back,
                            // which is Monday. On a Sunday (day 0) the start is 1 day ahead, which
                            // is later than today, so it moves back 7 days to the previous Monday.
                            // With any other setting the start is the Sunday on or before today.
                            int offset = 0;
                            DayOfWeek startWeek = Config.Instance.MainSettings.DayOfWeekStart;
                            if (startWeek == DayOfWeek.Monday)
                                offset--;

                            DateTime start = currDate.Subtract(TimeSpan.FromDays((int)currDate.DayOfWeek + offset));
                            if (start > currDate)
                                start = start.AddDays(-7);
                            _dtpFrom.Value = start;
                            _dtpTo.Value = start.AddDays(6);

                            break;
                        }
                    case DateRange.LastWeek:
                        {
                            // Worked examples for Last week. With a Monday week start the offset
                            // is +1. On a Wednesday the start is 3 + 7 - 1 = 9 days back, which is
                            // the Monday of last week. On a Sunday the start is 6 days back, but
                            // that plus 7 is after today, so it moves back 7 more days to 13 days
                            // back.
                            int offset = 0;
                            DayOfWeek startWeek = Config.Instance.MainSettings.DayOfWeekStart;
                            if(startWeek == DayOfWeek.Monday)                                
                                offset++;

                            
                            DateTime start = currDate.AddDays(-((int)currDate.DayOfWeek + 7 - offset));
                            if (start.AddDays(7) > currDate)
                                start = start.AddDays(-7);
                            _dtpFrom.Value = start;
                            _dtpTo.Value = start.AddDays(6);
                            break;
                        }
                    case DateRange.ThisMonth:
                        {
                            _dtpFrom.Value = new DateTime(currDate.Year, currDate.Month, 1);
                            _dtpTo.Value = new DateTime(currDate.Year, currDate.Month, DateTime.DaysInMonth(currDate.Year, currDate.Month));
                            break;
                        }
                    case DateRange.LastMonth:
                        {
                            // In January the previous month wraps to December of the prior year.
                            if (DateTime.Now.Month == 1)
                            {
                                _dtpFrom.Value = new DateTime(currDate.Year - 1, 12, 1);
                                _dtpTo.Value = new DateTime(currDate.Year - 1, 12, DateTime.DaysInMonth(currDate.Year - 1, 12));
                            }
                            else
                            {
                                _dtpFrom.Value = new DateTime(currDate.Year, currDate.Month - 1, 1);
                                _dtpTo.Value = new DateTime(currDate.Year, currDate.Month - 1, DateTime.DaysInMonth(currDate.Year, currDate.Month - 1));
                            }
                            break;
                        }

                    case DateRange.ThisYear:
                        {
                            _dtpFrom.Value = new DateTime(currDate.Year, 1, 1);
                            _dtpTo.Value = new DateTime(currDate.Year, 12, DateTime.DaysInMonth(currDate.Year, 12));
                            break;
                        }

                    case DateRange.Lastyear:
                        {
                            _dtpFrom.Value = new DateTime(currDate.Year - 1, 1, 1);
                            _dtpTo.Value = new DateTime(currDate.Year - 1, 12, DateTime.DaysInMonth(currDate.Year - 1, 12));
                            break;
                        }

                    // Any value not listed above falls back to a today-only range.
                    default:
                        {
                            _dtpFrom.Value = currDate;
                            _dtpTo.Value = currDate;
                            break;
                        }

                }
            }
            catch (Exception ex)
            { 
                // Failures only go to the console, and the pickers keep any values already set.
                Console.WriteLine(ex.Message + "--" +  ex.StackTrace);
            }
        }

        #region Actions methods
        /// <summary>
        /// The action is unboxed to Actions, so a value of any other type throws. Refresh reruns
        /// the full Activate, which reloads and calls SetHandlers again. DeleteView only saves
        /// settings. Unmatched values go to the base view.
        /// </summary>
        public override void PerformAction(object action)
        {
            switch ((Actions)action)
            {
                case Actions.SaveEntity:
                    _presenter.saveTodo(true);
                    break;
                case Actions.Refresh:
                    this.Activate();
					break;
				case Actions.DeleteView:
					this.SaveSettings();
                    break;
                case Actions.AddTimeEntry:
                    _presenter.AddTimeEntry();
                    break;
                case Actions.DeleteToDo:
                    _presenter.DeteteTimeEntry();
                    break;
                case Actions.FilterUpdated:
                    _presenter.updateFilters();
                    break;
                default:
                    base.PerformAction(action);
                    break;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer component container before the base dispose.
        /// </summary>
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

		#region Designer generated code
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
            this.dataGrid1 = new SourceGrid3.DataGrid();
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
            this._cbxDayNav.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbxDayNav.Location = new System.Drawing.Point(104, 24);
            this._cbxDayNav.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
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
            this.dataGrid1.SpecialKeys = SourceGrid3.GridSpecialKeys.Arrows | SourceGrid3.GridSpecialKeys.Tab | SourceGrid3.GridSpecialKeys.PageDownUp | SourceGrid3.GridSpecialKeys.Enter | SourceGrid3.GridSpecialKeys.Escape | SourceGrid3.GridSpecialKeys.Control | SourceGrid3.GridSpecialKeys.Shift;
            this.dataGrid1.StyleGrid = null;
            this.dataGrid1.TabIndex = 17;
            this.dataGrid1.Size = new System.Drawing.Size(752, 160);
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
