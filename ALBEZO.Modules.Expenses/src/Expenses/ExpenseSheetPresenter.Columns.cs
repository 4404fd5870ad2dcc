/*
 * Fills the expense grid's column list in a fixed order: user, customer, project, task,
 * description, date, quantity, cost, amount and billable, then invoiced and approved when enabled.
 * Each column pairs a table column with a cell whose editor and validating handler are presenter
 * members. AddColumn wraps each pair with a localized caption, the shared header colour and a tag
 * before appending it. Some table columns get a DefaultValue here, so new rows start with quantity
 * 1, cost 0, billable taken from MainSettings and approved false.
 */
using System.Data;
using System.Drawing;
using ALBEZO.Controls;
using ALBEZO.Controls.Grid;
using SourceGrid3;
using SourceGrid3.Cells;

namespace ALBEZO.Modules.Expenses
{
    public partial class ExpenseSheetPresenter
    {
        /// <summary>
        /// Creates the grid's columns for a newly loaded expense table, each tagged with the key of
        /// its column setting (DefaultExpensesGridsSettings), which shows, hides and sizes it. The
        /// Invoiced and Approved columns are left out when their module or function is not used.
        /// </summary>
        private void CreateColumns(DataGridColumns columns, DataColumnCollection dataColumns)
        {
            // Every column is added between StartColumnsAdding and EndColumnsAdding, and
            // RefreshColumnSettings runs only once all tags, including the optional ones, are in
            // place.
            grid.StartColumnsAdding();
            // A light grey shared by every header.
            Color headerBackColor = Color.FromArgb(242, 242, 242);

            DataColumn dataColumn = dataColumns["UserID"];
            ICellVirtual cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // The editor is a presenter member, so one instance serves all cells of the column;
            // its Validating event runs User_Validating.
            cell.Editor = cb_Users;
            cell.Editor.Validating += new ValidatingCellEventHandler(User_Validating);
            AddColumn(columns, dataColumn, "ColumnNameUser", cell, headerBackColor, UserColumnTag);

            dataColumn = dataColumns["CustomerID"];
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            cell.Editor = l_Customers;
            cell.Editor.Validating += new ValidatingCellEventHandler(Customer_Validating);
            AddColumn(columns, dataColumn, "ColumnNameCustomer", cell, headerBackColor, CustomerColumnTag);

            dataColumn = dataColumns["ProjectID"];
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            cell.Editor = cb_Projects;
            cell.Editor.Validating += new ValidatingCellEventHandler(Project_Validating);
            AddColumn(columns, dataColumn, "ColumnNameProject", cell, headerBackColor, ProjectColumnTag);

            dataColumn = dataColumns["TaskID"];
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            cell.Editor = cb_Tasks;
            cell.Editor.Validating += new ValidatingCellEventHandler(Task_Validating);
            AddColumn(columns, dataColumn, "ColumnNameTask", cell, headerBackColor, TaskColumnTag);

            // Here the constant serves as both the table column name and the tag, so the table's
            // column must carry that exact name.
            dataColumn = dataColumns[DescriptionColumnTag];
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // No editor is set; clicks are handled by a CellClickEvent controller instead.
            cell.AddController(new CellClickEvent());
            AddColumn(columns, dataColumn, "ColumnNameDescription", cell, headerBackColor, DescriptionColumnTag);

            dataColumn = dataColumns[DateColumnsTag];
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            // Short date pattern of the current culture, with no time part.
            cell.Format = "{0:d}";
            cell.Editor = new SourceGrid3.Cells.Editors.DateTimePicker();
            // The picker also gets its starting value from entryDate_default.
            cell.Editor.Validating += new ValidatingCellEventHandler(EntriDate_Validating);
            ((SourceGrid3.Cells.Editors.DateTimePicker)cell.Editor).GetDefaultValue += new SourceGrid3.Cells.Editors.DateTimePicker.GetDefaultValueEventHandler(entryDate_default);
            AddColumn(columns, dataColumn, "ColumnNameDate", cell, headerBackColor, DateColumnsTag);

            dataColumn = dataColumns["Quantity"];
            // A decimal literal, matching the decimal editor; a missing Quantity column would make
            // the indexer return null and this line throw.
            dataColumn.DefaultValue = 1m;
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            cell.Editor = new SourceGrid3.Cells.Editors.TextBoxNumeric(typeof(decimal));
            // These three handlers control how typed text becomes the value and how the value is
            // shown.
            cell.Editor.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(txtNumeric_ConvertingObjectToValue);
            cell.Editor.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(txtNumeric_ConvertingValueToObject);
            cell.Editor.ConvertingValueToDisplayString += new DevAge.ComponentModel.ConvertingObjectEventHandler(txtNumeric_ConvertingValueToDisplayString);
            AddColumn(columns, dataColumn, "ColumnNameQty", cell, headerBackColor, QtyColumnsTag);

            dataColumn = dataColumns[CostColumnsTag];
            dataColumn.DefaultValue = 0m;
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            cell.Editor = new SourceGrid3.Cells.Editors.TextBoxCurrency(typeof(decimal));
            // Two decimal places: 12.5 shows as 12.50.
            cell.Format = "{0:F02}";
            AddColumn(columns, dataColumn, "ColumnNameCost", cell, headerBackColor, CostColumnsTag);

            dataColumn = dataColumns[AmountColumnsTag];
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
            cell.Editor = new SourceGrid3.Cells.Editors.TextBoxCurrency(typeof(decimal));
            // Amount can be shown but not typed into.
            cell.Editor.EnableEdit = false;
            cell.Format = "{0:F02}";
            AddColumn(columns, dataColumn, "ColumnNameAmount", cell, headerBackColor, AmountColumnsTag);

            dataColumn = dataColumns[BillableColumnsTag];
            // The setting is read here, when the columns are created, and stored as the table
            // column's default.
            dataColumn.DefaultValue = ALBEZO.Common.Properties.MainSettings.Default.IsBillable;
            cell = new SourceGrid3.Cells.DataGrid.CheckBox(dataColumn);
            AddColumn(columns, dataColumn, "ColumnNameBillable", cell, headerBackColor, BillableColumnsTag);

            if (IsInvoiceEnabled)
            {
                dataColumn = dataColumns["IsInvoiced"];
                // Unlike Approved, no default is set for IsInvoiced here.
                cell = new InvoicedCell(dataColumn, GetString("InvoicedToolTip"), GetString("NotInvoicedToolTip"));
                AddColumn(columns, dataColumn, "ColumnNameInvoiced", cell, headerBackColor, InvoicedColumnTag);
            }
            if (IsApproveEnabled)
            {
                dataColumn = dataColumns[ApprovedColumnsTag];
                dataColumn.DefaultValue = false;
                cell = new ApprovedCell(dataColumn, GetString("ApprovedToolTip"), GetString("NotApprovedToolTip"));
                AddColumn(columns, dataColumn, "ColumnNameApproved", cell, headerBackColor, ApprovedColumnsTag);
            }

            grid.RefreshColumnSettings();
            grid.EndColumnsAdding();
        }

        private void AddColumn(DataGridColumns columns, DataColumn dataColumn, string captionName, ICellVirtual cell, Color headerBackColor, string tag)
        {
            DataGridColumnAlternate column = new DataGridColumnAlternate(grid, dataColumn, GetString(captionName), cell, headerBackColor);
            column.Tag = tag;
            // Inserting at Count appends, so columns appear in the order of the AddColumn calls.
            columns.Insert(columns.Count, column);
        }
    }
}
