/*
 * Presents independent invoice items in a grid. It defines the table columns, maps each grid row
 * back to its item by EntityID and EntityType, and builds items from time or expense entries. The
 * user, project and task columns get a controller that opens a text dialog and applies the new
 * text either to the selected row or to every row sharing the old value. Each edit changes the
 * item's ItemData, saves it through UpdateItemInternalData, and then rewrites the grid row from
 * the item.
 */
#region

using System;
using System.Linq;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.DataGrid;
using ALBEZO.Controls.Grid;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Reports.Common;

#endregion

namespace ALBEZO.Modules.Invoices.InvoiceIndependent
{
    internal class IndependentItemPresenter : ItemPresenter
    {
        public IndependentItemPresenter(BaseGrid grid) :
            base(grid)
        {
            InitializeColumna();
        }

        private void InitializeColumna()
        {
        }

        /// <summary>
        /// Matches on both EntityID and EntityType because a time entry and an expense entry can
        /// share an ID. Every item is cast to IndependentInvoiceItem, and First throws
        /// InvalidOperationException when no item matches the row.
        /// </summary>
        protected override InvoiceItem FindItemByGridDataRow(System.Data.DataRow dr)
        {
            return (from item in InvoiceItems.Select(item => (IndependentInvoiceItem)item)
                    where item.ItemData.EntityID == (int)dr["EntityID"] &&
                          item.Type == (ALBEZO.Common.EntityType)dr["EntityType"]
                    select item).First();
        }

        /// <summary>
        /// Create's InvoiceItem from TimeLog or Expense and attaches 
        /// it to invoice
        /// </summary>
        public override void AddItemByEntity(decimal discount, bool taxable, Entity entity)
        {
            // The item is built before insertion, so an unsupported entity type throws before
            // anything is inserted.
            InsertItem(CreateItemByEntity(discount, taxable, entity));
        }

        private IndependentInvoiceItem CreateItemByEntity(decimal discount, bool taxable, Entity entity)
        {
            // Only TimeEntry and ExpenseEntry are handled; any other entity throws
            // NotSupportedException.
            if (entity is TimeEntry)
                return new TimeLogInvoiceItem((TimeEntry)entity, discount, taxable);
            if (entity is ExpenseEntry)
                return new ExpensesInvioceItem((ExpenseEntry)entity, discount, taxable);
            throw new NotSupportedException();
        }

        protected override void ModifyGridRow(System.Data.DataRow modifiedDaraRow, InvoiceItem item)
        {
            IndependentInvoiceItem iItem = (IndependentInvoiceItem)item;

            // BeginEdit and EndEdit group the writes. Only display columns are rewritten, leaving
            // InvoiceItemID, EntityID and EntityType, which the lookups use, untouched.
            modifiedDaraRow.BeginEdit();
            modifiedDaraRow["UserName"] = iItem.ItemData.UserName;
            modifiedDaraRow["CustomerName"] = iItem.ItemData.CustomerName;
            modifiedDaraRow["ProjectName"] = iItem.ItemData.ProjectName;
            modifiedDaraRow["TaskName"] = iItem.ItemData.TaskName;

            modifiedDaraRow["EntryDate"] = iItem.Date;
            modifiedDaraRow["Description"] = iItem.Description;
            modifiedDaraRow["UnitCost"] = iItem.UnitCost;
            modifiedDaraRow["Quantity"] = iItem.Qty;
            modifiedDaraRow["Price"] = iItem.Price;
            modifiedDaraRow.EndEdit();
            // AcceptChanges marks the row unchanged, so the refresh is not left as a pending
            // modification in the table.
            modifiedDaraRow.AcceptChanges();
        }

        protected override System.Data.DataColumn[] CreateTableColumns()
        {
            // FindItemByGridDataRow, ModifyGridRow and the edit filters read and write these
            // column names, so a rename here must be matched there.
            return DBColumnHelper.CreateColumns(
                "InvoiceItemID Int32 , UserName String, EntityType Int32, CustomerName String, ProjectName String, TaskName String, EntryDate DateTime, Description String, UnitCost Decimal, Quantity Decimal, Price Decimal, ItemDataID Int32, EntityID Int32");
        }

        /// <summary>
        /// Signature shared by the current-row and all-rows handlers given to EditTextController.
        /// </summary>
        private delegate void UpdateTextItem(string newText);

        private void EditUserCellCurrentRow(string newText)
        {
            // With no selected row the edit is dropped. Otherwise the item's data is changed,
            // saved, and then the grid row is rewritten from the item.
            var row = GetSelectedDataRow();
            if (row != null)
            {
                var item = (IndependentInvoiceItem)FindItemByGridDataRow(row);
                item.ItemData.UserName = newText;
                item.UpdateItemInternalData();
                ModifyGridRow(row, item);
            }
        }

        private void EditUserCellAllRow(string newText)
        {
            var row = GetSelectedDataRow();
            if (row != null)
            {
                // Matches rows by the selected row's user name before any change, with single
                // quotes doubled to escape the name inside the filter literal. Select returns an
                // array, so rewriting rows in the loop doesn't alter the set being visited, and
                // the selected row is among them.
                System.Data.DataRow[] rows = DataSource.Tables[0].Select(string.Format("UserName = '{0}'", ((string)row["UserName"]).Replace("'", "''")));
                foreach (var rw in rows)
                {
                    var item = (IndependentInvoiceItem)FindItemByGridDataRow(rw);
                    item.ItemData.UserName = newText;
                    item.UpdateItemInternalData();
                    ModifyGridRow(rw, item);
                }
            }
        }

