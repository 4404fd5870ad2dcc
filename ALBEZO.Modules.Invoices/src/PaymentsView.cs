using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessObjects;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.Grid;
using ALBEZO.Modules.Forms;
using ALBEZO.Modules.Invoices;
using ALBEZO.Modules.Invoices.Properties;
using ALBEZO.Reports.Common;
using Rensatix.Windows.UI.Framework;
using SourceGrid3.Cells.Controllers;
using ALBEZO.Localization;

namespace ALBEZO.Modules
{
    /// <summary>
    /// The one of the main view that allows to work with payments
    /// </summary>
    internal partial class PaymentsView : SinglepaneView, IInvoiceListUpdate
    {
        #region constants
        private readonly string CustomerNameColumnTag = "CustomerName";
        private readonly string InvoiceNumberColumnTag = "InvoiceNumber";
        private readonly string NotesNumberColumnTag = "Notes";
        private readonly string DateColumnTag = "Date";
        private readonly string PaymentAmountColumnTag = "PaymentAmount";
        private static readonly string GRID_TABLE_NAME = "PaymentsTable";
        #endregion

        #region private rields

        private System.Data.DataTable _table; 
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentsView"/> class.
        /// </summary>
        public PaymentsView()
        {
            InitializeComponent();
            Caption = GetString("CaptionText");
            GlobalizatorRegisrty.Globalizator.Translate(this);
            toolTip1.SetToolTip(_btnAddPayment, GetString("AddButtonTooltip"));

            GridController controller = new GridController();
            controller.PerformEdit += controller_PerformEdit;
            _dataGrid.Controller.AddController(controller);

            // Delete-key deletion and the grid's own confirmation prompt are turned off. The only
            // delete path is the Delete button, which asks for confirmation itself and removes the
            // row only after the service call succeeds.
            _dataGrid.DeleteRowsWithDeleteKey = false;
            _dataGrid.DeleteQuestionMessage = null;
            _dataGrid.DefaultColumnSettings = DefaultView;
            _dataGrid.Selection.Changed += Selection_Changed;

            // The saved layout is loaded after DefaultColumnSettings is assigned, so stored widths
            // and visibility apply on top of the default column set.
            LoadGridLayoutFromXml(MainSettings.Default.PaymentsViewGridSettings);
        } 
        #endregion

