/*
 * Shows an invoice's payments in a grid and lets the user add, edit and delete them in an
 * in-memory DataTable. The constructor takes a payment list, or loads one by invoice ID, wires the
 * grid events and applies the saved column layout. The Load event turns the list into `_tb` and
 * binds it to the grid. The Add and Edit buttons open `InvoicePaymentForm` and write its result
 * into table rows, and Delete removes the selected rows after a confirmation. Callers read
 * `PaymentsFromGrid` to get the rows back as `Payment` objects, and `Closing` stores the grid
 * layout in the settings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Modules.Controls;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using SourceGrid3.Cells;
using ALBEZO.Controls.Grid;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using System.Collections.Generic;

namespace ALBEZO.Modules.Forms
{
    public class InvoicePaymentsForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only read, once, when Load builds `_tb`. The form's edits go to the table, not to this
        /// list.
        /// </summary>
        private List<Payment> _invoicePayments;

        /// <summary>
        /// The three tags below link each `ColumnSettings` in `DefaultView` to the grid column
        /// tagged in `CreateAndInsertColumn`, so both places must use the same values.
        /// </summary>
        private readonly string TABLE_NAME = "Payments";
        private readonly string DateColumnTag = "Date";
        private readonly string NotesColumnTag = "Notes";
        private readonly string PaymentAmountColumnTag = "PaymentAmount";
        /// <summary>
        /// Null until the Load event runs `UpdateGrid`. `PaymentsFromGrid` and the add handler
        /// dereference it, so they need the form to have loaded.
        /// </summary>
        private DataTable _tb;
        private Button _btnAddPayment;
        private Button _btnEditPayment;
        private Button _btnDeletePayment;
        private BaseGrid _dataGrid;
        private Panel _buttonPanel;
        private Panel _gridPanel;
        private Button _btnOK;
        private Button _btnCancel;

        public InvoicePaymentsForm(List<Payment> invoicePayments)
        {
            InitializeComponent();
            Globalizator.Translate(this);

            Text = GetString("FormCaption");

            // Sends the grid's edit gesture to the Edit button, so editing always goes through the
            // payment dialog.
            GridController ctrl = new GridController();
            ctrl.PerformEdit += new EventHandler(controller_PerformEdit);
            _dataGrid.Controller.AddController(ctrl);

            // Turns off the grid's own key delete and prompt, so rows are removed only by the
            // Delete button with its localized confirmation.
            _dataGrid.DeleteRowsWithDeleteKey = false;
            _dataGrid.DeleteQuestionMessage = null;

            _dataGrid.Selection.Changed += new EventHandler(Selection_Changed);
            _dataGrid.Columns.ColumnWidthChanged += new SourceGrid3.ColumnInfoEventHandler(Columns_ColumnWidthChanged);

            _dataGrid.TabStop = true;
            // Default column settings are assigned before the stored layout XML is loaded below.
            _dataGrid.DefaultColumnSettings = DefaultView;

            LoadGridLayoutFromXml(ALBEZO.Common.Properties.MainSettings.Default.InvoicePaymentsGridSettings);

            _invoicePayments = invoicePayments;
        }

        static string GetString(string name)
        {
            return Globalizator.GetString(typeof(InvoicePaymentsForm), name);
        }

        private void controller_PerformEdit(object sender, EventArgs e)
        {
            _btnEditPayment.PerformClick();
        }

        private void Columns_ColumnWidthChanged(object sender, SourceGrid3.ColumnInfoEventArgs e)
        {
            // Only a column whose Tag holds a `ColumnSettings` gets the new width. A column whose
            // Tag is a plain string is left unchanged.
            if (e.Column.Tag != null && e.Column.Tag is ColumnSettings)
                ((ColumnSettings)e.Column.Tag).Width = e.Column.Width;
        }

        private void Selection_Changed(object sender, EventArgs e)
        {
            // Edit and Delete are enabled only while at least one data row is selected.
            SetEnabledActionButtons(_dataGrid.SelectedDataRows.Length > 0);
        }

        /// <summary>
        /// Fetches the invoice's payments through `PaymentsService`, then runs the list
        /// constructor.
        /// </summary>
        public InvoicePaymentsForm(int invoiceID)
            : this(Modules.Invoices.PaymentsService.LoadPayments(invoiceID))
        {
        }

        #region EventHandlers

        private void _btnAddPayment_Click(object sender, EventArgs e)
        {
            // A row is appended only if the dialog returns OK. The grid shows it through its
            // binding to the table's DefaultView.
            InvoicePaymentForm addForm = new InvoicePaymentForm(0);
            if (addForm.ShowDialog() == DialogResult.OK)
                _tb.Rows.Add(ConvertToObjectArray(addForm.Payment));
        }

        private void _btnEditPayment_Click(object sender, EventArgs e)
        {
            // Only the first selected row is edited, and its whole `ItemArray` is replaced in
            // `ConvertToObjectArray` column order.
            Payment selectedPayment = SelectedPayment;
            if (selectedPayment != null)
            {
                InvoicePaymentForm addForm = new InvoicePaymentForm(selectedPayment);
                if (addForm.ShowDialog() == DialogResult.OK)
                    _dataGrid.SelectedDataRows[0].Row.ItemArray = ConvertToObjectArray(addForm.Payment);
            }
        }

        private void _btnDeletePayment_Click(object sender, EventArgs e)
        {
            Payment selectedPayment = SelectedPayment;
            // If the user answers No or closes the box, nothing is deleted. Yes removes every
            // selected row, not just the first.
            if (selectedPayment != null)
                if(MessageBox.Show(GetString("DeleteConfirmation"),
                    ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    _dataGrid.DeleteSelectedRows();
        }


        #endregion

        /// <summary>
        /// Builds a new list on each read by converting every row currently in `_tb`, so it
        /// reflects the additions and edits made in this dialog.
        /// </summary>
        public List<Payment> PaymentsFromGrid
        {
            get
            {
                List<Payment> paymentsList = new List<Payment>();
                foreach (DataRow dr in _tb.Rows)
                    paymentsList.Add(Modules.Invoices.PaymentsService.AssignValueFromDataRow(dr));
                return paymentsList;
            }
        }

        public Payment SelectedPayment
        {
            get
            {
                // Returns the first selected row as a `Payment`, or null when nothing is selected.
                if (_dataGrid.SelectedDataRows.Length > 0)
                    return Modules.Invoices.PaymentsService.AssignValueFromDataRow(_dataGrid.SelectedDataRows[0].Row);
                return null;
            }
        }

        private void InvoicePaymentsForm_Load(object sender, EventArgs e)
        {
            // The table is created here, not in the constructor, so the grid columns and data are
            // built once the form is about to show.
            UpdateGrid();

            SetEnabledActionButtons(_dataGrid.SelectedDataRows.Length > 0);
        }

        private void InvoicePaymentsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The layout is saved on every close, whether the dialog ends with OK or Cancel.
            ALBEZO.Common.Properties.MainSettings.Default.InvoicePaymentsGridSettings = _dataGrid.SaveGridLayoutToXml();
        }

        private void UpdateGrid()
        {
            _tb = ConvertPaymentListToTable(_invoicePayments);

            BindTableToGrid(_tb);
        }

        private DataTable ConvertPaymentListToTable(List<Payment> payments)
        {
            DataTable tb = new DataTable(TABLE_NAME);
            // Five columns in a fixed order: ID, InvoiceID, PaymentDate, PaymentValue, Notes.
            // `ConvertToObjectArray` must produce values in this same order.
            tb.Columns.AddRange(ALBEZO.Reports.Common.DBColumnHelper.CreateColumns(
                "ID Int32 Required, InvoiceID Int32, PaymentDate DateTime, PaymentValue Decimal, Notes String"));

            foreach (Payment payment in payments)
                tb.Rows.Add(ConvertToObjectArray(payment));

            return tb;
        }

        private object[] ConvertToObjectArray(Payment payment)
        {
            // Position matters: for example, `Value` must be fourth to land in PaymentValue and
            // `Notes` fifth to land in Notes.
            return new object[] { payment.ID, payment.InvoiceID,
                payment.Date, payment.Value, payment.Notes };
        }

        private void SetEnabledActionButtons(bool b)
        {
            // The Add button is never touched here, so it stays enabled whatever the selection.
            _btnEditPayment.Enabled = _btnDeletePayment.Enabled = b;
        }

        #region DataGrid

        private void BindTableToGrid(DataTable tb)
        {
            CreateColumns(_dataGrid.Columns, tb.Columns);

            _dataGrid.DataSource = tb.DefaultView;
            // With adding and editing off in the view, rows change only through the payment
            // dialogs and the delete handler.
            _dataGrid.DataSource.AllowNew = false;
            _dataGrid.DataSource.AllowEdit = false;
        }

        private List<ColumnSettings> DefaultView
        {
            get
            {
                List<ColumnSettings> defaultView = new List<ColumnSettings>();

                // Default widths are 100 for the date, 300 for notes and 50 for the amount.
                defaultView.Add(new ColumnSettings(DateColumnTag, true, true, new Roles[] { Roles.Freelancer }, new Versions[] { Versions.Pro, Versions.Lite }, 100));

                defaultView.Add(new ColumnSettings(NotesColumnTag, true, true, new Roles[] { Roles.Freelancer }, new Versions[] { Versions.Pro, Versions.Lite }, 300));

                defaultView.Add(new ColumnSettings(PaymentAmountColumnTag, true, true, new Roles[] { Roles.Freelancer }, new Versions[] { Versions.Pro, Versions.Lite }, 50));

                return defaultView;
            }
        }

        public void LoadGridLayoutFromXml(string xml)
        {
            _dataGrid.LoadGridLayoutFromXml(xml);
        }

        /// <summary>
        /// Saves the current column layout to a xml string.
        /// </summary>
        public string SaveGridLayoutToXml()
        {
            return _dataGrid.SaveGridLayoutToXml();
        }

        private void CreateColumns(SourceGrid3.DataGridColumns columns, DataColumnCollection collection)
        {
            columns.SuspendLayout();

            // On a rebind, the old columns, hosted controls and editing row are reset before the
            // columns are rebuilt.
            if (columns.Count > 0)
            {
                columns.Clear();
                _dataGrid.ClearControls();
                _dataGrid.EditingRow = 0;
            }

            //create columns
            SourceGrid3.Cells.Editors.TextBox etxt = new SourceGrid3.Cells.Editors.TextBox(typeof(string));
            etxt.Control.Multiline = true;

            // The row header always sits at index 0 with width 10. Data columns are appended after
            // it.
            _dataGrid.Columns.Insert(0, SourceGrid3.DataGridColumn.CreateRowHeader(_dataGrid));
            _dataGrid.Columns[0].Width = 10;

            // This gray, 242 in each channel, is the same as the form's BackColor and is used as
            // the alternate row shade.
            Color alterColor = Color.FromArgb(0xF2, 0xF2, 0xF2);

            // `{0:d}` formats the date as a short date. Only three of the table's five columns are
            // shown, so ID and InvoiceID have no grid column.
            CreateAndInsertColumn("PaymentDate", GetString("DateColumnCaption"), columns, collection, alterColor, "{0:d}", DateColumnTag);
            CreateAndInsertColumn("Notes", GetString("NotesColumnCaption"), columns, collection, alterColor, null, NotesColumnTag);
            CreateAndInsertColumn("PaymentValue", GetString("PaymentColumnCaption"), columns, collection, alterColor, null, PaymentAmountColumnTag);

            _dataGrid.RefreshColumnSettings();

            columns.ResumeLayout();
        }

        private void CreateAndInsertColumn(string dataColumnName, string columnCaption,
            SourceGrid3.DataGridColumns columns, DataColumnCollection dataColumns, Color alternateColor, string dataFormat, string columnTag)
        {
            //create datacell for the column
            DataColumn dataColumn = dataColumns[dataColumnName];
            ICellVirtual cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // A null or empty format leaves the cell's default formatting.
            if (!string.IsNullOrEmpty(dataFormat))
                cell.Format = dataFormat;

            DataGridColumnAlternate column = new DataGridColumnAlternate(columns.Grid, dataColumn, columnCaption, cell, alternateColor);
            column.Tag = columnTag;
            // Inserting at `Count` appends, giving the order header, date, notes, amount.
            columns.Insert(columns.Count, column);
        }

        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Cancel close the dialog through their `DialogResult`, and are also its Accept and
        /// Cancel buttons. The Load and Closing handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnAddPayment = new System.Windows.Forms.Button();
            this._btnEditPayment = new System.Windows.Forms.Button();
            this._btnDeletePayment = new System.Windows.Forms.Button();
            this._dataGrid = new ALBEZO.Controls.Grid.BaseGrid();
            this._buttonPanel = new System.Windows.Forms.Panel();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._gridPanel = new System.Windows.Forms.Panel();
            this._buttonPanel.SuspendLayout();
            this._gridPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnAddPayment
            // 
            this._btnAddPayment.Location = new System.Drawing.Point(12, 42);
            this._btnAddPayment.Name = "_btnAddPayment";
            this._btnAddPayment.Size = new System.Drawing.Size(95, 23);
            this._btnAddPayment.TabIndex = 1;
            this._btnAddPayment.Text = "Add payment";
            this._btnAddPayment.UseVisualStyleBackColor = true;
            this._btnAddPayment.Click += new System.EventHandler(this._btnAddPayment_Click);
            // 
            // _btnEditPayment
            // 
            this._btnEditPayment.Location = new System.Drawing.Point(113, 42);
            this._btnEditPayment.Name = "_btnEditPayment";
            this._btnEditPayment.Size = new System.Drawing.Size(90, 23);
            this._btnEditPayment.TabIndex = 2;
            this._btnEditPayment.Text = "Edit payment";
            this._btnEditPayment.UseVisualStyleBackColor = true;
            this._btnEditPayment.Click += new System.EventHandler(this._btnEditPayment_Click);
            // 
            // _btnDeletePayment
            // 
            this._btnDeletePayment.Location = new System.Drawing.Point(209, 42);
            this._btnDeletePayment.Name = "_btnDeletePayment";
            this._btnDeletePayment.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._btnDeletePayment.Size = new System.Drawing.Size(92, 23);
            this._btnDeletePayment.TabIndex = 3;
            this._btnDeletePayment.Text = "Delete payment";
            this._btnDeletePayment.UseVisualStyleBackColor = true;
            this._btnDeletePayment.Click += new System.EventHandler(this._btnDeletePayment_Click);
            // 
            // _dataGrid
            // 
            this._dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._dataGrid.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            this._dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGrid.FixedRows = 1;
            this._dataGrid.GridToolTipActive = true;
            this._dataGrid.Location = new System.Drawing.Point(0, 0);
            this._dataGrid.Name = "_dataGrid";
            this._dataGrid.ShowGridColumnMenuOnRightClick = false;
            this._dataGrid.Size = new System.Drawing.Size(520, 169);
            this._dataGrid.SpecialKeys = ((SourceGrid3.GridSpecialKeys)((((((SourceGrid3.GridSpecialKeys.Arrows | SourceGrid3.GridSpecialKeys.Tab)
                        | SourceGrid3.GridSpecialKeys.PageDownUp)
                        | SourceGrid3.GridSpecialKeys.Enter)
                        | SourceGrid3.GridSpecialKeys.Escape)
                        | SourceGrid3.GridSpecialKeys.Control)
                        | SourceGrid3.GridSpecialKeys.Shift));
            this._dataGrid.StyleGrid = null;
            this._dataGrid.TabIndex = 4;
            this._dataGrid.VisibleSelectionColumn = true;
            // 
            // _buttonPanel
            // 
            this._buttonPanel.Controls.Add(this._btnOK);
            this._buttonPanel.Controls.Add(this._btnCancel);
            this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonPanel.Location = new System.Drawing.Point(0, 240);
            this._buttonPanel.Name = "_buttonPanel";
            this._buttonPanel.Size = new System.Drawing.Size(520, 33);
            this._buttonPanel.TabIndex = 4;
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(352, 3);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(433, 3);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _gridPanel
            // 
            this._gridPanel.Controls.Add(this._dataGrid);
            this._gridPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._gridPanel.Location = new System.Drawing.Point(0, 71);
            this._gridPanel.Name = "_gridPanel";
            this._gridPanel.Size = new System.Drawing.Size(520, 169);
            this._gridPanel.TabIndex = 5;
            // 
            // InvoicePaymentsForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 273);
            this.Controls.Add(this._gridPanel);
            this.Controls.Add(this._buttonPanel);
            this.Controls.Add(this._btnDeletePayment);
            this.Controls.Add(this._btnAddPayment);
            this.Controls.Add(this._btnEditPayment);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InvoicePaymentsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "InvoicePaymentsForm";
            this.Load += new System.EventHandler(this.InvoicePaymentsForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.InvoicePaymentsForm_Closing);
            this._buttonPanel.ResumeLayout(false);
            this._gridPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
