/*
 * Shows time entries in an editable WinForms grid whose rows live in an in-memory DataTable, and
 * saves each committed row change at once through a DailyTimeLoggerController. UpdateGrid turns a
 * list of TimeLogInfo into the table, builds one grid column per field with its cell editor, binds
 * the table and then attaches RowChanged and RowDeleted handlers. When an edit ends on a complete
 * row, the row change reaches ProcessAddedRow, ProcessUpdatedRow or ProcessDeletedRow. Each of
 * these checks the lockout date, raises a cancellable before-event, calls the controller, writes
 * the stored result back with the handlers detached, and raises TimeLogGridChanged with the full
 * list. Entry mode, duration measure, default values and the Invoiced and Approved flags are
 * shared state that CreateColumns and the validators read, so ResolveInvoiceDependency and
 * ResolveApproveOperationDependency must be called before UpdateGrid to have any effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using ALBEZO.Localization;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Editors;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using DevAge.ComponentModel;
using ALBEZO.BusinessObjects;
using ALBEZO.Controls.Grid;
using ALBEZO.Controls.BaseGrid;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.Reports.Common;
using TimeLogInfo = ALBEZO.BusinessObjects.TimeLogInfo;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Operations.Validators;
using ALBEZO.Common.GUI;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using ALBEZO.DataFacade.Exceptions;
using ALBEZO.Controls;
using ALBEZO.Common.Security;
using DevAge.Windows.Forms;
namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// Represent UI grid wich contain TimeLog.
    /// All public method rised no dataBinding exception.
    /// This methods can throw exceptions concerning DataBidning
    /// </summary>
    public class TimeLogsGrid : UserControl, ITimeLogGrid
    {
        /// <summary>
        /// Editor shared by every User cell. CreateGridsEditors wires its converters between User
        /// objects, ids and display names. When the list is dropped down it is reloaded from
        /// UserService, and ValueChanged copies the chosen user's display name into the row's User
        /// column.
        /// </summary>
        private SourceGrid3.Cells.Editors.ComboBox _cb_Users;
        /// <summary>
        /// Editor shared by every Task cell. UpdateGrid fills its StandardValues from
        /// AvaliableTaskItems, and _dgTimeLogs_PaintRowRange reads that same list back as a
        /// List&lt;TaskItem&gt; to find the customer, project and task names that a row does not
        /// yet carry.
        /// </summary>
        private TaskComboBox _tcb_Tasks;
        /// <summary>
        /// Given to the Amount cell as its editor in CreateColumns, and _txt_Rate to the Rate cell;
        /// both cells show values with two decimals.
        /// </summary>
        private SourceGrid3.Cells.Editors.TextBoxCurrency _txt_Amount = null;
        private SourceGrid3.Cells.Editors.TextBoxCurrency _txt_Rate = null;
        /// <summary>
        /// One controller for the life of the control. ProcessAddedRow, ProcessUpdatedRow and
        /// ProcessDeletedRow go through it to add, update, look up and delete stored time entries.
        /// </summary>
        private readonly DailyTimeLoggerController TimeLogController = new DailyTimeLoggerController();

        #region column tags
        /// <summary>
        /// gets or sets string for max length displayed customer
        /// in Time Log grid fonr Daily Timer Logger UI control
        /// </summary>
        public string MaxLenDisplayedCustomer
        {
            // Holds the longest customer name text itself, not a number. _dgTimeLogs_PaintRowRange
            // overwrites it on every paint of a non-empty view. It keeps its old value when the
            // view is empty, and becomes null when no row has a task.
            get;
            set;
        }

        /// <summary>
        /// gets or sets string for max length displayed project
        /// in Time Log grid for Daily Timer Logger UI control
        /// </summary>
        public string MaxLenDisplayedProject
        {
            // Longest project name text, set the same way as MaxLenDisplayedCustomer.
            get;
            set;
        }

        /// <summary>
        /// gets or sets string for max length displayed task
        /// in Time Log grid for Daily Timer Logger UI control
        /// </summary>
        public string MaxLenDisplayedTask
        {
            // Longest task title text, set the same way as MaxLenDisplayedCustomer.
            get;
            set;
        }

        /// <summary>
        /// handles paint a range of rows event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dgTimeLogs_PaintRowRange(object sender, EventArgs e)
        {
            // One entry per row that has a task, kept in view order, so the longest entry of each
            // kind can be picked afterwards.
            List<string> names = new List<string>();
            List<string> projectNames = new List<string>();
            List<string> taskNames = new List<string>();
            // With an empty view nothing is recomputed, so the three MaxLen properties keep the
            // values of the previous paint.
            if (_dgTimeLogs.DataSource.Table.DefaultView.Count > 0)
            {
                foreach ( DataRowView dr in _dgTimeLogs.DataSource.Table.DefaultView)
                {
                    // Rows without a task yet, such as a freshly added row, are skipped and add no
                    // blank names.
                    if (dr["TaskId"] != System.DBNull.Value)
                    {
                        string clName = dr[Column_CustomerName] == System.DBNull.Value ? "" : (string)dr[Column_CustomerName];
                        string prName = dr[Column_ProjectName] == System.DBNull.Value ? "" : (string)dr[Column_ProjectName];
                        string taName = dr[Column_TaskName] == System.DBNull.Value ? "" : (string)dr[Column_TaskName];

                        // tcb_Tasks_TaskChanged fills TaskName but not CustomerName or
                        // ProjectName, so a row whose task was just picked in the grid lands here.
                        // All three names are then taken from the task list, even the ones that
                        // were present.
                        if (string.IsNullOrEmpty(clName) || string.IsNullOrEmpty(prName) || string.IsNullOrEmpty(taName))
                        {
                            // Looks the row's TaskId up among the task items that UpdateGrid
                            // loaded. Find returns null when no item has that id.
                            List<TaskItem> ti = (List<TaskItem>)_tcb_Tasks.StandardValues;
                            TaskItem taskItem = ti.Find(delegate(TaskItem t) { return t.Task.TaskID == (int)dr["TaskId"]; });
                            clName = taskItem.Customer.CompanyName;
                            prName = taskItem.Project.Name;
                            taName = taskItem.Task.Title;
                        }

                        names.Add(clName);
                        projectNames.Add(prName);
                        taskNames.Add(taName);
                    }
                }

                // Sorting by length in descending order and taking the first element gives the
                // longest string. For example, "Acme", "Northwind" and "Co" yield "Northwind". The
                // sort is stable, so on a tie the earlier row wins. With no task rows the result
                // is null.
                MaxLenDisplayedCustomer = names.OrderByDescending(s => s.Length).FirstOrDefault();
                MaxLenDisplayedProject = projectNames.OrderByDescending(s => s.Length).FirstOrDefault();
                MaxLenDisplayedTask = taskNames.OrderByDescending(s => s.Length).FirstOrDefault();
            }
        }
        #endregion

        #region TimeLogsGrid Properties
 
        /// <summary>
        /// Gets or sets a value indicating whether top panel is visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this panel visible; otherwise, <c>false</c>.
        /// </value>
        public bool VisibleTopPanel
        {
            // The top panel holds the select-all check box, the group operation buttons and the
            // show/hide columns button, so hiding it hides all three.
            get { return _topPanel.Visible; }
            set { _topPanel.Visible = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether yo Enables the select all check box 
        /// at the corner of the grid.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if is visible; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EnableRowChecking { get; set; }
        /// <summary>
        /// Specify way to calculate <see cref="TimeLog"/> location(from, to) or duration.
        /// Specify entry mode  Duration or From-To
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EntryMode GridEntryMode { get; set; }
        /// <summary>
        /// Specifies duration measure mode
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DurationMeasure GridDurationMeasure { get; set; }

        /// <summary>
        /// Specifies default value for Billable[<see cref="ALBEZO.BusinessLogic.Entities.Constants.DataBaseColumns.TimeEntry.Billable"/>] column
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DefaultTimeLogsBillable { get; set; }

        /// <summary>
        /// Specifies default value of <see cref="TimeEntry.EntryDate"/> propery for new TimeLogs
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime DefaultTimelogDate { get; set; }

        /// <summary>
        /// Gets Default <see cref="User"/> UserId
        /// </summary>
        private int DefaultUserId
        {
            // The current user's id becomes the default UserID of new rows in CreateColumns.
            // IsTimeLogRowHasOnlyDefData compares against it to recognise an untouched row.
            get { return NavigationHelper.CurrentUser.UserId; }
        }

        /// <summary>
        /// Gets Default <see cref="TimeEntry.Description"/> propety
        /// </summary>
        private string DefaultDescription
        {
            // The empty string is both the Description column default and the value
            // IsTimeLogRowHasOnlyDefData expects from an untouched row.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets Default <see cref="TimeEntry.Duration"/> property
        /// </summary>
        private DateTime DefaultDuration
        {
            // Midnight of today, a zero duration stored as a DateTime. It seeds the Duration
            // column default and is compared in IsTimeLogRowHasOnlyDefData. It is built anew on
            // each read, so a row created before midnight no longer matches it after midnight.
            get { return new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0); }
        }

        /// <summary>
        /// Gets or sets Invoice column displaying in grid
        /// </summary>
        private bool IsInvoiceEnabled { get; set; }

        /// <summary>
        /// Sets Invoice column displaying in grid to False
        /// </summary>
        public void ResolveInvoiceDependency()
        {
            // Only read by CreateColumns, so it takes effect at the next UpdateGrid. Columns that
            // are already built keep their Invoiced column. The Invoiced data column stays in the
            // table either way.
            IsInvoiceEnabled = false;
        }

        /// <summary>
        /// Gets or sets Approve column displaying in grid
        /// </summary>
        private bool IsApproveEnabled { get; set; }

        /// <summary>
        /// Sets Approve column displaying in grid to False
        /// </summary>
        public void ResolveApproveOperationDependency()
        {
            // Like ResolveInvoiceDependency, this affects only the columns built by the next
            // UpdateGrid, where the Approved column is then left out.
            IsApproveEnabled = false;
        }

        /// <summary>
        /// Shows or hides the From and To columns according to the entry mode.
        /// </summary>
        /// <param name="entryMode">The entry mode.</param>
        public void SwitchEntryMode(EntryMode entryMode)
        {
            // From and To are marked mandatory in every mode. Only their visibility follows the
            // mode: they show just for EntryMode.TimeValueExpression, the From-To style of entry.
            ColumnSettings fromSettings = _dgTimeLogs.GetColumnSettingsByTag(FromColumnsTag);
            fromSettings.Mandatory = true;
            fromSettings.Visible = entryMode == EntryMode.TimeValueExpression;
            ColumnSettings toSettings = _dgTimeLogs.GetColumnSettingsByTag(ToColumnsTag);
            toSettings.Mandatory = true;
            toSettings.Visible = entryMode == EntryMode.TimeValueExpression;
            // The settings are applied to the grid before the mode is stored. ValidateTimeLogRow,
            // FromEditor_Validating and ToEditor_Validating read GridEntryMode afterwards.
            _dgTimeLogs.RefreshColumnSettings();
            GridEntryMode = entryMode;
        }

        /// <summary>
        /// Sets the default value of the Billable column.
        /// </summary>
        /// <param name="isBillable">Default billable value.</param>
        public void SwitchDefaultTimeLogsBillable(bool isBillable)
        {
            // Before the first UpdateGrid there is no bound table, so only the property is stored,
            // and ApplyGridSettings replays it once a table is bound.
            if (_dgTimeLogs.DataSource != null && _dgTimeLogs.DataSource.Table != null)
            {
                // DataColumn.DefaultValue applies only to rows added from now on. Rows already in
                // the table keep their Billable value.
                _dgTimeLogs.DataSource.Table.Columns[BillableColumnsTag].DefaultValue = isBillable;
            }
            DefaultTimeLogsBillable = isBillable;
        }

        /// <summary>
        /// Replaces the duration cell according to the duration measure.
        /// </summary>
        /// <param name="durationMeasure">The duration measure.</param>
        public void SwitchDurationMeasure(DurationMeasure durationMeasure)
        {
            // An unchanged measure rebuilds nothing. ApplyGridSettings passes the current value,
            // so after UpdateGrid the duration cell stays the one CreateColumns made.
            if (durationMeasure != GridDurationMeasure)
            {
                if (_dgTimeLogs.DataSource != null && _dgTimeLogs.DataSource.Table != null)
                {
                    // Finds the grid column bound to the table's Duration column by turning the
                    // DataColumn into a grid column index.
                    DataGridColumnAlternate durationCol = (DataGridColumnAlternate)_dgTimeLogs.Columns[_dgTimeLogs.Columns.DataSourceColumnToIndex(_dgTimeLogs.DataSource.Table.Columns[DurationColumnsTag])];
                    // The new cell comes from DurationMeasureManager's current measure, not from
                    // the argument. The argument only updates GridDurationMeasure below.
                    ICellVirtual durationCell = DurationMeasureManager.Instance.DurationMeasure.CreateDurationCell(durationCol.DataColumn);
                    // Gives the new editor the grid's editable mode, so the rebuilt cell starts
                    // editing the same way as the other cells.
                    if (durationCell.Editor != null)
                    {
                        durationCell.Editor.EditableMode = _dgTimeLogs.EditableMode;
                    }
                    durationCol.DataCell = durationCell;
                    // The alternate cell gets its own cloned view, so the back color set on the
                    // next lines changes only alternate rows and not the main cell's look.
                    durationCol.AlternateDataCell = durationCell.Copy();
                    durationCol.AlternateDataCell.View = (SourceGrid3.Cells.Views.IView)((ICloneable)durationCell.View).Clone();
                    durationCol.AlternateDataCell.View.BackColor = durationCol.AlternateBackColor;
                    _dgTimeLogs.Refresh();
                }
                // Stored even when no table is bound. An UpdateGrid that follows then finds the
                // value unchanged and does not rebuild the cell.
                GridDurationMeasure = durationMeasure;
            }
        }

        /// <summary>
        /// Fires before a time log is deleted
        /// </summary>
        public event EventHandler<TimeLogCancelEventArgs> BeforeTimeLogDeleting;

        /// <summary>
        /// Fires after a time log is deleted
        /// </summary>
        public event EventHandler<TimeLogEventArgs> AfterTimeLogDeleted;

        /// <summary>
        /// Fires before a time log is saved
        /// </summary>
        public event EventHandler<TimeLogCancelEventArgs> BeforeTimeLogSaving;

        /// <summary>
        /// Fires after a time log is saved
        /// </summary>
        public event EventHandler<TimeLogEventArgs> AfterTimeLogSaved;
        
        /// <summary>
        /// Specifies grid view
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public GridViewType GridView
        {
            get { return _gridViewType; }
            set 
            {
                // Only TableView and DailyTimeLoggerView install a layout, and each assignment
                // builds a fresh list from the matching getter. Any other value changes the view
                // type but leaves the previous layout in place.
                _gridViewType = value;
                if(_gridViewType == GridViewType.TableView) CurrentView = DefaultTableViewGridsSettings;
                else if(_gridViewType == GridViewType.DailyTimeLoggerView) CurrentView = DefaultDailyTimeLoggerGridsSettings;
            }
        }

        /// <summary>
        /// Setting this pushes the list straight into the grid's DefaultColumnSettings. The backing
        /// field stays null until GridView is first assigned.
        /// </summary>
        private List<ColumnSettings> CurrentView
        {
            get { return _currentView; }
            set
            {
                // Field and grid are updated together, so the grid always shows the list this
                // property returns.
                _currentView = value;
                _dgTimeLogs.DefaultColumnSettings = _currentView;
            
            }
        }

        /// <summary>
        /// Daily logger layout with 7 entries: Task, Description, Duration, From, To, Billable and
        /// Approved. User, EntryDate, Rate, Amount and Invoiced are not offered. Each entry names a
        /// column tag, two flags, the roles and versions allowed to see it, and a width. Approved
        /// is not offered to the Trial version.
        /// </summary>
        private List<ColumnSettings> DefaultDailyTimeLoggerGridsSettings
        {
            get
            {
                List<ColumnSettings> columns = new List<ColumnSettings>();
                // From and To below start with their second flag false. SwitchEntryMode later sets
                // their Mandatory and Visible settings directly from the entry mode.
                columns.Add(new ColumnSettings(TaskColumnTag, true, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator}, 150));
                columns.Add(new ColumnSettings(DescriptionColumnTag, false, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(DurationColumnsTag, true, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(FromColumnsTag, true, false, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 50));
                columns.Add(new ColumnSettings(ToColumnsTag, true, false, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 50));
                columns.Add(new ColumnSettings(BillableColumnsTag, false, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(ApprovedColumnsTag, false, false, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.User, Versions.Administrator }, 50));
                return columns;
            }
        }

        /// <summary>
        /// Gets the default grid UI state.
        /// </summary>
        private List<ColumnSettings> DefaultTableViewGridsSettings
        {
            // Table view layout with all 12 column tags. User, Rate, Amount and Invoiced are
            // limited to the Administrator role. User, Rate, Amount, Invoiced and Approved are not
            // offered to the Trial version.
            get
            {
                List<ColumnSettings> columns = new List<ColumnSettings>();
                columns.Add(new ColumnSettings(UserColumnTag, false, false, new Roles[] { Roles.Administrator }, new Versions[] { Versions.User, Versions.Administrator }, 150));
                columns.Add(new ColumnSettings(TaskColumnTag, true, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 150));
                columns.Add(new ColumnSettings(DescriptionColumnTag, false, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(DateColumnsTag, true, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(DurationColumnsTag, true, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(FromColumnsTag, true, false, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 50));
                columns.Add(new ColumnSettings(ToColumnsTag, true, false, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 50));
                columns.Add(new ColumnSettings(BillableColumnsTag, false, true, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.Trial, Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(RateColumnsTag, false, false, new Roles[] { Roles.Administrator }, new Versions[] { Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(AmountColumnsTag, false, false, new Roles[] { Roles.Administrator }, new Versions[] { Versions.User, Versions.Administrator }, 100));
                columns.Add(new ColumnSettings(InvoicedColumnTag, false, false, new Roles[] { Roles.Administrator }, new Versions[] { Versions.User, Versions.Administrator }, 50));
                columns.Add(new ColumnSettings(ApprovedColumnsTag, false, false, new Roles[] { Roles.Administrator, Roles.User }, new Versions[] { Versions.User, Versions.Administrator }, 50));
                return columns;
            }
        }

        #endregion

        #region TimeLogsGrid Methods

        /// <summary>
        /// Control.
        /// Fill in default values into grid cell editors
        /// </summary>
        public TimeLogsGrid()
        {
            // InitializeComponent creates the child controls first. Everything after it runs only
            // outside the designer, because it needs user data, application commands and
            // localization that the designer does not provide.
            InitializeComponent();
            if (IsRunTime())
            {
                // The editors must exist before UpdateGrid, because CreateColumns attaches them to
                // the cells it builds.
                CreateGridsEditors();
                // Lets the show/hide columns button pop up the grid's column list.
                _ddbShowHideColumns.PopupItemProvider = (Infragistics.Win.IPopupItemProvider)_dgTimeLogs.PopUpControlContainer;
                // Repaints recompute the longest customer, project and task names.
                _dgTimeLogs.PaintRowRange += new EventHandler<EventArgs>(_dgTimeLogs_PaintRowRange);
                // Entering a row updates whether the Delete command is enabled.
                _dgTimeLogs.Selection.FocusRowEntered += new RowEventHandler(Selection_FocusRowEntered);
                // Leaving a row is vetoed whenever ValidateGrid fails, so an invalid row keeps the
                // focus.
                _dgTimeLogs.Selection.FocusRowLeaving += new RowCancelEventHandler(Selection_FocusRowLeaving);
                _dgTimeLogs.Selection.FocusStyle = FocusStyle.None;
                _dgTimeLogs.DeleteRowsWithDeleteKey = true;
                _dgTimeLogs.DefaultColumnSettings = CurrentView;
                _dgTimeLogs.ShowGridColumnMenuOnRightClick = true;
                // The end of a cell edit commits a complete row, which starts the save.
                _dgTimeLogs.CellEditingEnded += new EventHandler<CellContextEventArgs>(_dgTimeLogs_CellEditingEnded);
                _dgTimeLogs.DispayEditingState = true;
                // Lets the task column sort by names instead of by id.
                _dgTimeLogs.BeforeSorting += new EventHandler<BaseGrid.BeforeSortingEventArgs>(_dgTimeLogs_BeforeSorting);
                // Start-up defaults: duration entry in hours and minutes, with today as the entry
                // date. ApplyGridSettings applies them to the columns once data is bound.
                GridEntryMode = EntryMode.Duration;
                GridDurationMeasure = DurationMeasure.HoursMinutes;
                VisibleTopPanel = true;
                DefaultTimelogDate = DateTime.Today;
                // Invoiced and Approved columns are on by default. The two Resolve methods switch
                // them off for later UpdateGrid calls.
                IsInvoiceEnabled = true;
                IsApproveEnabled = true;
                // Replaces the English delete question set in InitializeComponent with the
                // localized text.
                _dgTimeLogs.DeleteQuestionMessage = GetString("DeleteRecord");
                // Translates the control's texts through the registered globalizator.
                GlobalizatorRegisrty.Globalizator.Translate(this);
            }
        }

        private void _dgTimeLogs_BeforeSorting(object sender, BaseGrid.BeforeSortingEventArgs e)
        {
            // The data cell of the column being sorted tells which column was clicked.
            ICellVirtual c = _dgTimeLogs.Columns[e.BaseArgs.AbsoluteColKeys].DataCell;
            if (c is TaskCell)
            {
                // A Task cell shows names while the data holds TaskId, so sorting by id would not
                // match what the user sees. Customer, project and task names are used instead. For
                // example, rows named "B/X/a" and "A/Y/b" sort with the second first.
                e.UseBaseSort = false;
                e.SortFields = string.Format("{0}, {1}, {2}", Column_CustomerName, Column_ProjectName, Column_TaskName);
            }
        }

        /// <summary>
        /// Gets a localized string
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string GetString(string name)
        {
            // Localized strings are looked up under the TimeLogsGrid type, so every key used here
            // belongs to this control's resources.
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(TimeLogsGrid), name);
        }

        /// <summary>
        /// Determines whether the control runs outside the designer
        /// </summary>
        /// <returns></returns>
        private bool IsRunTime()
        {
            // LicenseManager reports Designtime while the control is hosted in the forms designer,
            // and Runtime otherwise.
            return (LicenseManager.UsageMode == LicenseUsageMode.Runtime);
        }

        /// <summary>
        /// Handles the FocusRowEntered event of the grid selection.
        /// </summary>
        private void Selection_FocusRowEntered(object sender, RowEventArgs e)
        {
            // The Delete command is enabled only while at least one data row is selected.
            SetEnabledDeleteCommand(_dgTimeLogs.SelectedDataRows.Length > 0);
        }

        /// <summary>
        /// Handles the FocusRowLeaving event of the grid selection.
        /// </summary>
        private void Selection_FocusRowLeaving(object sender, RowCancelEventArgs e)
        {
            // ValidateGrid may ask the user a question and may delete an incomplete new row before
            // letting the focus move.
            e.Cancel = !ValidateGrid();
        }

        /// <summary>
        /// Ends editing of the row when a cell editing is finished and the row is valid.
        /// </summary>
        private void _dgTimeLogs_CellEditingEnded(object sender, CellContextEventArgs e)
        {
            // Only complete rows are committed. Ending the edit writes the row's values into the
            // DataTable, which raises RowChanged and so reaches ProcessAddedRow or
            // ProcessUpdatedRow, where the entry is saved. An incomplete row stays in edit.
            if (_dgTimeLogs.EditingDataRow != null && ValidateTimeLogRow(_dgTimeLogs.EditingDataRow.Row))
            {
                _dgTimeLogs.EditingDataRow.EndEdit();
                SetEnabledDeleteCommand(_dgTimeLogs.SelectedDataRows.Length > 0);
            }
        }

        /// <summary>
        /// Adds the group operations to the top panel.
        /// </summary>
        /// <param name="operations">The operations.</param>
        public void AddGroupOperations(List<IGroupOperation> operations)
        {
            foreach (IGroupOperation operation in operations)
            {
                // Each operation must be both a UserControl and a
                // GroupOperationControl<TimeEntry>, and the casts throw otherwise.
                // OperationNeedSource lets the grid validate its rows and supply the checked
                // entries just before the operation runs.
                UserControl operationControl = (UserControl)operation;
                _flButtonPanel.Controls.Add(operationControl);
                ((GroupOperationControl<TimeEntry>)operationControl).OperationNeedSource += new CancelEventHandler(TimeLogsGrid_OperationNeedSource);
            }
        }

        /// <summary>
        /// Gets grid TimeLogs
        /// </summary>
        public List<TimeLogInfo> CheckedTimeLogsFromGrid
        {
            // Only checked rows that are still in the table and are complete are turned into
            // TimeLogInfo objects.
            get { return ExtractTimeLogsFromRows(_dgTimeLogs.GetCheckedRows()); }
        }
        /// <summary>
        /// Prepare controls on grid.
        /// </summary>
        private void CreateGridsEditors()
        {
            // A combo keyed by int user ids over ObjectsTree.AllUsers. The three converters map a
            // User to its id, an id to a display name, and a dictionary entry to a display string.
            _cb_Users = new SourceGrid3.Cells.Editors.ComboBox(typeof(int),
                                     ObjectsTree.AllUsers,
                                     false, false);
            _cb_Users.ConvertingObjectToValue += new ConvertingObjectEventHandler(cb_Users_ConvertingObjectToValue);
            _cb_Users.ConvertingValueToObject += new ConvertingObjectEventHandler(cb_Users_ConvertingValueToObject);
            _cb_Users.ConvertingValueToDisplayString += new ConvertingObjectEventHandler(cb_Users_ConvertingValueToDisplayString);
            _cb_Users.Control.DropDownOpen += new EventHandler(cb_Users_DropDownOpen);
            _cb_Users.Control.ValueChanged += new EventHandler(cb_Users_ValueChanged);
            // A null user is allowed and shown as blank. The read-only text box means a user can
            // only be picked from the list.
            _cb_Users.AllowNull = true;
            _cb_Users.Control.ReadOnlyTextBox = true;
            _cb_Users.NullDisplayString = "";

            // The task combo works on int task ids. Its converters map a Task to its id and an id
            // to the task item's display text.
            _tcb_Tasks = new TaskComboBox(typeof(int), true);
            _tcb_Tasks.ConvertingValueToObject += new ConvertingObjectEventHandler(tcb_Tasks_ConvertingValueToObject);
            _tcb_Tasks.ConvertingObjectToValue += new ConvertingObjectEventHandler(tcb_Tasks_ConvertingObjectToValue);
            _tcb_Tasks.Control.DropDownOpen += new EventHandler(tcbTasks_DropDownOpen);
            // Picking a task copies the task's customer, project, category and rate data into the
            // selected row.
            _tcb_Tasks.Control.TaskChanged += new EventHandler<TaskItemChangedEventArgs>(tcb_Tasks_TaskChanged);
            _tcb_Tasks.AllowNull = true;
            _tcb_Tasks.Control.ReadOnlyTextBox = true;
            // A row without a task shows the "[Please Select]" prompt instead of a blank.
            _tcb_Tasks.NullDisplayString = "[Please Select]";
            
        }

        /// <summary>
        /// Gets the avaliable task items.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<TaskItem> AvaliableTaskItems
        {

            get
            {
                // Create list of task items to present
                return TaskItem.GetTaskItems();
            }
        }

        /// <summary>
        /// Ends the edit current row.
        /// Watching from side it does not look like a calling method.
        /// But that the way to make this method work ;
        /// </summary>
        public void EndEditCurrentRow()
        {
            // Sending Escape through the grid's special-key handling ends the current row edit the
            // same way the key press does.
            _dgTimeLogs.ProcessSpecialGridKey(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
        }

        /// <summary>
        /// Clears the grid
        /// </summary>
        public void ClearGrid()
        {
            // Any open edit is ended first, so no pending row edit is left while the rows are
            // removed.
            EndEditCurrentRow();
            if (_dgTimeLogs.DataSource != null)
            {
                // Without a bound source there is nothing to clear, and the call does nothing.
                _dgTimeLogs.DataSource.Table.Rows.Clear();
            }
        }

        /// <summary>
        /// Convert and clone all grid's TimeLogs
        /// <see cref="TimeLog"/> instance
        /// </summary>
        /// <value>The time logs from grid.</value>
        public List<TimeLogInfo> TimeLogsFromGrid
        {
            // Every read builds a new list from the rows in the current view.
            get { return ExtractTimeLogsInfoFromGrid(); }
        }

        /// <summary>
        /// Fire when Time Logs grid is changed
        /// </summary>
        public event EventHandler<TimeLogGridChangedEventArgs> TimeLogGridChanged;

        /// <summary>
        /// Updates the grid.Class carried in information.
        /// As a parameter list time-logs.
        /// </summary>
        /// <param name="timeLogsInfo">The time logs info. array  </param>
        public void UpdateGrid(List<TimeLogInfo> timeLogsInfo)
        {
            // Order matters: end any edit, reset the check box, load tasks, build the table and
            // columns, bind, then reapply the settings.
            EndEditCurrentRow();
            // Clearing the check box deselects all rows if it was checked, so the new data starts
            // with no rows checked.
            _cbSelectAll.Checked = false;
            // Tasks are loaded before binding, so the first paint's name lookup and the task
            // editor see the current task list.
            _tcb_Tasks.StandardValues = AvaliableTaskItems;
            DataTable table = ConvertTimeLogsToDataTable(timeLogsInfo);
            // The grid columns are built from the new table's DataColumns, so the table has to
            // exist first. Defaults read here, such as DefaultTimelogDate, are captured at this
            // point.
            CreateColumns(table.Columns);
            BindDataTableToGrid(table);
            // Runs after binding, because SwitchDefaultTimeLogsBillable and SwitchDurationMeasure
            // act only on a bound table.
            ApplyGridSettings();
        }
        /// <summary>
        /// Applies the grid settings.
        /// </summary>
        private void ApplyGridSettings()
        {
            // Replays the stored mode, billable default and duration measure on the newly built
            // columns.
            SwitchEntryMode(GridEntryMode);
            SwitchDefaultTimeLogsBillable(DefaultTimeLogsBillable);
            SwitchDurationMeasure(GridDurationMeasure);
        }

        /// <summary>
        /// Adds a new time log row in to grid.
        /// </summary>
        public void AddNewTimeLog()
        {
            throw new Exception("Method not tested");
        }


        /// <summary>
        /// Appends the time log.
        /// </summary>
        /// <param name="timeLog">The time log.</param>
        public void AppendTimeLog(TimeEntry timeLog)
        {
            throw new Exception("Method not tested");
        }

        /// <summary>
        /// Deletes selected time log.
        /// </summary>
        public void DeleteSelectedTimeLog()
        {
            // With nothing selected nothing happens. Only the first selected row is checked, while
            // DeleteSelectedRows removes every selected row.
            if (_dgTimeLogs.SelectedDataRows.Length > 0)
            {
                // A new row was never stored, so it is deleted without a lockout check.
                if (IsNewEntry(_dgTimeLogs.SelectedDataRows[0].Row))
                {
                    _dgTimeLogs.DeleteSelectedRows();
                }
                else
                    if (ValidateLockoutDateOnDelete(_dgTimeLogs.SelectedDataRows[0].Row, true))
                    {
                        // Deleting a stored row raises RowDeleted, and ProcessDeletedRow then
                        // removes the entry from storage or restores the row.
                        _dgTimeLogs.DeleteSelectedRows();
                    }
            }
        }

        /// <summary>
        /// Validates the grid.
        /// </summary>
        public bool ValidateGrid()
        {
            // Only the first selected row is checked. No selection counts as valid.
            if (_dgTimeLogs.SelectedDataRows.Length > 0)
            {
                DataRow dr = _dgTimeLogs.SelectedDataRows[0].Row;
                // A complete row is checked against the lockout date. A stored row is checked on
                // both its old and new date, a new row on its entry date. Both checks run with
                // messages on.
                if (ValidateTimeLogRow(dr))
                {
                    bool res;
                    if (!IsNewEntry(dr))
                    {
                        res = ValidateLockoutDateOnUpdate(dr, true);
                    }
                    else
                        res = ValidateLockoutDateOnInsert(dr, true);


                    if (res)
                    {
                        // A valid row leaves edit mode before true is returned.
                        _dgTimeLogs.EndEditingRow(false);
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    // ask if TimeLog is not filled in complete
                    if (MessageBox.Show(GetString("NeedEdit"),
                                        ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        return false;
                    else

                        RejectRowOnInsert(dr);
                    // Reached after the user answers No to the question above. The incomplete new
                    // row has already been deleted by RejectRowOnInsert, so the caller may go on.
                    return true;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Saves the layout of the grid.
        /// </summary>
        /// <returns></returns>
        public string SaveGridLayoutToXml()
        {
            // The layout XML is produced by the grid; LoadGridLayoutFromXml reads the same format
            // back.
            return _dgTimeLogs.SaveGridLayoutToXml();
        }

        /// <summary>
        /// Loads the layout of the grid.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public void LoadGridLayoutFromXml(string xml)
        {
            _dgTimeLogs.LoadGridLayoutFromXml(xml);
        }

        #region protected methods
        /// <summary>
        /// Converts TimeLogs to dataTable
        /// </summary>
        /// <param name="timeLogsInfo">The time logs info.</param>
        /// <returns>data table with timelogs</returns>
        protected virtual DataTable ConvertTimeLogsToDataTable(List<TimeLogInfo> timeLogsInfo)
        {
            // The table is named TimeLogsTable and gets the columns described by
            // BuildGridDataTableColumns. It has one row per item in input order, and an empty list
            // gives an empty table that still has every column.
            DataTable timeLogsTable = new DataTable("TimeLogsTable");
            timeLogsTable.Columns.AddRange(DBColumnHelper.CreateColumns(BuildGridDataTableColumns()));
            foreach (TimeLogInfo info in timeLogsInfo)
            {
                timeLogsTable.Rows.Add(ConvertTimeLogToRow(timeLogsTable, info));
            }
            return timeLogsTable;
        }

        /// <summary>
        /// Builds an string-definition of the data-table´s structure.
        /// </summary>
        /// <returns>string-definition of the data-table´s structure</returns>
        private string BuildGridDataTableColumns()
        {
            // Starts from TimeEntryService's column definition for stored entries, then appends
            // the grid-only columns, each written as "Name Type, ".
            StringBuilder gridColumns = new StringBuilder(TimeEntryService.CreateTimeLogTableColumns());
            gridColumns.Append(',');
            gridColumns.Append(string.Format("{0} {1}, ", Column_CustomerId, "Int32"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_RateType, "Int32"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_TaskHourlyRate, "Object"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_TaskFixedAmount, "Object"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_Invoiced, "Int16"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_UserRate, "Decimal"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_TimeLogRate, "Decimal"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_TimeLogAmount, "Decimal"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_UserName, "String"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_TaskName, "String"));
            gridColumns.Append(string.Format("{0} {1}, ", Column_CustomerName, "String"));
            // The last append leaves a trailing ", ". Trim removes the space and TrimEnd the
            // comma, so "... ProjectName String, " ends as "... ProjectName String".
            gridColumns.Append(string.Format("{0} {1}, ", Column_ProjectName, "String"));

            // remove comma on end
            return gridColumns.ToString().Trim().TrimEnd(',');
        }

        /// <summary>
        /// Fires with BeforeTimeLogDeleting
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeTimeLogDeleting(TimeLogCancelEventArgs e)
        {
            // Handlers may set Cancel. DeleteTimeLog and ProcessDeletedRow read it after this
            // method returns.
            if (BeforeTimeLogDeleting != null)
                BeforeTimeLogDeleting(this, e);
        }

        /// <summary>
        /// Fires with AfterTimeLogDeleted
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterTimeLogDeleted(TimeLogEventArgs e)
        {
            // Raised with the entry that was just removed from the grid.
            if (AfterTimeLogDeleted != null)
                AfterTimeLogDeleted(this, e);
        }

        /// <summary>
        /// Fires with TimeLogGridChanged
        /// </summary>
        /// <param name="e"></param>

        protected virtual void OnTimeLogGridChanged(TimeLogGridChangedEventArgs e)
        {
            // Raised with the full list from the current view after every save, delete and filter,
            // so listeners can refresh totals from it.
            if (TimeLogGridChanged != null)
                TimeLogGridChanged(this, e);
        }

        /// <summary>
        /// Fires with BeforeTimeLogSaving
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeTimeLogSaving(TimeLogCancelEventArgs e)
        {
            // A handler that sets Cancel stops the save. ProcessAddedRow and ProcessUpdatedRow
            // then reject the row's changes.
            if (BeforeTimeLogSaving != null)
                BeforeTimeLogSaving(this, e);
        }

        /// <summary>
        /// Fires with AfterTimeLogSaved
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterTimeLogSaved(TimeLogEventArgs e)
        {
            // Raised with the saved entry once the row holds the stored values.
            if (AfterTimeLogSaved != null)
                AfterTimeLogSaved(this, e);
        }

        /// <summary>
        /// Binds the data table to grid.
        /// </summary>
        /// <param name="timeLogs">The time logs.</param>
        protected virtual void BindDataTableToGrid(DataTable timeLogs)
        {
            // The grid is bound to the table's default view. ExtractTimeLogsInfoFromGrid and the
            // paint handler also read through Table.DefaultView, so filter and sort apply to them
            // as well.
            _dgTimeLogs.DataSource = timeLogs.DefaultView;
            // Marks every loaded row Unchanged before the handlers are attached. Loading therefore
            // triggers no inserts, and later edits show up as Modified.
            _dgTimeLogs.DataSource.Table.AcceptChanges();
            // EnableRowChecking is read only here, so changing it takes effect at the next bind.
            EnableChecking(EnableRowChecking);
            // Handlers go on last, so binding and AcceptChanges above raise no saves.
            AddTableChangeHandlers();
        }

        private void EnableChecking(bool enable)
        {
            // The select-all check box and the grid's check column are shown or hidden together.
            _cbSelectAll.Visible = enable;
            _dgTimeLogs.VisibleCheckColumn = enable;
        }

        /// <summary>
        /// Table_RowDeleted.
        /// </summary>
        private void Table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            // Only a row left in Deleted state is handled. Deleting a never-saved Added row
            // removes it outright, so such rows do not reach ProcessDeletedRow.
            if (e.Action == DataRowAction.Delete && e.Row.RowState == DataRowState.Deleted)
            {
                ProcessDeletedRow(e.Row);
            }
        }

        /// <summary>
        /// Table_RowChanged.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // A new row that is changed again before it has been stored is still Added, so it also
            // takes the insert path.
            if ((e.Action == DataRowAction.Add && e.Row.RowState == DataRowState.Added) ||
                (e.Action == DataRowAction.Change && e.Row.RowState == DataRowState.Added))
            {
                ProcessAddedRow(e.Row);
            }
            else
                if (e.Action == DataRowAction.Change && e.Row.RowState == DataRowState.Modified)
                {
                    // A stored row whose values changed is sent to the update path.
                    ProcessUpdatedRow(e.Row);
                }
        }

        /// <summary>
        /// Adds the table change handlers.
        /// </summary>
        private void AddTableChangeHandlers()
        {
          
            // Every call adds another subscription, so every re-add must follow a
            // RemoveTableChangeHandlers call to keep exactly one handler each.
            _dgTimeLogs.DataSource.Table.RowChanged += new DataRowChangeEventHandler(Table_RowChanged);
            _dgTimeLogs.DataSource.Table.RowDeleted += Table_RowDeleted;
        }

        /// <summary>
        /// Removes the table change handlers.
        /// </summary>
        private void RemoveTableChangeHandlers()
        {
            // A new delegate for the same target and method equals the earlier one, so this
            // detaches the handler attached by AddTableChangeHandlers.
            _dgTimeLogs.DataSource.Table.RowChanged -= new DataRowChangeEventHandler(Table_RowChanged);
            _dgTimeLogs.DataSource.Table.RowDeleted -= Table_RowDeleted;
        }

        /// <summary>
        /// Converts TimeLog to grid`s datarow
        /// </summary>
        /// <param name="owner">grid`s datatable</param>
        /// <param name="timeLogInfo">log`s TimeLogInfo</param>
        /// <returns></returns>
        protected virtual DataRow ConvertTimeLogToRow(DataTable owner, TimeLogInfo timeLogInfo)
        {
            // NewRow fills the table's column defaults. The row stays detached until the caller
            // adds it to Rows.
            DataRow dr = owner.NewRow();
            InitDataRowByTimeLogInfo(dr, timeLogInfo);
            return dr;
        }

        /// <summary>
        /// Inits the data row by TimeLog.
        /// </summary>
        /// <param name="dr">The dataTable `s DataRow.</param>
        /// <param name="timeLogInfo">The timeLogInfo.</param>
        protected virtual void InitDataRowByTimeLogInfo(DataRow dr,
                                                        TimeLogInfo timeLogInfo)
        {
            // The entity mapping gives each mapped property with its column name. Values are read
            // by reflection from the TimeLog, and nulls are stored as DBNull.Value, the
            // DataTable's marker for a missing value.
            IDomainObject domainObject = timeLogInfo.TimeLog.GetAsDomainObject();
                        
            foreach (PropertyMapping pm in MapperHelper.GetPropertyMapping(ref domainObject))
            {
                object value = pm.PropertyInfo.GetValue(timeLogInfo.TimeLog,null);
                dr[pm.FieldName] = value ?? DBNull.Value;
            }

            // Grid-only values that are not part of the entity mapping are copied one by one from
            // the TimeLogInfo.
            dr[Column_CustomerId] = timeLogInfo.CustomerId;
            dr[Column_Invoiced] = timeLogInfo.Invoiced;
            dr[Column_TaskHourlyRate] = timeLogInfo.TaskHourlyRate;
            dr[Column_RateType] = timeLogInfo.RateType;
            dr[Column_TaskFixedAmount] = timeLogInfo.TaskFixedAmount;
            dr[Column_UserRate] = timeLogInfo.UserRate;
            dr[Column_TimeLogRate] = timeLogInfo.TimeLogRate;
            dr[Column_TimeLogAmount] = timeLogInfo.TimeLogCost;
            dr[Column_TaskName] = timeLogInfo.TaskName;
            dr[Column_UserName] = timeLogInfo.UserName;
            dr[Column_CustomerName] = timeLogInfo.CustomerName;
            dr[Column_ProjectName] = timeLogInfo.ProjectName;
            
        }

        /// <summary>
        /// Extracts TimeLogInfo from data row.
        /// Also create updatetimelopstatus=none
        /// </summary>
        /// <param name="dr">timelog grid`s data row</param>
        /// <returns>TimeLogInfo, contained data row information</returns>
        protected virtual TimeLogInfo ExtractTimeLogInfoFromRow(DataRow dr)
        {
            // The reverse of InitDataRowByTimeLogInfo. MapperHelper fills the mapped TimeEntry
            // properties from the row, and the grid-only columns are copied below.
            TimeLogInfo timeLogInfo = new TimeLogInfo();
            object te = new TimeEntry();
            MapperHelper.AssignPropertyValuesFromDR(dr, ref te);
            timeLogInfo.TimeLog = (TimeEntry)te;
            // DBNull becomes a fallback value: CustomerId -1, Invoiced 0, RateType 1, UserRate 0
            // and empty names. The two task money values stay objects and become null when
            // missing.
            timeLogInfo.CustomerId = dr[Column_CustomerId] == System.DBNull.Value ? -1 : (int)dr[Column_CustomerId];
            timeLogInfo.TaskFixedAmount = dr[Column_TaskFixedAmount] == System.DBNull.Value ? null : dr[Column_TaskFixedAmount];
            timeLogInfo.Invoiced = dr[Column_Invoiced] == System.DBNull.Value ? (short)0 : (short)dr[Column_Invoiced];
            timeLogInfo.TaskHourlyRate = dr[Column_TaskHourlyRate] == System.DBNull.Value ? null : dr[Column_TaskHourlyRate];
            timeLogInfo.RateType = dr[Column_RateType] == System.DBNull.Value ? 1 : (int)dr[Column_RateType];
            timeLogInfo.UserRate = dr[Column_UserRate] == System.DBNull.Value ? 0.0m : (decimal)dr[Column_UserRate];
            timeLogInfo.UserName = dr[Column_UserName] == System.DBNull.Value ? string.Empty : (string)dr[Column_UserName];
            timeLogInfo.TaskName = dr[Column_TaskName] == System.DBNull.Value ? string.Empty : (string)dr[Column_TaskName];
            timeLogInfo.CustomerName = dr[Column_CustomerName] == System.DBNull.Value ? string.Empty : (string)dr[Column_CustomerName];
            timeLogInfo.ProjectName = dr[Column_ProjectName] == System.DBNull.Value ? string.Empty : (string)dr[Column_ProjectName];
            return timeLogInfo;
        }

        /// <summary>
        /// Extracts time logs from grid rows.
        /// </summary>
        /// <returns></returns>
        protected virtual List<TimeLogInfo> ExtractTimeLogsInfoFromGrid()
        {
            // Rows are taken through the default view, so the current filter and sort decide which
            // rows are included and in what order.
            List<DataRow> allRows = new List<DataRow>();
            foreach (DataRowView item in _dgTimeLogs.DataSource.Table.DefaultView)
                allRows.Add(item.Row);

            return ExtractTimeLogsFromRows(allRows);
        }

        /// <summary>
        /// Extracts time logs from rows.
        /// virtual  for unit testsing
        /// </summary>
        /// <param name="rows">The rows.</param>
        /// <returns></returns>
        protected virtual List<TimeLogInfo> ExtractTimeLogsFromRows(List<DataRow> rows)
        {
            List<TimeLogInfo> selectedTimeLogInfo = new List<TimeLogInfo>();
            foreach (DataRow row in rows)
            {
                // (state & mask) == state holds only when the state has no flag outside the mask.
                // Modified passes, while Deleted and Detached fail. Incomplete rows are left out
                // as well.
                if ((row.RowState &
                    (DataRowState.Unchanged | DataRowState.Added | DataRowState.Modified)) ==
                    row.RowState && ValidateTimeLogRow(row))
                {
                    selectedTimeLogInfo.Add(ExtractTimeLogInfoFromRow(row));
                }
            }

            return selectedTimeLogInfo;
        }

        /// <summary>
        /// Finds the data row by log.
        /// </summary>
        /// <param name="timeLog">The time log.</param>
        /// <returns></returns>
        protected virtual DataRow FindDataRowByTimeLog(TimeEntry timeLog)
        {
            // A linear scan that compares each row's TimeLogId column with EntryLogID. No match
            // throws instead of returning null.
            foreach (DataRow dr in _dgTimeLogs.DataSource.Table.Rows)
            {
                if ((int)dr["TimeLogId"] == timeLog.EntryLogID)
                    return dr;
            }

            throw new Exception("Row with TimeLogId = " + timeLog.EntryLogID + " not found");
        }

        /// <summary>
        /// Deletes the time log.
        /// </summary>
        /// <param name="timelog">The time log.</param>
        /// <returns></returns>
        protected virtual bool DeleteTimeLog(TimeEntry timelog)
        {
            // Listeners get the chance to cancel before the grid row is touched.
            TimeLogCancelEventArgs e = new TimeLogCancelEventArgs(timelog);
            OnBeforeTimeLogDeleting(e);

            if (!e.Cancel)
            {
                // The row is removed only if no handler cancelled, and the after-event carries the
                // same entry object.
                _dgTimeLogs.DataSource.Table.Rows.Remove(FindDataRowByTimeLog(timelog));
                OnAfterTimeLogDeleted(new TimeLogEventArgs(timelog));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the columns.
        /// This methods can throw exceptions concerning DataBidning
        /// </summary>
        /// <param name="dataColumns">The data columns.</param>
        private void CreateColumns(DataColumnCollection dataColumns)
        {
            // Columns are appended between StartColumnsAdding and EndColumnsAdding in this order:
            // User, Task, Description, EntryDate, From, To, Duration, Billable, Rate and Amount,
            // then Invoiced and Approved when enabled.
            _dgTimeLogs.StartColumnsAdding();
            // A light gray passed as the last constructor argument of every column below.
            Color fixedColBackColor = Color.FromArgb(242, 242, 242);
            
            DataColumn dataColumn = dataColumns["UserID"];
            // New rows belong to the current user unless the User cell is changed.
            dataColumn.DefaultValue = DefaultUserId;
            ICellVirtual userCell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
	        userCell.Editor = _cb_Users;
            DataGridColumnAlternate userColumn = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                             GetString("ColumnNameUser"),
                                                                             userCell,
                                                                             fixedColBackColor);
            userColumn.Width = 10;
            userColumn.Tag = UserColumnTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, userColumn);

          
            dataColumn = dataColumns["TaskID"];
            // A TaskCell is what _dgTimeLogs_BeforeSorting looks for to switch to name sorting.
            ICellVirtual taskCell = new TaskCell(dataColumn);
            taskCell.Editor = _tcb_Tasks;
            DataGridColumnAlternate taskColumn = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                             GetString("ColumnNameTask"),
                                                                             taskCell,
                                                                             fixedColBackColor);
            taskColumn.Width = 10;
            taskColumn.Tag = TaskColumnTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, taskColumn);

           
            dataColumn = dataColumns[DescriptionColumnTag];
            // An empty default lets an untouched new row match DefaultDescription in
            // IsTimeLogRowHasOnlyDefData.
            dataColumn.DefaultValue = DefaultDescription;
            ICellVirtual desCell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            CellClickEvent m_cellClickController = new CellClickEvent();
            // Attaches a click controller to the Description cell.
            desCell.AddController(m_cellClickController);
            DataGridColumnAlternate desCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                         GetString("ColumnNameDescription"),
                                                                         desCell,
                                                                         fixedColBackColor);
            desCol.Width = 10;
            desCol.Tag = DescriptionColumnTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, desCol);

            
            dataColumn = dataColumns[DateColumnsTag];
            // The default is captured here from DefaultTimelogDate. Changing that property later
            // affects only the columns built by the next UpdateGrid.
            dataColumn.DefaultValue = DefaultTimelogDate;
            ICellVirtual entryDateCell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
          	// "{0:d}" shows the short date of the current culture.
          	entryDateCell.Format = "{0:d}";
	        entryDateCell.Editor = new SourceGrid3.Cells.Editors.DateTimePicker();
            ((SourceGrid3.Cells.Editors.DateTimePicker)entryDateCell.Editor).GetDefaultValue += new SourceGrid3.Cells.Editors.DateTimePicker.GetDefaultValueEventHandler(entryDate_default);
             // Every entry date typed in goes through EntryDate_Validating, which may replace it.
             entryDateCell.Editor.Validating += new ValidatingCellEventHandler(EntryDate_Validating);
             DataGridColumnAlternate entryDateCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                                GetString("ColumnNameEntryDate"),
                                                                                entryDateCell,
                                                                                fixedColBackColor);
            entryDateCol.Width = 30;
            entryDateCol.Tag = DateColumnsTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, entryDateCol);

            
            dataColumn = dataColumns["TimeFrom"];
            ICellVirtual entryTimeFromCell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // "{0:t}" shows only the short time part of the stored DateTime.
            entryTimeFromCell.Format = "{0:t}"; //time format
            // Display, edit and parse all use the current UI culture's short time pattern.
            entryTimeFromCell.Editor =
                new SourceGrid3.Cells.Editors.TimePicker(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern,
                                                      new string[] { System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern },
                                                      System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern);
            // In From-To mode a valid From value recomputes Duration, and the default value is
            // derived from To and Duration.
            entryTimeFromCell.Editor.Validating += new ValidatingCellEventHandler(FromEditor_Validating);
            ((SourceGrid3.Cells.Editors.DateTimePicker)(entryTimeFromCell.Editor)).GetDefaultValue += new SourceGrid3.Cells.Editors.DateTimePicker.GetDefaultValueEventHandler(FromEditor_GetDefaultValue);
            DataGridColumnAlternate entryTimeFromCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                                   GetString("ColumnNameFrom"),
                                                                                   entryTimeFromCell,
                                                                                   fixedColBackColor);
            entryTimeFromCol.Tag = FromColumnsTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, entryTimeFromCol);

           
            dataColumn = dataColumns["TimeTo"];
            ICellVirtual entryTimeToCell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            entryTimeToCell.Format = "{0:t}"; //time format
            entryTimeToCell.Editor =
                new SourceGrid3.Cells.Editors.TimePicker(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern,
                                                          new string[] { System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern },
                                                          System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern);
            // The mirror of the From wiring: a valid To value recomputes Duration, and the default
            // comes from From and Duration.
            entryTimeToCell.Editor.Validating += new ValidatingCellEventHandler(ToEditor_Validating);
            ((SourceGrid3.Cells.Editors.DateTimePicker)(entryTimeToCell.Editor)).GetDefaultValue += new SourceGrid3.Cells.Editors.DateTimePicker.GetDefaultValueEventHandler(ToEditor_GetDefaultValue);
            DataGridColumnAlternate entryTimeToCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                                 GetString("ColumnNameTo"),
                                                                                 entryTimeToCell,
                                                                                 fixedColBackColor);
            entryTimeToCol.Tag = ToColumnsTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, entryTimeToCol);

           
            dataColumn = dataColumns[DurationColumnsTag];
            // A zero duration as today's midnight.
            dataColumn.DefaultValue = this.DefaultDuration;
            // The cell type comes from the current duration measure, which SwitchDurationMeasure
            // can rebuild later.
            ICellVirtual durationCell = DurationMeasureManager.Instance.DurationMeasure.CreateDurationCell(dataColumn);
            DataGridColumnAlternate durationCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                              GetString("ColumnNameDuration"),
                                                                              durationCell,
                                                                              fixedColBackColor);
            durationCol.Width = 10;
            durationCol.Tag = DurationColumnsTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, durationCol);

          
            dataColumn = dataColumns[BillableColumnsTag];
            // Billable is edited as a check box.
            ICellVirtual billableCell = new SourceGrid3.Cells.DataGrid.CheckBox(dataColumn);
            DataGridColumnAlternate billableCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                              GetString("ColumnNameBillable"),
                                                                              billableCell,
                                                                              fixedColBackColor);
            billableCol.Width = 10;
            billableCol.Tag = BillableColumnsTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, billableCol);

           
            dataColumn = dataColumns[Column_TimeLogRate];
            ICellVirtual rateCell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            rateCell.Editor = _txt_Rate;
            // "{0:F02}" shows two decimals, so 12.5 appears as 12.50.
            rateCell.Format = "{0:F02}";
            DataGridColumnAlternate rateCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                          GetString("ColumnNameRate"),
                                                                          rateCell,
                                                                          fixedColBackColor);
            rateCol.Width = 10;
            rateCol.Tag = RateColumnsTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, rateCol);

           
            dataColumn = dataColumns[Column_TimeLogAmount];
            ICellVirtual amountCell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            amountCell.Editor = _txt_Amount;
            amountCell.Format = "{0:F02}";
            DataGridColumnAlternate amountCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                            GetString("ColumnNameAmount"),
                                                                            amountCell,
                                                                            fixedColBackColor);
            amountCol.Width = 10;
            amountCol.Tag = AmountColumnsTag;
            _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, amountCol);

          
            // Invoiced gets a grid column only when IsInvoiceEnabled is set. Its data column
            // exists in the table either way.
            if (IsInvoiceEnabled)
            {
                dataColumn = dataColumns[Column_Invoiced];
                // New rows start with 0, the not-invoiced state.
                dataColumn.DefaultValue = 0;
                ICellVirtual invoicedCell = new InvoicedCell(dataColumn, GetString("InvoicedToolTip"), GetString("NotInvoicedToolTip"));
                DataGridColumnAlternate invoicedCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                                  GetString("ColumnNameInvoiced"),
                                                                                  invoicedCell,
                                                                                  fixedColBackColor);
                invoicedCol.Width = 50;
                invoicedCol.Tag = InvoicedColumnTag;
                _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, invoicedCol);
            }
            if (IsApproveEnabled)
            {
                dataColumn = dataColumns[ApprovedColumnsTag];
                // New rows start with 0, the not-approved state.
                dataColumn.DefaultValue = 0;
                ICellVirtual approvedCell = new ApprovedCell(dataColumn, GetString("ApprovedToolTip"), GetString("NotApprovedToolTip"));
                DataGridColumnAlternate approvedCol = new DataGridColumnAlternate(_dgTimeLogs, dataColumn,
                                                                                  GetString("ColumnNameApproved"),
                                                                                  approvedCell,
                                                                                  fixedColBackColor);
                approvedCol.Width = 50;
                approvedCol.Tag = ApprovedColumnsTag;
                _dgTimeLogs.Columns.Insert(_dgTimeLogs.Columns.Count, approvedCol);
            }

            // Column settings are applied to the new columns before the adding phase is closed.
            _dgTimeLogs.RefreshColumnSettings();
            _dgTimeLogs.EndColumnsAdding();
        }

        /// <summary>
        /// Processes the added row. Added DataRow in to the Database 
        /// </summary>
        /// <param name="currentRow">The current row.</param>
        private void ProcessAddedRow(DataRow currentRow)
        {
            // Both checks run without messages. A new row that is incomplete or breaks the lockout
            // date is not saved and stays in the grid as an unsaved row.
            if (ValidateTimeLogRow(currentRow) && ValidateLockoutDateOnInsert(currentRow, false))
            {
                TimeLogInfo timeLogInfo = ExtractTimeLogInfoFromRow(currentRow);
                // The before-event gets the entry built from the row, so handlers see what will be
                // stored.
                TimeLogCancelEventArgs e = new TimeLogCancelEventArgs(timeLogInfo.TimeLog);
                OnBeforeTimeLogSaving(e);
                try
                {
                    if (!e.Cancel)
                    {
                        // The controller returns the stored entry, and it replaces the row's
                        // values, for example filling in the new EntryLogId.
                        TimeEntry entry = TimeLogController.AddTimeLog(timeLogInfo.TimeLog);
                        timeLogInfo.TimeLog = entry;
                        // disable row changed event wile set data to grid
                        RemoveTableChangeHandlers();
                        currentRow.BeginEdit();
                        InitDataRowByTimeLogInfo(currentRow, timeLogInfo);
                        currentRow.EndEdit();
                        // AcceptChanges makes the row Unchanged. With its id now set, IsNewEntry
                        // is false and later edits take the update path.
                        currentRow.AcceptChanges();
                        AddTableChangeHandlers();
                      
                        // Listeners get the full list after every successful insert.
                        OnTimeLogGridChanged(new TimeLogGridChangedEventArgs(ExtractTimeLogsInfoFromGrid()));
                    }
                    else
                    {
                        // RejectChanges on an Added row removes it from the table, so a cancelled
                        // insert drops the row.
                        currentRow.RejectChanges();
                    }
                }
                catch (LockuotDateException lde)
                {
                    // The exception's message is shown, then the row is rejected and the table's
                    // remaining changes accepted.
                    MessageBox.Show(lde.Message, ApplicationInfo.ALBEZO,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    currentRow.RejectChanges();
                    _dgTimeLogs.DataSource.Table.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Processes the updated row.
        /// </summary>
        /// <param name="currentRow">The current row.</param>
        private void ProcessUpdatedRow(DataRow currentRow)
        {
            // Three conditions must hold: the row is complete, its values actually differ, and the
            // lockout date allows the edit, checked without messages.
            if (ValidateTimeLogRow(currentRow) && _dgTimeLogs.IsDataRowChanged(currentRow) && ValidateLockoutDateOnUpdate(currentRow, false))
            {
                TimeLogInfo timeLogInfo = ExtractTimeLogInfoFromRow(currentRow);
                TimeLogCancelEventArgs e = new TimeLogCancelEventArgs(timeLogInfo.TimeLog);
                OnBeforeTimeLogSaving(e);
                try
                {
                    // A false result from UpdateTimeLog is handled like a cancel, and the row is
                    // reverted.
                    if (!e.Cancel &&
                        TimeLogController.UpdateTimeLog(timeLogInfo.TimeLog))
                    {
                        // Handlers are detached so writing the stored values back does not start
                        // another update.
                        RemoveTableChangeHandlers();
                        currentRow.BeginEdit();
                        InitDataRowByTimeLogInfo(currentRow, timeLogInfo);
                        currentRow.EndEdit();
                        currentRow.AcceptChanges();
                        AddTableChangeHandlers();
                        OnTimeLogGridChanged(new TimeLogGridChangedEventArgs(ExtractTimeLogsInfoFromGrid()));
                    }
                    else
                    {
                        // RejectChanges on a Modified row restores its last accepted values.
                        currentRow.RejectChanges();
                    }
                }
                catch (LockuotDateException lde)
                {
                    MessageBox.Show(lde.Message, ApplicationInfo.ALBEZO,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    currentRow.RejectChanges();
                }
                catch (AttemptOfEditApprovedObjectException)
                {
                    // Approved entries cannot be edited. The user is told and the row goes back to
                    // its stored values.
                    MessageBox.Show(GetString("CannotUpdate"), ApplicationInfo.ALBEZO,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    currentRow.RejectChanges();
                }
            }
        }

        /// <summary>
        /// Processes the deleted row.
        /// </summary>
        /// <param name="currentRow">The current row.</param>
        private void ProcessDeletedRow(DataRow currentRow)
        {
            // A deleted row's current values cannot be read, so the id comes from the Original
            // version. A row without an id was never stored and needs no delete.
            if (currentRow["EntryLogId", DataRowVersion.Original] != System.DBNull.Value)
            {
                int id = (int)currentRow["EntryLogId", DataRowVersion.Original];
                // The entry is fetched again by id. If it is not found nothing else happens, and
                // the row stays in Deleted state.
                TimeEntry timelog = TimeLogController.FindTimeEntry(id);
                if (timelog != null)
                {
                    TimeLogCancelEventArgs e = new TimeLogCancelEventArgs(timelog);
                    OnBeforeTimeLogDeleting(e);
                    try
                    {
                        if (!e.Cancel && TimeLogController.DeleteTimeLog(timelog))
                        {
                            // disable row changed events wile set data to grid
                            RemoveTableChangeHandlers();
                            // AcceptChanges on a Deleted row removes it from the table for good.
                            // The handlers are detached around it.
                            currentRow.AcceptChanges();
                            AddTableChangeHandlers();
                            OnTimeLogGridChanged(new TimeLogGridChangedEventArgs(ExtractTimeLogsInfoFromGrid()));
                        }
                        else
                        {
                            // RejectChanges on a Deleted row brings it back, for example when a
                            // listener cancelled or the controller returned false.
                            currentRow.RejectChanges();
                        }
                    }
                    catch (LockuotDateException lde)
                    {
                        MessageBox.Show(lde.Message, ApplicationInfo.ALBEZO,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        currentRow.RejectChanges();
                    }
                    catch (CannotDeleteObjWithApprovedDataException)
                    {
                        // Deleting is refused for data that holds approved entries. The user is
                        // told and the row is restored.
                        MessageBox.Show(GetString("CannotDelete"), ApplicationInfo.ALBEZO,
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        currentRow.RejectChanges();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Tries the clear new row with def data.
        /// </summary>
        public void TryClearNewRowWithDefData()
        {
            // Only a selected row that was never stored is a candidate for removal.
            if (_dgTimeLogs.SelectedDataRows.Length > 0 && IsNewEntry(_dgTimeLogs.SelectedDataRows[0].Row))
            {
                TimeLogInfo selRowInfo = ExtractTimeLogInfoFromRow(_dgTimeLogs.SelectedDataRows[0].Row);

                if (IsTimeLogRowHasOnlyDefData(selRowInfo))
                {
                    // A new row that still holds only defaults is discarded without being saved.
                    RejectRowOnInsert(_dgTimeLogs.SelectedDataRows[0].Row);
                }
            }
        }
        /// <summary>
        /// Determines whether is time log row has only default data.
        /// </summary>
        /// <param name="tInfo">The time log info.</param>
        /// <returns>
        /// 	<c>true</c> if [is time log row has only def data] [the specified TI]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsTimeLogRowHasOnlyDefData(TimeLogInfo tInfo)
        {
            // Every field must still equal its default. A row added and left alone, with no task,
            // today's date, zero duration, empty description and no From or To, matches and is
            // removed. Any edited field keeps the row.
            return tInfo.TimeLog.EntryLogID == 0 &&
                   tInfo.TimeLog.UserID == DefaultUserId &&
                   tInfo.TimeLog.EntryDate == DefaultTimelogDate &&
                   tInfo.TimeLog.Duration == DefaultDuration &&
                   tInfo.TimeLog.Description.CompareTo(DefaultDescription) == 0 &&
                   tInfo.TimeLog.TaskID == 0 &&
                   ((object)tInfo.TimeLog.From == System.DBNull.Value || (object)tInfo.TimeLog.From == null) &&
                   ((object)tInfo.TimeLog.To == DBNull.Value || (object)tInfo.TimeLog.To == null);
        }

        /// <summary>
        /// validate TimeLogRow
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private bool ValidateTimeLogRow(DataRow dr)
        {
            // Task, entry date, user and duration are always required.
            bool bResult = dr["TaskId"] != DBNull.Value &&
                           dr[DateColumnsTag] != DBNull.Value &&
                           dr["UserId"] != DBNull.Value &&
                           dr[DurationColumnsTag] != DBNull.Value;
            if (GridEntryMode == EntryMode.TimeValueExpression)
            {
                    // && binds tighter than ||, so a stored row with an id passes, while a new row
                    // needs both From and To. A new row that has only From fails.
                    bResult &= dr["EntryLogId"] != DBNull.Value || 
                               dr["TimeFrom"] != DBNull.Value && dr["TimeTo"] != DBNull.Value;
            }

            return bResult;
        }

        /// <summary>
        /// validate From TimeFrom>to TimeTo
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private bool ValidateFromToGreater(DataRow dr)
        {
            // When From or To is missing there is nothing to compare, and the row passes.
            if (dr["TimeFrom"] != DBNull.Value && dr["TimeTo"] != DBNull.Value)
            {
                DateTime from = (DateTime)dr["TimeFrom"];
                DateTime to = (DateTime)dr["TimeTo"];
                // A To of midnight on the same day as From means the end of that day. To moves to
                // the next day and is written back to the row. For example 22:00 to 00:00 becomes
                // 22:00 to 00:00 the next day. Equal From and To are left unchanged.
                if (from != to && from.Day == to.Day && to.Hour == 0 && to.Minute == 0)
                {
                    // midnight ends the day
                    to = to.AddDays(1);
                    dr["TimeTo"] = to;
                }
                return ValidateFromToGreater(from, to, true);
            }
            else
                return true;
        }

        /// <summary>
        /// validate From TimeFrom>to TimeTo
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="showMessage"></param>
        /// <returns></returns>
        private bool ValidateFromToGreater(DateTime from, DateTime to, bool showMessage)
        {
            // A Greater result from DateUtilities.CompareTimes fails the check, with an optional
            // error message.
            if (DateUtilities.CompareTimes(from, to) == TimeComparer.Greater)
            {
                if (showMessage)
                {
                    MessageBox.Show(GetString("FromGreater"),
                                    ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Creates duration by From and To columns
        /// </summary>
        /// <param name="dr"></param>
        private void UpdateDuration(DataRow dr, DateTime from, DateTime to)
        {
            // The difference To minus From becomes a DateTime through DateUtilities. For example,
            // 09:00 to 10:30 stores a duration of 1:30.
            dr[DurationColumnsTag] = DateUtilities.TimeSpanToDateTime(to - (from));
        }
        
        /// <summary>
        /// Validates the lockout date on insert if violated then show error message.
        /// </summary>
        /// <param name="dr">The row for validation.</param>
        /// <returns>
        /// new lockout date
        /// or null if lockout date is not violated
        /// or null if cancling.
        /// </returns>
        private bool ValidateLockoutDateOnInsert(DataRow dr, bool showMessage)
        {
            // An incomplete row returns false without asking the validator.
            if (ValidateTimeLogRow(dr))
            {
                TimeLogInfo timeLogInfo = ExtractTimeLogInfoFromRow(dr);
                DateTime? newLockoutDate = null;

                LockoutDateValidator lockoutValidator =
                    new LockoutDateValidator();
                // The validator returns false when the entry date breaks the lockout date, and
                // reports that lockout date through the out parameter.
                if (!lockoutValidator.ValidateInsertDelete(timeLogInfo.TimeLog.EntryDate, out newLockoutDate))
                {
                    // With showMessage off, or no lockout date reported, the method falls through
                    // to return false.
                    if (showMessage && newLockoutDate != null)
                    {
                        // Yes means the user will change the date, so false keeps the row for
                        // editing. No discards the new row and returns true, so the caller goes on
                        // as if the check passed.
                        if (MessageBox.Show(string.Format("You cannot log time to a date equal " +
                                                          " to or preceding the lockout date({0}). Would you like change the date for the time entry being added?"
                                                          , newLockoutDate.Value.ToShortDateString()),
                                            ApplicationInfo.ALBEZO,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Error
                                        ) == DialogResult.No)
                        {
                            RejectRowOnInsert(dr);
                            return true;
                        }
                        else return false;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Validates the lockout date on update if violated then show error message.
        /// </summary>
        /// <param name="dr">The row for validation.</param>
        /// <returns>
        /// new lockout date
        /// or null if lockout date is not violated
        /// or null if cancling.
        /// </returns>
        private bool ValidateLockoutDateOnUpdate(DataRow dr, bool showMessage)
        {
            if (ValidateTimeLogRow(dr))
            {
                // An unchanged row cannot break the lockout date, so no lookup is made.
                if (!_dgTimeLogs.IsDataRowChanged(dr))
                {
                    return true;//no changes no lockout data violation
                }

                TimeLogInfo timeLogInfo = ExtractTimeLogInfoFromRow(dr);
                // get template timelog entries for update
                DateTime? newLockoutDate = null;

                // The stored version is fetched by id, so the validator can compare the original
                // date with the edited one.
                TimeEntry templTimeLog = (TimeEntry)TimeEntryService.Mapper.Find(timeLogInfo.TimeLog.EntryLogID);

                LockoutDateValidator lockoutValidator =
                    new LockoutDateValidator();
                // The update check receives the stored entry date and the edited one, and reports
                // the lockout date through the out parameter when the change is refused.
                if (!lockoutValidator.ValidateUpdate(templTimeLog.EntryDate, timeLogInfo.TimeLog.EntryDate, out newLockoutDate))
                {
                    if (showMessage && newLockoutDate != null)
                    {
                        MessageBox.Show(string.Format("Time logs entered for the" +
                                                      " lockout date({0}) or a date " +
                                                      " preceding it cannot be modified."
                                                      , newLockoutDate.Value.ToShortDateString()),
                                        ApplicationInfo.ALBEZO,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        // With messages on, the edit is reverted before false is returned. The
                        // silent path leaves the edit in place.
                        RejectOnUpdate(dr);
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Validates the lockout date on delete if violated then show error message.
        /// </summary>
        /// <param name="dr">The row for validation.</param>
        /// <returns>
        /// new lockout date
        /// or null if lockout date is not violated
        /// or null if cancling.
        /// </returns>
        private bool ValidateLockoutDateOnDelete(DataRow dr, bool showMessage)
        {
            // Unlike the insert and update checks, there is no completeness check here; only the
            // row's entry date is tested.
            TimeLogInfo timeLogInfo = ExtractTimeLogInfoFromRow(dr);
            LockoutDateValidator lockoutValidator =
                new LockoutDateValidator();
            DateTime? newLockoutDate;
            if (!lockoutValidator.ValidateInsertDelete(timeLogInfo.TimeLog.EntryDate, out newLockoutDate))
            {
                if (showMessage && newLockoutDate != null)
                {
                    MessageBox.Show(string.Format("Time logs entered for the" +
                                                  " lockout date({0}) or a date " +
                                                  " preceding it cannot be deleted."
                                                  , newLockoutDate.Value.ToShortDateString()),
                                    ApplicationInfo.ALBEZO,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Rejects the row, if user don`t want to change lockout date, on new row saving.
        /// </summary>
        /// <param name="dr">The dr.</param>
        private void RejectRowOnInsert(DataRow dr)
        {
            // The handlers are detached so dr.Delete does not reach ProcessDeletedRow. Deleting an
            // Added row removes it from the table outright.
            RemoveTableChangeHandlers();
            dr.Delete();
            _dgTimeLogs.EndEditingRow(true);
            AddTableChangeHandlers();
        }

        /// <summary>
        /// Rejects the on update.Rejects the update.
        /// </summary>
        /// <param name="dr">The dr.</param>
        private void RejectOnUpdate(DataRow dr)
        {
            // Restores the row's last accepted values, throwing away the pending edit.
            dr.RejectChanges();
        }

        /// <summary>
        /// Determines whether the specified dr is new entry.
        /// Check for newTimeLogInfo the row
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <returns>
        /// 	<c>true</c> if the specified dr is new entry; otherwise, <c>false</c>.
        /// </returns>
        private bool IsNewEntry(DataRow dr)
        {
            // A missing id or one of zero or less marks a row that was never stored.
            return dr["EntryLogId"] == DBNull.Value ||
                   (int)dr["EntryLogId"] <= 0;
        }
        #endregion

        #region Cell editors
        /// <summary>
        /// Handles the Validating event of the FromEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SourceGrid3.ValidatingCellEventArgs"/> instance containing the event data.</param>
        private void FromEditor_Validating(object sender, ValidatingCellEventArgs e)
        {
            // Duration is recomputed from From and To only in From-To mode.
            if (GridEntryMode == EntryMode.TimeValueExpression)
            {
                if (_dgTimeLogs.SelectedDataRows.Length > 0)
                {
                    DataRow dr = _dgTimeLogs.SelectedDataRows[0].Row;
                    // The editor's new value is used as a DateTime before it is committed.
                    DateTime from = (DateTime)e.NewValue;                    
                    DateTime? to = dr["TimeTo"] == DBNull.Value ? null : (DateTime?)dr["TimeTo"];
                    // Without a To value Duration is left as it is.
                    if (to != null)
                    {
                        // A From later than To leaves Duration unchanged, without a message.
                        if (ValidateFromToGreater(from, to.Value, false))
                        {
                            UpdateDuration(dr, from, to.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the GetDefaultValue event of the FromEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SourceGrid3.Cells.Editors.GetDefaultValueEventArgs"/> instance containing the event data.</param>
        private void FromEditor_GetDefaultValue(object sender, GetDefaultValueEventArgs e)
        {
            // With no selected row the editor keeps its own default.
            if (_dgTimeLogs.SelectedDataRows.Length == 0)
                return;

            DataRowView drV = _dgTimeLogs.SelectedDataRows[0];
            DataRow dr = drV.Row;

            // With To and Duration known, the default From is To minus the duration's hours and
            // minutes.
            if (dr["TimeTo"] != DBNull.Value && dr[DurationColumnsTag] != DBNull.Value)
            {
                DateTime to = (DateTime)dr["TimeTo"];
                DateTime duration = (DateTime)dr[DurationColumnsTag];
                // hours;
                DateTime tmp = to.AddHours(-duration.Hour);
                // minutes
                DateTime newDefFrom = tmp.AddMinutes(-duration.Minute);

                // If that reaches back into the previous day, From is clamped to midnight of To's
                // day and Duration is shortened to match. For example, To 01:30 with Duration 2:00
                // gives 23:30 the day before, so From becomes 00:00 and Duration 1:30.
                if (newDefFrom.Day != to.Day)
                {
                    tmp = to.AddHours(-to.Hour);
                    // minutes
                    newDefFrom = tmp.AddMinutes(-to.Minute);
                    dr[DurationColumnsTag] = DateUtilities.TimeSpanToDateTime(to - newDefFrom);
                }

                e.Value = newDefFrom;
            }
            else
                if (dr[DurationColumnsTag] != DBNull.Value)
                {
                    // With only a Duration, the rounded current time from GetMaxTodayTimeTo is the
                    // starting point.
                    DateTime duration = (DateTime)dr[DurationColumnsTag];
                    DateTime defTo = GetMaxTodayTimeTo(_dgTimeLogs, dr);
                    // hours;
                    DateTime tmp = defTo.AddHours(duration.Hour);
                    // minutes
                    DateTime newDefFrom = tmp.AddMinutes(duration.Minute);

                    // newDefFrom holds defTo plus the duration. If that passes midnight, the
                    // returned value moves back so that it plus the duration ends at the next
                    // midnight. For example, 23:00 with 2:00 reaches 01:00, so 22:00 is returned.
                    if (defTo.Day != newDefFrom.Day)
                    {
                        // set to = 0:0
                        tmp = defTo.AddHours(-defTo.Hour);
                        tmp = tmp.AddMinutes(-defTo.Minute);
                        // next day
                        tmp = tmp.AddDays(1);
                        // subtract duration
                        tmp = tmp.AddHours(-duration.Hour);
                        defTo = tmp.AddMinutes(-duration.Minute);
                    }

                    e.Value = defTo;
                }
                else
                    e.Value = GetMaxTodayTimeTo(_dgTimeLogs, dr);
        }




        /// <summary>
        /// Gets the max today time to, ones the time created.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <param name="datarow">The datarow.</param>
        /// <returns></returns>
        private DateTime GetMaxTodayTimeTo(SourceGrid3.DataGrid dataGrid, DataRow datarow)
        {
            // The current time, cut to whole minutes.
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
            // When the IsDefaultStartNeed setting is on, today's date is combined with the
            // configured DefStartTime instead of the clock time.
            if (ALBEZO.Common.Properties.MainSettings.Default.IsDefaultStartNeed)
                now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                    ALBEZO.Common.Properties.MainSettings.Default.DefStartTime.Hour, ALBEZO.Common.Properties.MainSettings.Default.DefStartTime.Minute, 0);
            now = now.AddSeconds(-now.Second).AddMilliseconds(-now.Millisecond);
            // Rounds to the nearest five minutes: a remainder of 0 to 2 rounds down, 3 or 4 rounds
            // up. For example, 10:07 becomes 10:05, 10:08 becomes 10:10 and 10:58 becomes 11:00.
            if (now.Minute % 5 != 0 )
            {
                 if(now.Minute % 5 < (double)5/2)
                     now = now.AddMinutes(-(now.Minute % 5));
                else now = now.AddMinutes(5 - (now.Minute % 5));
            }
            if (datarow != null)
            {
                // A row with no entry date gets the rounded time.
                if (datarow[DateColumnsTag] == System.DBNull.Value)
                {
                    return now;
                }
                else
                {
                    // With an entry date, ValidationHelper may supply the time for that date. A
                    // null result falls back to the rounded time.
                    DateTime? result = ValidationHelper.GetMaxTodayTimeTo((DateTime)datarow[DateColumnsTag]);
                    return result == null ? now : (DateTime)result;
                }
            }
            else return now;
        }


        /// <summary>
        /// Handles the Validating event of the ToEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SourceGrid3.ValidatingCellEventArgs"/> instance containing the event data.</param>
        private void ToEditor_Validating(object sender, ValidatingCellEventArgs e)
        {
            // Duration is recomputed from From and To only in From-To mode.
            if (GridEntryMode == EntryMode.TimeValueExpression)
            {
                if (_dgTimeLogs.SelectedDataRows.Length > 0)
                {
                    DataRow dr = _dgTimeLogs.SelectedDataRows[0].Row;
                    DateTime? from = dr["TimeFrom"] == DBNull.Value ? null : (DateTime?)dr["TimeFrom"];
                    // The editor's new value is used as a DateTime before it is committed.
                    DateTime to = (DateTime)e.NewValue;
                    
                    if (from != null)
                    {
                        // A From later than To leaves Duration unchanged, without a message.
                        if (from != null && ValidateFromToGreater(from.Value, to, false))
                        {
                            UpdateDuration(dr, from.Value, to);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the GetDefaultValue event of the ToEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SourceGrid3.Cells.Editors.GetDefaultValueEventArgs"/> instance containing the event data.</param>
        private void ToEditor_GetDefaultValue(object sender, GetDefaultValueEventArgs e)
        {
            // With no selected row the editor keeps its own default.
            if (_dgTimeLogs.SelectedDataRows.Length == 0)
                return;

            DataRowView drV = _dgTimeLogs.SelectedDataRows[0];
            DataRow dr = drV.Row;

            // With From and Duration known, the default To is From plus the duration's hours and
            // minutes.
            if (dr["TimeFrom"] != DBNull.Value && dr[DurationColumnsTag] != DBNull.Value)
            {
                DateTime from = (DateTime)dr["TimeFrom"];
                DateTime duration = (DateTime)dr[DurationColumnsTag];
                // hours;
                DateTime tmp = from.AddHours(duration.Hour);
                // minutes
                DateTime newDefTo = tmp.AddMinutes(duration.Minute);

                // If that passes midnight, To is clamped to that midnight and Duration is
                // shortened. For example, From 23:00 with Duration 2:00 reaches 01:00, so To
                // becomes 00:00 the next day and Duration 1:00.
                if (from.Day != newDefTo.Day)
                {
                    // set to = 0:0
                    tmp = newDefTo.AddHours(-newDefTo.Hour);
                    newDefTo = tmp.AddMinutes(-newDefTo.Minute);
                    dr[DurationColumnsTag] = DateUtilities.TimeSpanToDateTime(newDefTo - from);
                }

                e.Value = newDefTo;
            }
            else
                if (dr[DurationColumnsTag] != DBNull.Value)
                {
                    // With only a Duration, the rounded current time is taken as To, and
                    // newDefFrom is that time minus the duration.
                    DateTime duration = (DateTime)dr[DurationColumnsTag];
                    DateTime defTo = GetMaxTodayTimeTo(_dgTimeLogs, dr);
                    // hours;
                    DateTime tmp = defTo.AddHours(-duration.Hour);
                    // minutes
                    DateTime newDefFrom = tmp.AddMinutes(-duration.Minute);

                    // If newDefFrom falls on the previous day, the returned value becomes the next
                    // midnight minus the duration. For example, 01:00 with Duration 2:00 gives
                    // 23:00 the day before, so 22:00 is returned.
                    if (newDefFrom.Day != defTo.Day)
                    {
                        // set to = 0:0
                        tmp = defTo.AddHours(-defTo.Hour);
                        tmp = tmp.AddMinutes(-defTo.Minute);
                        // next day
                        tmp = tmp.AddDays(1);
                        // subtract duration
                        tmp = tmp.AddHours(-duration.Hour);
                        defTo = tmp.AddMinutes(-duration.Minute);
                    }

                    e.Value = defTo;
                }
                else
                    e.Value = GetMaxTodayTimeTo(_dgTimeLogs, dr);
        }

        /// <summary>
        /// Specifies default value of any datarow'EntryDate property
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SourceGrid3.Cells.Editors.GetDefaultValueEventArgs"/> instance containing the event data.</param>
        private void entryDate_default(object sender, GetDefaultValueEventArgs e)
        {
            // The picker's default is always today, whatever DefaultTimelogDate holds.
            e.Value = DateTime.Today;
        }

        /// <summary>
        /// Validates EntryDate when inserted new row into timelog`s table
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SourceGrid3.ValidatingCellEventArgs"/> instance containing the event data.</param>
        private void EntryDate_Validating(object sender, ValidatingCellEventArgs e)
        {
            // Applies only to the Pro version, and skips a value that an earlier handler already
            // cancelled.
            if (SecurityManager.IsProVersion())
            {
                if (e.Cancel) return;
                if (!SecurityHelper.Licence._isOK)
                {
                    // CompareTo >= 0 means the installation date is on or after the new date. A
                    // later date is replaced by the installation date with a warning. For example,
                    // a date two days after installation is reset to the installation date.
                    if (!(SecurityHelper.Licence.InstallationDate.CompareTo(e.NewValue) >= 0))
                    {
                        string strMessage = GetString("TimeLimit");
                        MessageBox.Show(string.Format(strMessage, SecurityHelper.Licence.InstallationDate.ToString()), ApplicationInfo.ALBEZO,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.NewValue = SecurityHelper.Licence.InstallationDate;
                    }
                }
            }
        }
        #endregion

        #region Task cb editor
        /// <summary>
        /// Event handler.  Called when a new task has been selected.
        /// </summary>
        private void tcb_Tasks_TaskChanged(object sender, TaskItemChangedEventArgs e)
        {
            // Acts on the first selected row. BeginEdit and EndEdit group the copied values into
            // one row edit.
            _dgTimeLogs.SelectedDataRows[0].BeginEdit();
            _dgTimeLogs.SelectedDataRows[0][Column_CustomerId] = e.TaskItem.Customer.CustomerID;
            _dgTimeLogs.SelectedDataRows[0]["ProjectId"] = e.TaskItem.Project.ProjectID;
            _dgTimeLogs.SelectedDataRows[0]["CategoryId"] = e.TaskItem.Task.CategoryID;
            _dgTimeLogs.SelectedDataRows[0][Column_RateType] = e.TaskItem.Task.RateType;
            // A task without a rate or fixed amount stores DBNull.
            _dgTimeLogs.SelectedDataRows[0][Column_TaskHourlyRate] = (object)e.TaskItem.Task.Rate ?? DBNull.Value;
            _dgTimeLogs.SelectedDataRows[0][Column_TaskFixedAmount] = (object)e.TaskItem.Task.Amount ?? DBNull.Value;
            // The rate comes from the current user, not from the user set on the row.
            _dgTimeLogs.SelectedDataRows[0][Column_UserRate] = NavigationHelper.CurrentUser.Rate;
            // Only TaskName is copied among the names; CustomerName and ProjectName are looked up
            // from the task list while painting.
            _dgTimeLogs.SelectedDataRows[0][Column_TaskName] = e.TaskItem.Task.Title;
            _dgTimeLogs.SelectedDataRows[0].EndEdit();
        }

        /// <summary>
        /// Handles the ConvertingObjectToValue event of the tcb_Tasks control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevAge.ComponentModel.ConvertingObjectEventArgs"/> instance containing the event data.</param>
        private void tcb_Tasks_ConvertingObjectToValue(object sender, ConvertingObjectEventArgs e)
        {
            // Only Task objects are turned into their id. Any other value passes through
            // unchanged.
            if (e.Value is Task)
            {
                Task value = (Task)e.Value;
                e.Value = value.TaskID;
            }
        }

        /// <summary>
        /// Handles the ConvertingValueToObject event of the tcb_Tasks control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevAge.ComponentModel.ConvertingObjectEventArgs"/> instance containing the event data.</param>
        private void tcb_Tasks_ConvertingValueToObject(object sender, ConvertingObjectEventArgs e)
        {
            // An id is turned into the matching task item's display text. An unknown id leaves the
            // value as it is.
            if (e.Value != null )
            {
                // Convert from task ID code to task item
                TaskItem taskItem = AvaliableTaskItems.Find(delegate(TaskItem selectedItem)
                    {
                        return selectedItem.Task.TaskID == (int)e.Value;
                    });

                if (taskItem != null)
                {
                    // Update display string
                    e.Value = taskItem.ToString();
                }
            }
        }

        /// <summary>
        /// Handles the DropDownOpen event of the tcbTasks control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tcbTasks_DropDownOpen(object sender, EventArgs e)
        {
            List<TaskItem> lstTaskItems = AvaliableTaskItems;
            // With no tasks at all, the dropdown gets no list.
            if (lstTaskItems.Count > 0)
            {
                if (_dgTimeLogs.SelectedDataRows.Length > 0)
                {
                    TaskItem selectedTaskItem = null;

                    // An existing row preselects its stored task. A new row clears the selection.
                    if (!_dgTimeLogs.SelectedDataRows[0].IsNew)
                    {
                        TimeLogInfo tlInfo =
                            ExtractTimeLogInfoFromRow(_dgTimeLogs.SelectedDataRows[0].Row);
                        selectedTaskItem = AvaliableTaskItems.Find(delegate(TaskItem taskItem)
                                                                 {
                                                                     return taskItem.Task.TaskID == tlInfo.TimeLog.TaskID;
                                                                 });
                    }

                    ((TaskComboBoxTyped)sender).SelectedItem = selectedTaskItem;
                }
                ((TaskComboBoxTyped)sender).Validator.StandardValues = lstTaskItems;
            }
            else
            {
                ((TaskComboBoxTyped)sender).Validator.StandardValues = null;
            }
        }




        #region user cb editor
        /// <summary>
        /// Handles the ConvertingObjectToValue event of the cb_Users control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevAge.ComponentModel.ConvertingObjectEventArgs"/> instance containing the event data.</param>
        private void cb_Users_ConvertingObjectToValue(object sender, ConvertingObjectEventArgs e)
        {
            // Only User objects are turned into their id. Other values pass through.
            if (e.Value is User)
            {
                e.Value = ((User)e.Value).UserId;
            }
        }

        /// <summary>
        /// Handles the ConvertingValueToObject event of the cb_Users control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevAge.ComponentModel.ConvertingObjectEventArgs"/> instance containing the event data.</param>
        private void cb_Users_ConvertingValueToObject(object sender, ConvertingObjectEventArgs e)
        {
            // An id found in ObjectsTree.AllUsers is shown as that user's display name. Other
            // values pass through.
            if (e.Value != null && ObjectsTree.AllUsers.ContainsKey(e.Value))
            {
                e.Value = ((User)ObjectsTree.AllUsers[e.Value]).DisplayName;
            }
        }

        /// <summary>
        /// Handles the ConvertingValueToDisplayString event of the cb_Users control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevAge.ComponentModel.ConvertingObjectEventArgs"/> instance containing the event data.</param>
        private void cb_Users_ConvertingValueToDisplayString(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value is DictionaryEntry)
            {
                // For a dictionary entry, the key is taken as a user id and the name is looked up
                // through UserService.
                e.Value = UserService.GetUserByID((int)((DictionaryEntry)e.Value).Key).DisplayName;
            }
        }

        /// <summary>
        /// Handles the DropDownOpen event of the cb_Users control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cb_Users_DropDownOpen(object sender, EventArgs e)
        {
            // The list is read again on each opening and sorted by display name.
            UserCollection users = UserService.GetAllUsers();
            users.Sort(new UserNameComparer());
            ((ComboBoxTyped)sender).Validator.StandardValues = users;
        }

        /// <summary>
        /// Handles the ValueChanged event of the cb_Users control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cb_Users_ValueChanged(object sender, EventArgs e)
        {
            // Clearing the user also clears the row's User name column.
            object value = ((ComboBoxTyped)sender).Value;
            if (value == null)
            {
                _dgTimeLogs.SelectedDataRows[0][Column_UserName] = DBNull.Value;
                return;
            }
            int id = (int)value;
            _dgTimeLogs.SelectedDataRows[0][Column_UserName] = UserService.GetUserByID(id).DisplayName;
        }

        /// <summary>
        /// Handles the operation order
        /// before group operation order get data
        /// 1. if grid invalide cancel operation
        /// 2. update source of group operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeLogsGrid_OperationNeedSource(object sender, CancelEventArgs e)
        {
            // Every row in the bound view must be complete. A single incomplete row cancels the
            // operation.
            foreach (DataRowView rv in _dgTimeLogs.DataSource)
            {
                if (!ValidateTimeLogRow(rv.Row))
                {
                    e.Cancel = true;
                    break;
                }
            }
            if (!e.Cancel)
            {

                // The current edit is ended before the checked rows are read, so the last typed
                // values are included.
                _dgTimeLogs.EndEditingRow(false);
                ((GroupOperationControl<TimeEntry>)sender).ItemsSource =
                    CheckedTimeLogsFromGrid.ConvertAll<TimeEntry>(delegate(TimeLogInfo timeEntryInfo)
                                          {
                                              return timeEntryInfo.TimeLog;
                                          });

            }
            else
            {
                // A cancelled operation tells the user to finish the rows first.
                MessageBox.Show(GetString("BeforePerformOperation"), ApplicationInfo.ALBEZO,
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Orders users by DisplayName with string.CompareTo, which compares by the current
        /// culture. The casts throw for anything that is not a User.
        /// </summary>
        private class UserNameComparer : System.Collections.IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                User x1 = (User)x;
                User y1 = (User)y;
                return x1.DisplayName.CompareTo(y1.DisplayName);
            }

            #endregion
        }




        #endregion

        #endregion

        #region Event handlers
        /// <summary>
        /// select all click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // set checked or deselect:
            if (((System.Windows.Forms.CheckBox)sender).Checked)
            {
                // Checking the box selects all rows; clearing it deselects them.
                _dgTimeLogs.SelectAll();
            }
            else
            {
                _dgTimeLogs.DeselectAll();
            }
        }

        /// <summary>
        /// Enables or disables the delete command.
        /// </summary>
        /// <param name="enabled">Whether the command is enabled.</param>
        private void SetEnabledDeleteCommand(bool enabled)
        {
            // The command is looked up by the name of Actions.DeleteTimeEntry in the shared
            // command manager.
            GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].Enabled = enabled;
        }
        #endregion

 
        #region View Settings

        /// <summary>
        /// Names of the grid data table columns
        /// </summary>
        private static readonly string Column_UserName = "User";
        /// <summary>
        /// These and Column_UserName are grid-only name columns added by BuildGridDataTableColumns
        /// and filled by InitDataRowByTimeLogInfo or the editors.
        /// </summary>
        private static readonly string Column_TaskName = "TaskName";
        private static readonly string Column_CustomerName = "CustomerName";
        private static readonly string Column_ProjectName = "ProjectName";

        /// <summary>
        /// Task, rate and invoice values kept next to the entity columns. tcb_Tasks_TaskChanged or
        /// InitDataRowByTimeLogInfo fills them.
        /// </summary>
        private static readonly string Column_CustomerId = "CustomerId";
        private static readonly string Column_TaskHourlyRate = "TaskHourlyRate";
        private static readonly string Column_RateType = "RateType";
        private static readonly string Column_TaskFixedAmount = "TaskFixedAmount";
        private static readonly string Column_Invoiced = "Invoiced";

        /// <summary>
        /// Rate values. TimeLogRate and TimeLogAmount back the Rate and Amount grid columns.
        /// </summary>
        private static readonly string Column_UserRate = "UserRate";
        private static readonly string Column_TimeLogRate = "TimeLogRate";
        private static readonly string Column_TimeLogAmount = "TimeLogAmount";
               
        // column's tags
        private const string UserColumnTag        = "User"; 
        /// <summary>
        /// Tags name the grid columns in ColumnSettings lookups. Description, EntryDate, Duration,
        /// Billable and Approved also serve as DataTable column names in CreateColumns and the
        /// validators.
        /// </summary>
        private const string TaskColumnTag        = "Task";
        private const string DescriptionColumnTag = "Description";
        private const string DateColumnsTag       = "EntryDate"; 
        private const string FromColumnsTag       = "From";
        private const string ToColumnsTag         = "To";
        private const string DurationColumnsTag   = "Duration";
        private const string BillableColumnsTag   = "Billable";
        private const string RateColumnsTag       = "Rate";
        private const string AmountColumnsTag     = "Amount";
        private const string InvoicedColumnTag    = "Invoiced";
        private const string ApprovedColumnsTag   = "Approved";

        /// <summary>
        /// Specifies  Ui grid type
        /// </summary>
        public enum GridViewType { DailyTimeLoggerView, TableView }
        /// <summary>
        /// Backing field for GridView. It selects which default column layout is installed.
        /// </summary>
        private GridViewType _gridViewType;

        /// <summary>
        /// Represents a filter for the timelogs grid,
        /// </summary>
        public class TimeLogGridFilter : BaseGridFilter
        {
            /// <summary>
            /// Gets or sets the CustomerId filter value.
            /// </summary>
            [NumberFilterValue(DataSourceFieldName = "CustomerId")]
            public int? CustomerId { get; set; }

            /// <summary>
            /// Gets or sets the ProjectId filter value.
            /// </summary>
            [NumberFilterValue(DataSourceFieldName = "ProjectId")]
            public int? ProjectId { get; set; }

            /// <summary>
            /// Gets or sets the TaskId filter value.
            /// </summary>
            [NumberFilterValue(DataSourceFieldName = "TaskId")]
            public int? TaskId { get; set; }

            /// <summary>
            /// Gets or sets the Billable filter value.
            /// </summary>
            [NumberFilterValue(DataSourceFieldName = "Billable")]
            public bool? Billable { get; set; }

            /// <summary>
            /// Gets or sets the Approved filter value.
            /// </summary>
            [NumberFilterValue(DataSourceFieldName = "Approved")]
            public bool? Approved { get; set; }

            /// <summary>
            /// Gets or sets the Invoiced filter value.
            /// </summary>
            [AccessBooleanFilterValue(DataSourceFieldName = "Invoiced")]
            public bool? Invoiced { get; set; }

            /// <summary>
            /// Gets or sets the users filter value.
            /// </summary>
            [NumberSetFilterValue(DataSourceFieldName = "UserId", SelectAllValue = -1)]
            public List<int> UsersId { get; set; }
        }

        /// <summary>
        /// Backing field for CurrentView. It is null until GridView is first set.
        /// </summary>
        private List<ColumnSettings> _currentView;

        /// <summary>
        /// Applies the filter to the grid
        /// </summary>
        /// <param name="filter"></param>
        public void ApplyFilter(TimeLogGridFilter filter)
        {
            // If validation fails, or the user chooses to keep editing, no filter is applied.
            if (ValidateGrid())
            {
                // The filter's properties map to data source fields through their attributes. The
                // list raised afterwards reflects the filtered view.
                _dgTimeLogs.ApplyFilter(filter);
                OnTimeLogGridChanged(new TimeLogGridChangedEventArgs(ExtractTimeLogsInfoFromGrid()));
            }
        }

        #endregion

        #region System view CommandsCore

        private System.ComponentModel.IContainer components = null;
        private ALBEZO.Controls.Grid.BaseGrid _dgTimeLogs;
        private System.Windows.Forms.Panel _topPanel;
        private ALBEZO.Controls.ItemsOperations.GroupOperationButtonPanel _flButtonPanel;
        private System.Windows.Forms.CheckBox _cbSelectAll;
        private ALBEZO.Controls.BaseGrid.LabelDropDownButton _ddbShowHideColumns;

        protected override void Dispose(bool disposing)
        {
            // Releases the components container. Child controls added to Controls are disposed by
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeLogsGrid));
            _topPanel = new System.Windows.Forms.Panel();
            _ddbShowHideColumns = new ALBEZO.Controls.BaseGrid.LabelDropDownButton();
            _cbSelectAll = new System.Windows.Forms.CheckBox();
            _flButtonPanel = new ALBEZO.Controls.ItemsOperations.GroupOperationButtonPanel();
            _dgTimeLogs = new ALBEZO.Controls.Grid.BaseGrid();
            _topPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _topPanel
            // 
            _topPanel.BackColor = System.Drawing.Color.Transparent;
            _topPanel.Controls.Add(_ddbShowHideColumns);
            _topPanel.Controls.Add(_cbSelectAll);
            _topPanel.Controls.Add(_flButtonPanel);
            _topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            _topPanel.Location = new System.Drawing.Point(0, 0);
            _topPanel.Name = "_topPanel";
            _topPanel.Size = new System.Drawing.Size(659, 34);
            _topPanel.TabIndex = 4;
            // 
            // _ddbShowHideColumns
            // 
            _ddbShowHideColumns.Image = ((System.Drawing.Image)(resources.GetObject("_ddbShowHideColumns.Image")));
            _ddbShowHideColumns.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _ddbShowHideColumns.LinkArea = new System.Windows.Forms.LinkArea(0, 17);
            _ddbShowHideColumns.Location = new System.Drawing.Point(518, 7);
            _ddbShowHideColumns.Name = "_ddbShowHideColumns";
            _ddbShowHideColumns.PopupItemProvider = null;
            _ddbShowHideColumns.Size = new System.Drawing.Size(138, 22);
            _ddbShowHideColumns.TabIndex = 18;
            _ddbShowHideColumns.TabStop = true;
            _ddbShowHideColumns.Text = "Show/hide columns";
            _ddbShowHideColumns.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _ddbShowHideColumns.Visible = false;
            // 
            // _cbSelectAll
            // 
            _cbSelectAll.AutoSize = true;
            _cbSelectAll.Location = new System.Drawing.Point(29, 11);
            _cbSelectAll.Name = "_cbSelectAll";
            _cbSelectAll.Size = new System.Drawing.Size(80, 17);
            _cbSelectAll.TabIndex = 6;
            _cbSelectAll.Text = "checkBox1";
            _cbSelectAll.UseVisualStyleBackColor = true;
            _cbSelectAll.CheckedChanged += new System.EventHandler(_cbSelectAll_CheckedChanged);
            // 
            // _flButtonPanel
            // 
            _flButtonPanel.Location = new System.Drawing.Point(115, 5);
            _flButtonPanel.Name = "_flButtonPanel";
            _flButtonPanel.Size = new System.Drawing.Size(326, 25);
            _flButtonPanel.TabIndex = 5;
            // 
            // _dgTimeLogs
            // 
            _dgTimeLogs.BackColor = System.Drawing.SystemColors.Control;
            _dgTimeLogs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _dgTimeLogs.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            _dgTimeLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            _dgTimeLogs.FixedRows = 1;
            _dgTimeLogs.GridToolTipActive = true;
            _dgTimeLogs.Location = new System.Drawing.Point(0, 34);
            _dgTimeLogs.Name = "_dgTimeLogs";
            _dgTimeLogs.ShowGridColumnMenuOnRightClick = false;
            _dgTimeLogs.Size = new System.Drawing.Size(659, 207);
            _dgTimeLogs.SpecialKeys = ((SourceGrid3.GridSpecialKeys)((((((SourceGrid3.GridSpecialKeys.CursorDown | SourceGrid3.GridSpecialKeys.PageDown) |
            SourceGrid3.GridSpecialKeys.CursorUp) |
            SourceGrid3.GridSpecialKeys.PageUp) |
            SourceGrid3.GridSpecialKeys.Ctrl) |
            SourceGrid3.GridSpecialKeys.Tab)));
            _dgTimeLogs.StyleGrid = null;
            _dgTimeLogs.TabIndex = 0;
            _dgTimeLogs.VisibleSelectionColumn = true;
            // 
            // TimeLogsGrid
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(_dgTimeLogs);
            Controls.Add(_topPanel);
            Name = "TimeLogsGrid";
            Size = new System.Drawing.Size(659, 241);
            _topPanel.ResumeLayout(false);
            _topPanel.PerformLayout();
            ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