        private void EditProjectCellCurrentRow(string newText)
        {
            var row = GetSelectedDataRow();
            if (row != null)
            {
                var item = (IndependentInvoiceItem)FindItemByGridDataRow(row);
                item.ItemData.ProjectName = newText;
                item.UpdateItemInternalData();
                ModifyGridRow(row, item);
            }
        }

        private void EditProjectCellAllRow(string newText)
        {
            var row = GetSelectedDataRow();
            if (row != null)
            {
                // Same pattern as the user edit, keyed on the project name.
                System.Data.DataRow[] rows = DataSource.Tables[0].Select(string.Format("ProjectName = '{0}'", ((string)row["ProjectName"]).Replace("'", "''")));
                foreach (var rw in rows)
                {
                    var item = (IndependentInvoiceItem)FindItemByGridDataRow(rw);
                    item.ItemData.ProjectName = newText;
                    item.UpdateItemInternalData();
                    ModifyGridRow(rw, item);
                }
            }
        }

        private void EditTaskCellCurrentRow(string newText)
        {
            var row = GetSelectedDataRow();
            if (row != null)
            {
                var item = (IndependentInvoiceItem)FindItemByGridDataRow(row);
                item.ItemData.TaskName = newText;
                item.UpdateItemInternalData();
                ModifyGridRow(row, item);
            }
        }

        private void EditTaskCellAllRow(string newText)
        {
            var row = GetSelectedDataRow();
            if (row != null)
            {
                // Filters on project as well as task name, so a task of the same name in another
                // project is left unchanged.
                System.Data.DataRow[] rows = DataSource.Tables[0].Select(string.Format("ProjectName = '{0}' and TaskName = '{1}'", ((string)row["ProjectName"]).Replace("'", "''"), ((string)row["TaskName"]).Replace("'", "''")));
                foreach (var rw in rows)
                {
                    var item = (IndependentInvoiceItem)FindItemByGridDataRow(rw);
                    item.ItemData.TaskName = newText;
                    item.UpdateItemInternalData();
                    ModifyGridRow(rw, item);
                }
            }
        }

        protected override GridColumnInfo UserColumnCreator(System.Data.DataColumnCollection dataColumns)
        {
            var col = dataColumns["UserName"];
            var cell = new Cell(col);
            // Both handlers go to the controller; which one runs depends on whether the dialog
            // raises SaveCurrent or SaveAll.
            cell.AddController(new EditTextController(EditUserCellCurrentRow, EditUserCellAllRow));
            return CreateColumnInfo(col, cell);
        }

        protected override GridColumnInfo ProjectColumnCreator(System.Data.DataColumnCollection dataColumns)
        {
            var col = dataColumns["ProjectName"];
            var cell = new Cell(col);
            cell.AddController(new EditTextController(EditProjectCellCurrentRow, EditProjectCellAllRow));
            return CreateColumnInfo(col, cell);
        }

        protected override GridColumnInfo TaskColumnCreator(System.Data.DataColumnCollection dataColumns)
        {
            var col = dataColumns["TaskName"];
            var cell = new Cell(col);
            cell.AddController(new EditTextController(EditTaskCellCurrentRow, EditTaskCellAllRow));
            return CreateColumnInfo(col, cell);
        }

        protected override GridColumnInfo UnitCostColumnCreator(System.Data.DataColumnCollection dataColumns)
        {
            var col = dataColumns["UnitCost"];
            var cell = new Cell(col);
            // No controller is added, so unit cost cells never open the edit dialog.
            return CreateColumnInfo(col, cell);
        }

        /// <summary>
        /// Cell controller that opens a text dialog preloaded with the cell's value and routes the
        /// dialog's two save events to the handlers it was given.
        /// </summary>
        private class EditTextController : ControllerBase
        {
            private readonly TextFieldEditForm _editForm;
            private readonly UpdateTextItem _current;
            private readonly UpdateTextItem _all;

            public EditTextController(UpdateTextItem currentHandler, UpdateTextItem allHandler)
            {
                _current = currentHandler;
                _all = allHandler;
                // One dialog per controller is created and subscribed once here, then reused for
                // every edit, so handlers are not added again on each click.
                _editForm = new TextFieldEditForm();
                _editForm.SaveCurrent += editForm_SaveCurrent;
                _editForm.SaveAll += editForm_SaveAll;
            }

            private string GetCellValue(CellContext sender)
            {
                // The cell value is cast to string; a null value stays null.
                return (string)sender.Cell.Model.ValueModel.GetValue(sender);
            }

            public override void OnKeyDown(CellContext sender, System.Windows.Forms.KeyEventArgs e)
            {
                base.OnKeyDown(sender, e);

                // Opens the dialog only for Enter or F2, and only when the base controller left
                // the key unhandled.
                if (e.Handled == false && (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == System.Windows.Forms.Keys.F2))
                {
                    string val = GetCellValue(sender);
                    Action(val);
                }
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                base.OnClick(sender, e);
                // Every click opens the dialog, without the Handled check used for keys.
                Action(GetCellValue(sender));
            }

            private void Action(string text)
            {

                _editForm.EditedText = text;
                // The dialog is modal. The handlers receive the form's EditedText at the moment
                // the form raises SaveCurrent or SaveAll.
                _editForm.ShowDialog();
            }

            private void editForm_SaveAll(object sender, EventArgs e)
            {
                _all(_editForm.EditedText);
            }

            private void editForm_SaveCurrent(object sender, EventArgs e)
            {
                _current(_editForm.EditedText);
            }
        }
    }
}
