/*
 * Shows each customer's unbilled time and expense totals in a grid as one row per customer, and
 * turns selected customers into invoices. The caller's CustomerUnbilledData list is kept as given;
 * on Load it is flattened into a DataTable whose hidden Id column (the UnbilledDataId Guid) links
 * every row back to its source object through FindUnbilledData. The small button in each row opens
 * an InvoiceForm for the selected customer, then drops invoiced entries from that customer's lists
 * and recomputes the row. The Generate invoices button saves one invoice per checked customer
 * without showing it, refreshes the last active view and closes the form. The expenses subtotal
 * column appears only when isExpensesUsing is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static Rensatix.Windows.UI.Framework.Shell;
using SourceGrid3;
using ALBEZO.Common;
using Infragistics.Win.UltraWinToolbars;
using SourceGrid3.ColumnStores;
using ALBEZO.Modules.Invoices.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.Views.Indicator;
using DataGridColumnAlternate = ALBEZO.Controls.Grid.DataGridColumnAlternate;
using ColumnSettings = ALBEZO.Common.ColumnSettings;
using SourceGrid3.Cells.Real;
using DevAge.Drawing;
using DevAge.ComponentModel.Validator;
using Button = SourceGrid3.Cells.Real.Button;
using Cell = SourceGrid3.Cells.DataGrid.Cell;
using ALBEZO.Modules.Invoices.InvoiceDependent;
using TimeLogInvoiceItem = ALBEZO.Modules.Invoices.InvoiceDependent.TimeLogInvoiceItem;
using ALBEZO.Reports;
using ALBEZO.DataFacade;
using ALBEZO.Reports.Common;
using ALBEZO.Localization;
using SourceGrid3.Cells.Editors;
using SourceGrid3.Cells.Views;
using SourceGrid3.Cells.Virtual;
using ALBEZO.Modules.Invoices.Properties;
using ALBEZO.Controls;
using SourceGrid3.Cells.DataGrid;
namespace ALBEZO.Modules.Invoices
{
    public class UnbilledDataForm : Form
    {
        #region Constants
        /// <summary>
        /// Grid column tags; the last four are also the DataTable column names and the keys in
        /// DefaultTableViewGridsSettings, so renaming one affects all three. CustomerColumnTag is
        /// the exception: its data column is named "CustomerName".
        /// </summary>
        private const string CustomerColumnTag = "Customer";
        private const string TotalTimeColumnTag = "TotalTime";
        private const string TimeLogAmountColumnTag = "TimeLogAmount";
        private const string ExpensesAmountColumnTag = "ExpensesAmount";
        private const string TotalAmountColumnTag = "TotalAmount";
        #endregion

        #region Nested types
        /// <summary>
        /// Flat snapshot of one customer's figures, used to move values between a
        /// CustomerUnbilledData and a DataRow; only Id is needed to find the source object again.
        /// </summary>
        private class UnbilledDataGridInfo
        {
            #region Properties
            public Guid Id { get; set; }
            public string CustomerName { get; set; }
            public TimeSpan TotalTime { get; set; }
            public decimal TimeLogAmount { get; set; }
            public decimal ExpensesAmount { get; set; }
            public decimal TotalAmount { get; set; }
            public bool HasUnbilledEntries { get; set; }
            #endregion
        }
        /// <summary>
        /// Raises ButtonClick for the show-invoice column; the event carries no row, so the handler
        /// works from the grid's current selection.
        /// </summary>
        private class ShowInvoiceButtonController : ControllerBase
        {
            #region Events
            /// <summary>
            /// Starts with an empty delegate so ButtonClick can be raised without a null check.
            /// </summary>
            public event EventHandler ButtonClick = delegate { };
            #endregion

            #region Event handlers
            public override void OnMouseUp(CellContext sender, System.Windows.Forms.MouseEventArgs e)
            {
                base.OnMouseUp(sender, e);

                // Right and middle clicks are ignored.
                if (e.Button == MouseButtons.Left)
                {
                    this.ButtonClick(this, EventArgs.Empty);
                }
            }
            #endregion
        }
        #endregion

        #region Fields
        private ALBEZO.Controls.Grid.BaseGrid _dgInvoices;
        private System.Windows.Forms.CheckBox _cbselectAll;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnGenerateInvoiceForChecked;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Only the grid behaviour is set up here; columns and rows are built in the Load handler,
        /// since CreateColumns needs the DataTable. InitializeComponent must run first because it
        /// creates _dgInvoices, and DefaultColumnSettings is assigned before the layout load so it
        /// is in place for it.
        /// </summary>
        public UnbilledDataForm(List<CustomerUnbilledData> customerUnbilledData, bool isExpensesUsing)
        {
            InitializeComponent();

            this.Text = GetString("FormText");
            GlobalizatorRegisrty.Globalizator.Translate(this);
            _dgInvoices.CheckColumnClick += _dgInvoices_CheckColumnClick;
            _dgInvoices.VisibleSelectionColumn = true;
            _dgInvoices.Selection.FocusStyle = FocusStyle.None;
            _dgInvoices.DeleteRowsWithDeleteKey = false;
            _dgInvoices.ShowGridColumnMenuOnRightClick = false;
            _dgInvoices.DefaultColumnSettings = DefaultTableViewGridsSettings;
            _dgInvoices.LoadGridLayoutFromXml(null);
            CustomersUnbilledData = customerUnbilledData;
            GenerateInvoiceHelper = new GenerateInvoiceHelper();
            IsExpensesUsing = isExpensesUsing;
        }

        /// <summary>
        /// Runs on each check-column click, enabling the generate button only while at least one
        /// row is checked.
        /// </summary>
        void _dgInvoices_CheckColumnClick(object sender, EventArgs e)
        {
            _btnGenerateInvoiceForChecked.Enabled = _dgInvoices.GetCheckedRows().Count > 0;
        }

        #region Event handlers

        /// <summary>
        /// Looks up a localized string keyed by this form's type and the given name.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(UnbilledDataForm), name);
        }

        /// <summary>
        /// Decides whether the expenses subtotal column is created and is passed on to each
        /// InvoiceForm.
        /// </summary>
        private bool IsExpensesUsing { get; set; }

        private void DraftInvoiceListForm_OperationNeedSource(object sender, CancelEventArgs e)
        {
        }
        #endregion

        #region Properties
        private List<TimeEntry> UnbilledTimeLogs { get; set; }
        private List<ExpenseEntry> UnbilledExpenses { get; set; }
        private GenerateInvoiceHelper GenerateInvoiceHelper { get; set; }
        private List<CustomerUnbilledData> CustomersUnbilledData { get; set; }
        /// <summary>
        /// Guards every SelectedDataRows[0] access in this class.
        /// </summary>
        private bool IsRowSelected
        {
            get
            {
                return _dgInvoices.SelectedDataRows.Length > 0;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Adds the visible columns in a fixed order, each appended at Columns.Count, between
        /// StartColumnsAdding and EndColumnsAdding. Id and HasUnbilledEntries stay in the table but
        /// get no grid column, so they are hidden. ExpensesAmount is always stored but shown only
        /// when IsExpensesUsing is true.
        /// </summary>
        private void CreateColumns(DataColumnCollection dataColumns)
        {
            _dgInvoices.StartColumnsAdding();

            DataColumn dc;
            DataGridColumnAlternate dataCol;
            SourceGrid3.Cells.ICellVirtual cellVirtual;
            // Alternate row colour; it equals the form's own BackColor.
            Color exStyle = Color.FromArgb(242, 242, 242);
            // Customers
            dc = dataColumns["CustomerName"];
            cellVirtual = new Cell(dc);
            dataCol = new DataGridColumnAlternate(_dgInvoices, dc, GetString("CustomerColumnName"), cellVirtual, exStyle);
            dataCol.Width = 100;
            dataCol.Tag = CustomerColumnTag;
            _dgInvoices.Columns.Insert(_dgInvoices.Columns.Count, dataCol);

            // Total time
            dc = dataColumns[TotalTimeColumnTag];
            // A TimeSpan editor whose display conversion is routed through
            // Editor_ConvertingValueToDisplayString, so durations appear as hours:minutes.
            cellVirtual = new Cell(dc);
            ((Cell)cellVirtual).Editor = new EditorBase(typeof(TimeSpan));
            ((ValidatorBase)((Cell)cellVirtual).Editor).ConvertingValueToDisplayString += new DevAge.ComponentModel.ConvertingObjectEventHandler(Editor_ConvertingValueToDisplayString);
            dataCol = new DataGridColumnAlternate(_dgInvoices, dc, GetString("TotalHoursColumnName"), cellVirtual, exStyle);
            dataCol.Width = 100;
            dataCol.Tag = TotalTimeColumnTag;
            _dgInvoices.Columns.Insert(_dgInvoices.Columns.Count, dataCol);

            // Hours subtotal
            dc = dataColumns[TimeLogAmountColumnTag];
            cellVirtual = new Cell(dc);
            dataCol = new DataGridColumnAlternate(_dgInvoices, dc, GetString("HoursSubtotalColumnName"), cellVirtual, exStyle);
            dataCol.Width = 130;
            dataCol.Tag = TimeLogAmountColumnTag;
            _dgInvoices.Columns.Insert(_dgInvoices.Columns.Count, dataCol);

            // Expenses subtotal
            if (IsExpensesUsing)
            {
                dc = dataColumns[ExpensesAmountColumnTag];
                cellVirtual = new Cell(dc);
                dataCol = new DataGridColumnAlternate(_dgInvoices, dc, GetString("ExpensesSubtotalColumnName"), cellVirtual, exStyle);
                dataCol.Width = 130;
                dataCol.Tag = ExpensesAmountColumnTag;
                _dgInvoices.Columns.Insert(_dgInvoices.Columns.Count, dataCol);
            }

            // Total
            dc = dataColumns[TotalAmountColumnTag];
            cellVirtual = new Cell(dc);
            dataCol = new DataGridColumnAlternate(_dgInvoices, dc, GetString("TotalColumnName"), cellVirtual, exStyle);
            dataCol.Width = 130;
            dataCol.Tag = TotalAmountColumnTag;
            _dgInvoices.Columns.Insert(_dgInvoices.Columns.Count, dataCol);
            
            // ShowInvoice
            var buttonCellShowGanttDiagram = new Button(null);
            // Unbound button cell (null model), so every row shows the same image.
            buttonCellShowGanttDiagram.Image = Resources._1279541770_bullet_go;
            buttonCellShowGanttDiagram.ToolTipText = GetString("ShowInvoiceToolTip");
            buttonCellShowGanttDiagram.View.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;

            //Create column directly without a model
            var dataColShowInvoice = new DataGridColumn(_dgInvoices,
                                                    null,
                                                    new DataGridHeader(),
                                                    buttonCellShowGanttDiagram);

            // Attaching the controller to the column's data cell makes a left click on any row's
            // button reach buttonController_ButtonClick.
            var buttonController = new ShowInvoiceButtonController();

            buttonController.ButtonClick += buttonController_ButtonClick;
            dataColShowInvoice.DataCell.Controller.AddController(buttonController);
            // Wide enough for the icon only.
            dataColShowInvoice.Width = 20;
            _dgInvoices.Columns.Insert(_dgInvoices.Columns.Count, dataColShowInvoice);

            _dgInvoices.RefreshColumnSettings();
            _dgInvoices.EndColumnsAdding();
        }

        /// <summary>
        /// Invoices one customer through the dialog. The invoice is built from the customer's
        /// unbilled lists and shown modally. Only when the dialog leaves the invoice with an
        /// InvoiceID other than -1 are its time and expense items removed from those lists. The row
        /// is then recomputed either way, so a cancelled dialog just rewrites the same figures.
        /// </summary>
        void buttonController_ButtonClick(object sender, EventArgs e)
        {
            if (IsRowSelected)
            {
                var customerUnbilledData = GetSelectedCustomerUnbilledData();
                // Customers with nothing left to bill get a message instead of an empty invoice.
                if (customerUnbilledData.HasUnbilledEntries)
                {
                    var invoice = GenerateInvoiceHelper.BuildInvoice(customerUnbilledData.UnbilledTimeLogs,
                                                                     customerUnbilledData.UnbilledExpenses);
                    var frm = new Forms.InvoiceForm(invoice, false, IsExpensesUsing);

                    var dialogResult = frm.ShowDialog(this);

                    if (frm.Invoice.InvoiceID != -1)
                    {
                        // remove invoiced unbilled data
                        foreach (var invoiceItem in frm.Invoice.InvoiceItems)
                        {
                            if (invoiceItem.Type == EntityType.TimeLog)
                            {
                                // Entries are matched by EntryLogID; items of any other type are
                                // skipped by both checks.
                                customerUnbilledData.UnbilledTimeLogs.RemoveAll(tt => tt.EntryLogID == ((TimeLogInvoiceItem)invoiceItem).GetTimeEntry().EntryLogID);
                            }
                            if (invoiceItem.Type == EntityType.Expenses)
                            {
                                customerUnbilledData.UnbilledExpenses.RemoveAll(ee => ee.EntryLogID == ((ExpensesInvoiceItem)invoiceItem).GetExpense().EntryLogID);
                            }
                        }
                    }
                    // Writes the recomputed totals back into the same selected row the data came
                    // from.
                    UpdateCustomerUnbilledDataInGrid(customerUnbilledData, _dgInvoices.SelectedDataRows[0].Row);
                }
                else
                {
                    MessageBox.Show(GetString("NoUnbilledData"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        

        /// <summary>
        /// Shows durations as total hours and minutes without wrapping at 24 hours. Example: 1 day
        /// 2 h 5 min has TotalMinutes 1565, so 1565 / 60 = 26 and 1565 % 60 = 5, giving "26:05". d2
        /// pads to at least two digits, so 100 hours gives "100:00". Values that are not TimeSpan
        /// pass through unchanged.
        /// </summary>
        private void Editor_ConvertingValueToDisplayString(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && e.Value is TimeSpan)
            {
                TimeSpan timeSpan = (TimeSpan)e.Value;
                e.Value = string.Format("{0:d2}:{1:d2}", (int)timeSpan.TotalMinutes / 60, (int)timeSpan.TotalMinutes % 60);
            }
        }

        /// <summary>
        /// Initializes the default columns settings.
        /// </summary>
        /// <value>The default columns settings.</value>
        private List<ColumnSettings> DefaultTableViewGridsSettings
        {
            // Builds a new list on every read. Each entry is keyed by a column tag and grants the
            // column to the Administrator role in the two listed versions, with the width given
            // last.
            get
            {
                var columnSettings = new List<ColumnSettings>();

                columnSettings.Add(new ColumnSettings(CustomerColumnTag, true, true, new[] { Roles.Administrator }, new[] { Versions.Safe, Versions.BackOffice }, 290));
                columnSettings.Add(new ColumnSettings(TotalTimeColumnTag, true, true, new[] { Roles.Administrator }, new[] { Versions.Safe, Versions.BackOffice }, 90));
                columnSettings.Add(new ColumnSettings(TimeLogAmountColumnTag, true, true, new[] { Roles.Administrator }, new[] { Versions.Safe, Versions.BackOffice }, 130));
                columnSettings.Add(new ColumnSettings(ExpensesAmountColumnTag, true, true, new[] { Roles.Administrator }, new[] { Versions.Safe, Versions.BackOffice }, 130));
                columnSettings.Add(new ColumnSettings(TotalAmountColumnTag, true, true, new[] { Roles.Administrator }, new[] { Versions.Safe, Versions.BackOffice }, 80));
                return columnSettings;
            }
        }

        /// <summary>
        /// Order matters: the table is built first because CreateColumns reads its DataColumns,
        /// then it is bound. Checking _cbselectAll last fires its CheckedChanged handler, so every
        /// row starts selected.
        /// </summary>
        private void DraftInvoiceListForm_Load(object sender, EventArgs e)
        {
            DataTable unbilledDataTable = ConvertToDataTable(CustomersUnbilledData);
            CreateColumns(unbilledDataTable.Columns);
            BindDataTableToGrid(unbilledDataTable);
            _cbselectAll.Checked = true;
        }

        /// <summary>
        /// AllowNew = false stops the grid offering a blank new row, and AcceptChanges marks the
        /// freshly added rows Unchanged, so the bound table starts with no pending edits.
        /// </summary>
        protected virtual void BindDataTableToGrid(DataTable timeLogs)
        {
            _dgInvoices.DataSource = timeLogs.DefaultView;
            _dgInvoices.DataSource.AllowNew = false;
            _dgInvoices.DataSource.Table.AcceptChanges();
            _dgInvoices.VisibleCheckColumn = true;
        }

        /// <summary>
        /// Schema comes from the spec string in BuildGridDataTableColumns; rows follow the list
        /// order, and an empty list yields a table with columns but no rows.
        /// </summary>
        private DataTable ConvertToDataTable(List<CustomerUnbilledData> customersUnbilledData)
        {
            var dt = new DataTable("CustomersUnbilledData");
            dt.Columns.AddRange(DBColumnHelper.CreateColumns(BuildGridDataTableColumns()));

            foreach (var customerUnbilledData in customersUnbilledData)
            {
                var unbilledDataGridInfo = ConvertCustomerUnbilledDataToGridInfo(customerUnbilledData);
                var row = ConvertUnbilledDataToRow(dt, unbilledDataGridInfo);
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// UpdateData is called before any total is read; this same path recomputes a row after
        /// entries are removed in buttonController_ButtonClick.
        /// </summary>
        private UnbilledDataGridInfo ConvertCustomerUnbilledDataToGridInfo(CustomerUnbilledData customerUnbilledData)
        {
            customerUnbilledData.UpdateData();
            return new UnbilledDataGridInfo
            {
                Id = customerUnbilledData.UnbilledDataId,
                CustomerName = customerUnbilledData.Customer.CompanyName,
                TotalTime = customerUnbilledData.TimelogsDuration,
                TimeLogAmount = customerUnbilledData.TimeLogsTotal,
                ExpensesAmount = customerUnbilledData.ExpensesTotal,
                TotalAmount = customerUnbilledData.TotalAmount,
                HasUnbilledEntries = customerUnbilledData.HasUnbilledEntries
            };
        }

        private DataRow ConvertUnbilledDataToRow(DataTable rowOwner, UnbilledDataGridInfo unbilledDataGridInfo)
        {
            var row = rowOwner.NewRow();
            InitDataRowByUnbilledDataGridInfo(row, unbilledDataGridInfo);
            return row;
        }

        private void InitDataRowByUnbilledDataGridInfo(DataRow dr, UnbilledDataGridInfo unbilledDataGridInfo)
        {
            dr["Id"] = unbilledDataGridInfo.Id;
            // A null company name is stored as an empty string, so the string cast in
            // ExtractUnbilledDataInfoFromRow always has a string to read.
            dr["CustomerName"] = unbilledDataGridInfo.CustomerName ?? string.Empty;
            dr[TotalTimeColumnTag] = unbilledDataGridInfo.TotalTime;
            dr[TimeLogAmountColumnTag] = unbilledDataGridInfo.TimeLogAmount;
            dr[ExpensesAmountColumnTag] = unbilledDataGridInfo.ExpensesAmount;
            dr[TotalAmountColumnTag] = unbilledDataGridInfo.TotalAmount;
            dr["HasUnbilledEntries"] = unbilledDataGridInfo.HasUnbilledEntries;
        }

        /// <summary>
        /// The casts expect every column filled as InitDataRowByUnbilledDataGridInfo fills it;
        /// callers here use only Id from the result.
        /// </summary>
        private UnbilledDataGridInfo ExtractUnbilledDataInfoFromRow(DataRow dr)
        {
            return new UnbilledDataGridInfo
                   {
                       Id = (Guid)dr["Id"],
                       CustomerName = (string)dr["CustomerName"],
                       TotalTime = (TimeSpan)dr[TotalTimeColumnTag],
                       TimeLogAmount = (decimal)dr[TimeLogAmountColumnTag],
                       ExpensesAmount = (decimal)dr[ExpensesAmountColumnTag],
                       TotalAmount = (decimal)dr[TotalAmountColumnTag],
                       HasUnbilledEntries = (bool)dr["HasUnbilledEntries"]
                   };
        }

        /// <summary>
        /// Returns null when no row is selected; otherwise reads the first selected row.
        /// </summary>
        private UnbilledDataGridInfo ExtractUnbilledDataInfoFromSelectedRow()
        {
            if (IsRowSelected)
            {
                return ExtractUnbilledDataInfoFromRow(_dgInvoices.SelectedDataRows[0].Row);
            }
            return null;
        }

        private CustomerUnbilledData FindUnbilledData(Guid Id)
        {
            // Single requires exactly one object with this Id and throws if there is none or more
            // than one.
            return CustomersUnbilledData.Where(id => id.UnbilledDataId == Id).Single();
        }

        /// <summary>
        /// Maps each checked row back to its source object through the hidden Id column, keeping
        /// the order of GetCheckedRows.
        /// </summary>
        private List<CustomerUnbilledData> GetCheckedCustomerUnbilledData()
        {
            var r = _dgInvoices.GetCheckedRows().ConvertAll(
                dr =>
                {
                    var customerUnbilledDataGridInfo = ExtractUnbilledDataInfoFromRow(dr);
                    CustomerUnbilledData customerUnbilledData = FindUnbilledData(customerUnbilledDataGridInfo.Id);

                    return customerUnbilledData;
                });
            return r;
        }

        /// <summary>
        /// Returns null with no selection; the button handler checks IsRowSelected before calling.
        /// </summary>
        private CustomerUnbilledData GetSelectedCustomerUnbilledData()
        {
            var customerUnbilledDataGridInfo = ExtractUnbilledDataInfoFromSelectedRow();

            if (customerUnbilledDataGridInfo != null)
            {
                CustomerUnbilledData customerUnbilledData = FindUnbilledData(customerUnbilledDataGridInfo.Id);

                return customerUnbilledData;
            }
            return null;
        }

        /// <summary>
        /// BeginEdit and EndEdit apply all fields as one edit, and AcceptChanges keeps the row
        /// Unchanged, matching its state after binding.
        /// </summary>
        private void UpdateCustomerUnbilledDataInGrid(CustomerUnbilledData customerUnbilledData, DataRow dr)
        {
            var unbilledDataGridInfo = ConvertCustomerUnbilledDataToGridInfo(customerUnbilledData);

            dr.BeginEdit();
            InitDataRowByUnbilledDataGridInfo(dr, unbilledDataGridInfo); 
            dr.EndEdit();
            dr.AcceptChanges();
        }

        /// <summary>
        /// Builds the "name Type, name Type" spec read by DBColumnHelper.CreateColumns; this order
        /// sets the DataTable column order. Every entry ends in ", ", so the tail
        /// "HasUnbilledEntries Boolean, " becomes "HasUnbilledEntries Boolean," after Trim and
        /// "HasUnbilledEntries Boolean" after TrimEnd(',').
        /// </summary>
        private string BuildGridDataTableColumns()
        {
            StringBuilder columns = new StringBuilder();

            columns.Append(string.Format("{0} {1}, ", "Id", "Guid"));
            columns.Append(string.Format("{0} {1}, ", "CustomerName", "String"));
            columns.Append(string.Format("{0} {1}, ", TotalTimeColumnTag, "TimeSpan"));
            columns.Append(string.Format("{0} {1}, ", TimeLogAmountColumnTag, "Decimal"));
            columns.Append(string.Format("{0} {1}, ", ExpensesAmountColumnTag, "Decimal"));
            columns.Append(string.Format("{0} {1}, ", TotalAmountColumnTag, "Decimal"));
            columns.Append(string.Format("{0} {1}, ", "HasUnbilledEntries", "Boolean"));

            return columns.ToString().Trim().TrimEnd(',');
        }

        #endregion

        /// <summary>
        /// Selects or clears grid selection for all rows; it does not change the check column.
        /// </summary>
        private void _cbselectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (((System.Windows.Forms.CheckBox)sender).Checked)
            {
                _dgInvoices.SelectAll();
            }
            else
            {
                _dgInvoices.DeselectAll();
            }
        }

        /// <summary>
        /// Saves an invoice for each checked customer that still has unbilled entries, skipping the
        /// rest without notice; no dialog is shown per invoice. With nothing checked nothing is
        /// created, but the view refresh and Close still run.
        /// </summary>
        private void _btnGenerateInvoiceForChecked_Click(object sender, EventArgs e)
        {
            var customersUnbilledData = GetCheckedCustomerUnbilledData();

            // The busy splash covers the whole save loop.
            BusySplash.Show("Working… Please wait.");
            foreach (var customerUnbilledData in customersUnbilledData)
            {
                if (customerUnbilledData.HasUnbilledEntries)
                {
                    var invoice = GenerateInvoiceHelper.BuildInvoice(customerUnbilledData.UnbilledTimeLogs,
                                                                     customerUnbilledData.UnbilledExpenses);

                    InvoiceService.CreateInvoice(invoice);
                }
            }
            BusySplash.Hide();

            if (ViewManager.LastView != null)
            {
                // Deactivating and re-activating the last view makes it reload; the cancel flag
                // returned by Deactivate is not checked, so Activate always follows.
                bool cancel = false;
                ViewManager.LastView.Deactivate(ref cancel);
                ViewManager.LastView.Activate();
            }
            Close();
        }

        /// <summary>
        /// Disposes designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Generate invoices is the AcceptButton, so Enter triggers it, and Cancel
        /// is the CancelButton that closes the form with DialogResult.Cancel. The Load handler that
        /// builds the grid is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this._cbselectAll = new System.Windows.Forms.CheckBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnGenerateInvoiceForChecked = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._dgInvoices = new ALBEZO.Controls.Grid.BaseGrid();
            this.SuspendLayout();
            // 
            // _cbselectAll
            // 
            this._cbselectAll.AutoSize = true;
            this._cbselectAll.Location = new System.Drawing.Point(31, 38);
            this._cbselectAll.Name = "_cbselectAll";
            this._cbselectAll.Size = new System.Drawing.Size(69, 17);
            this._cbselectAll.TabIndex = 2;
            this._cbselectAll.Text = "Select all";
            this._cbselectAll.UseVisualStyleBackColor = true;
            this._cbselectAll.CheckedChanged += new System.EventHandler(this._cbselectAll_CheckedChanged);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(726, 374);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnGenerateInvoiceForChecked
            // 
            this._btnGenerateInvoiceForChecked.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnGenerateInvoiceForChecked.Location = new System.Drawing.Point(615, 374);
            this._btnGenerateInvoiceForChecked.Name = "_btnGenerateInvoiceForChecked";
            this._btnGenerateInvoiceForChecked.Size = new System.Drawing.Size(105, 23);
            this._btnGenerateInvoiceForChecked.TabIndex = 4;
            this._btnGenerateInvoiceForChecked.Text = "Generate invoices";
            this._btnGenerateInvoiceForChecked.UseVisualStyleBackColor = true;
            this._btnGenerateInvoiceForChecked.Click += new System.EventHandler(this._btnGenerateInvoiceForChecked_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(813, 26);
            this.label1.TabIndex = 51;
            // 
            // _dgInvoices
            // 
            this._dgInvoices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._dgInvoices.BackColor = System.Drawing.SystemColors.Control;
            this._dgInvoices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._dgInvoices.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            this._dgInvoices.FixedRows = 1;
            this._dgInvoices.GridToolTipActive = true;
            this._dgInvoices.Location = new System.Drawing.Point(12, 59);
            this._dgInvoices.Name = "_dgInvoices";
            this._dgInvoices.ShowGridColumnMenuOnRightClick = false;
            this._dgInvoices.Size = new System.Drawing.Size(789, 307);
            this._dgInvoices.SpecialKeys = ((SourceGrid3.GridSpecialKeys)((((((((SourceGrid3.GridSpecialKeys.Arrows | SourceGrid3.GridSpecialKeys.Tab)
                        | SourceGrid3.GridSpecialKeys.PageDownUp)
                        | SourceGrid3.GridSpecialKeys.Enter)
                        | SourceGrid3.GridSpecialKeys.Escape)
                        | SourceGrid3.GridSpecialKeys.Control)
                        | SourceGrid3.GridSpecialKeys.Shift))));
            this._dgInvoices.StyleGrid = null;
            this._dgInvoices.TabIndex = 0;
            this._dgInvoices.VisibleSelectionColumn = true;
            // 
            // UnbilledDataForm
            // 
            this.AcceptButton = this._btnGenerateInvoiceForChecked;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(813, 407);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._btnGenerateInvoiceForChecked);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._cbselectAll);
            this.Controls.Add(this._dgInvoices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnbilledDataForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unbilled Time &  Expense Summary";
            this.Load += new System.EventHandler(this.DraftInvoiceListForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