        #region private methods
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(PaymentsView), name);
        }

        /// <summary>
        /// Handles the Changed event of the Selection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Selection_Changed(object sender, EventArgs e)
        {
            SetEnabledActionButtons(_dataGrid.SelectedDataRows.Length > 0);
        }

        /// <summary>
        /// Controllers the perform edit.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void controller_PerformEdit(object sender, EventArgs e)
        {
            _btnEditPayment.PerformClick();
        }

        /// <summary>
        /// Activates this instance.
        /// Method that is called when this view is activated.
        /// </summary>
        public override void Activate()
        {
            // The buttons are disabled when nothing is selected, so Edit and Delete stay
            // unavailable until a row is picked.
            SetEnabledActionButtons(_dataGrid.SelectedDataRows.Length > 0);
            Payments = PaymentsService.LoadPayments();

            // The table is rebuilt on every activation, so ListChanged is subscribed to a new
            // DefaultView each time. This keeps the total tied to the current table.
            _table = ConvetToDataTable();
            _table.DefaultView.ListChanged += DefaultView_ListChanged;
            // Binding must come before ApllyFullFilter, because the filter is set on
            // _table.DefaultView. Setting the filter raises ListChanged, which recalculates the
            // total for the rows that pass the filter.
            BindDataSetToGrid(_table);

            // The pane is initialized before the filter is built, because ApllyFullFilter reads
            // its selected customer and invoice IDs.
            _selectInvoiceNumberPane.InitializeFilter();

            ApllyFullFilter();

            base.Activate();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets the payments.
        /// </summary>
        /// <value>The payments.</value>
        public List<Payment> Payments
        {
            get { return _payments; }
            private set { _payments = value; }
        }
        /// <summary>
        /// Gets the selected payment.
        /// </summary>
        /// <value>The selected payment.</value>
        public Payment SelectedPayment
        {
            get
            {
                if (_dataGrid.SelectedDataRows.Length > 0)
                {
                    // Only the first selected row is used, even when several rows are selected.
                    // Edit and delete both act on this single payment.
                    return PaymentsService.AssignValueFromDataRow(_dataGrid.SelectedDataRows[0].Row);
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the invoices.
        /// </summary>
        /// <value>The invoices.</value>
        private static List<Invoice> Invoices
        {
            // Every read calls InvoiceService again. Callers that need the list more than once
            // should copy it into a local first.
            get { return InvoiceService.GetAllInvoices(); }
        }
        #endregion

        /// <summary>
        /// Sets the enabled action buttons.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void SetEnabledActionButtons(bool value)
        {
            _actionButtonsPanel.Enabled = value;
        }

        #region bind to data
        /// <summary>
        /// Binds the data set to grid.
        /// </summary>
        /// <param name="table">The table.</param>
        private void BindDataSetToGrid(DataTable table)
        {
            CreateColumns(_dataGrid.Columns, table.Columns);
            _dataGrid.DataSource = table.DefaultView;
            _dataGrid.DataSource.AllowNew = false;
            _dataGrid.DataSource.AllowEdit = false;
        }

        private List<ColumnSettings> DefaultView
        {
            get
            {
                List<ColumnSettings> columnSettings = new List<ColumnSettings>();
                columnSettings.Add(new ColumnSettings(CustomerNameColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.Medium, Versions.Industrial }, 100));
                columnSettings.Add(new ColumnSettings(InvoiceNumberColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.Medium, Versions.Industrial }, 150));
                columnSettings.Add(new ColumnSettings(NotesNumberColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.Medium, Versions.Industrial }, 300));
                columnSettings.Add(new ColumnSettings(DateColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.Medium, Versions.Industrial }, 100));
                columnSettings.Add(new ColumnSettings(PaymentAmountColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.Medium, Versions.Industrial }, 50));
                return columnSettings;
            }
        }

        /// <summary>
        /// Loads the grid layout from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public void LoadGridLayoutFromXml(string xml)
        {
            _dataGrid.LoadGridLayoutFromXml(xml);
        }

        /// <summary>
        /// Saves the grid layout to XML.
        /// </summary>
        /// <returns></returns>
        public string SaveGridLayoutToXml()
        {
            return _dataGrid.SaveGridLayoutToXml();
        }

        /// <summary>
        /// Creates the columns.
        /// </summary>
        /// <param name="columns">The columns.</param>
        /// <param name="dataColumns">The data columns.</param>
        private void CreateColumns(SourceGrid3.DataGridColumns columns, DataColumnCollection dataColumns)
        {
            _dataGrid.StartColumnsAdding();

            SourceGrid3.Cells.Editors.TextBox valeFormatStringEditor = new SourceGrid3.Cells.Editors.TextBox(typeof(string));
            valeFormatStringEditor.Control.Multiline = true;
            Color alternateColor = Color.FromArgb(242, 242, 242);
            
            CreateAndInsertColumn("CustomerName", GetString("CustomerColumnCaption"), columns, dataColumns, alternateColor, null, CustomerNameColumnTag);
            CreateAndInsertColumn("InvoiceNumber", GetString("InvoiceNumberColumnCaption"), columns, dataColumns, alternateColor, null, InvoiceNumberColumnTag);
            CreateAndInsertColumn("Notes", GetString("NotesColumnCaption"), columns, dataColumns, alternateColor, null, NotesNumberColumnTag);
            CreateAndInsertColumn("PaymentDate", GetString("DateColumnCaption"), columns, dataColumns, alternateColor, "{0:d}", DateColumnTag);
            CreateAndInsertColumn("PaymentValue", GetString("PaymentColumnCaption"), columns, dataColumns, alternateColor, "{0:F02}", PaymentAmountColumnTag);

            // Column settings are refreshed after all the columns exist and have their tags. The
            // tags match the entries in DefaultView, and those entries carry the roles, versions
            // and widths.
            _dataGrid.RefreshColumnSettings();

            _dataGrid.EndColumnsAdding();
        }

        /// <summary>
        /// Creates the and insert column.
        /// </summary>
        /// <param name="dataColumnName">Name of the data column.</param>
        /// <param name="columnCaption">The column caption.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="dataColumns">The data columns.</param>
        /// <param name="alternateColor">The alternate row color.</param>
        /// <param name="dataFormat">The data format.</param>
        /// <param name="columnTag">Payments presenter column tag</param>
        private void CreateAndInsertColumn(string dataColumnName, string columnCaption, SourceGrid3.DataGridColumns columns, DataColumnCollection dataColumns, Color alternateColor, string dataFormat, string columnTag)
        {
            DataColumn dataColumn = dataColumns[dataColumnName];
            SourceGrid3.Cells.ICellVirtual cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // A null format, as used for the text columns, leaves the cell's default formatting
            // unchanged. "{0:d}" gives a short date and "{0:F02}" gives two decimals, so 12.5 is
            // shown as 12.50.
            if (!string.IsNullOrEmpty(dataFormat))
                cell.Format = dataFormat;
            DataGridColumnAlternate dataGridColumn = new DataGridColumnAlternate(columns.Grid, dataColumn, columnCaption, cell, alternateColor);
            dataGridColumn.Tag = columnTag;
            // Inserting at columns.Count appends, so the grid shows the columns in the order of
            // the CreateAndInsertColumn calls.
            columns.Insert(columns.Count, dataGridColumn);
        } 
        #endregion

        #region invoice payments info
        private void DefaultView_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdatePaymentsInfo(_table.DefaultView);
        }

        /// <summary>
        /// Updates the payments info.
        /// </summary>
        /// <param name="view">The view.</param>
        private void UpdatePaymentsInfo(DataView view)
        {
            decimal totalValue = 0M;
            // A DataView enumerates only the rows that pass RowFilter, so the total covers just
            // the payments currently shown. An empty view gives 0.
            foreach (DataRowView rowView in view)
            {
                // The cast assumes PaymentValue is never DBNull. Rows built by
                // ConvertToObjectArray always set it from payment.Value.
                totalValue += (decimal)rowView.Row["PaymentValue"];
            }
            _totalPayments.AmountValue = totalValue;
        }
        #endregion

        #region convert to table

        /// <summary>
        /// Convets to data table.
        /// </summary>
        /// <returns></returns>
        public DataTable ConvetToDataTable()
        {
            return ConvetToDataTable(Payments);
        }


        public static DataTable ConvetToDataTable(List<Payment> payments)
        {
            DataTable table = new DataTable(GRID_TABLE_NAME);
            // Every payment row carries CustomerID and InvoiceID next to the display columns,
            // because the filter strings in ApllyFullFilter select on those two columns by name.
            // Renaming a column here also means changing GetCustomerFilter, GetInvoiceFilter and
            // GetDayNavigatorFilter.
            table.Columns.AddRange(DBColumnHelper.CreateColumns("ID Int32 Required, InvoiceID Int32, InvoiceNumber String, CustomerID Int32, CustomerName String, Notes String, PaymentDate DateTime, PaymentValue Decimal"));
            // Invoices is read once into a local, so the whole invoice list is fetched once per
            // conversion rather than once per payment.
            List<Invoice> tmpInvoices = Invoices;

            foreach (Payment payment in payments)
            {
                table.Rows.Add(ConvertToObjectArray(payment, tmpInvoices));
            }
            return table;
        }

        /// <summary>
        /// Converts to object array.
        /// </summary>
        /// <param name="payment">The payment.</param>
        /// <param name="Invoices">The invoices.</param>
        /// <returns></returns>
        static object[] ConvertToObjectArray(Payment payment, List<Invoice> Invoices)
        {
            // A payment whose InvoiceID is not in the list produces no row; the exception below
            // aborts the whole table build, or the add or edit that called this.
            Invoice invoice = Invoices.Find(tmp => tmp.InvoiceID == payment.InvoiceID);
            if (invoice != null)
            {
                // The element order must match the column order declared in ConvetToDataTable,
                // because Rows.Add and ItemArray assign values by position.
                return new object[] { 
                    payment.PaymentID, 
                    payment.InvoiceID, 
                    invoice.MetaData.InvoiceNumber, 
                    invoice.MetaData.CustomerID, 
                    invoice.Customer.CompanyName, 
                    payment.Notes,
                    payment.Date, 
                    payment.Value
                };
            }
            throw new Exception("Cannot find invoice with id = " + payment.InvoiceID + " in invoices collection");
        }
        #endregion
    }
}
