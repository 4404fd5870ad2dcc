/*
 * Shows a list of invoice items in a SourceGrid data grid by copying each item into a row of a
 * DataTable named "GridItems" and binding that table's default view to the grid. ShowItems copies
 * the item list, rebuilds the DataSet and then creates the editors and nine columns in a fixed
 * order, each built by a creator method; subclasses supply the User, Project, Task and UnitCost
 * cells, the table columns and the item lookups. An edit is saved when focus leaves a modified
 * row: the subclass finds the matching item, the item takes the row's values, InvoiceService saves
 * it and the row is rewritten. InsertItem and DeleteItem keep the item list and the table in step,
 * and any change in the bound view sets HasChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.DataGrid;
using SourceGrid3.Cells.Editors;
using SourceGrid3;
using ALBEZO.Controls.Grid;
using Rensatix.Windows.UI.Framework;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Security;
using System.Data;
using ALBEZO.Localization;
using ALBEZO.Modules.Invoices.Controls;

namespace ALBEZO.Modules.Invoices
{
    public abstract class ItemPresenter : System.Windows.Forms.Control
    {
        /// <summary>
        /// Names the one table in the DataSet; ConvertToGridDataSet creates it under this name and
        /// InsertItem and DeleteItem look it up by the same name.
        /// </summary>
        protected static readonly string GRID_ITEMS_TABLE_NAME = "GridItems";
        /// <summary>
        /// Lets CreateColumn accept any of the column creator methods, both the virtual ones here
        /// and the abstract ones from subclasses.
        /// </summary>
        private delegate GridColumnInfo ColumnCreater(DataColumnCollection dataColumns);

        /// <summary>
        /// Null until ShowItems or the InvoiceItems setter runs, so InsertItem and DeleteItem must
        /// not be called before one of them.
        /// </summary>
        private List<InvoiceItem> _items = null;
        private DataSet _ds = null;
        protected BaseGrid _grid = null;
        /// <summary>
        /// Choices for the item-type combo box, filled in the constructor in the order TimeEntry,
        /// ExpenseEntry, None.
        /// </summary>
        private List<EntityType> _itemTypes;
        /// <summary>
        /// Read only when editors and cells are built during ShowItems, so a new value takes effect
        /// on the next ShowItems call.
        /// </summary>
        private bool _editable = false;
        private bool _hasChanged = false;
        private Customer _currentCustomer = null;

        /// <summary>
        /// Editors are created anew on every bind by InitializeGridColumns and then handed to cells
        /// by the column creators, so they must exist before CreateColumns runs.
        /// </summary>
        ComboBox cb_ItemType;
        TextBoxNumeric txt_UnitCost;
        TextBoxNumeric txt_Quantity;
        TextBoxNumeric txt_Price;

        /// <summary>
        /// The same strings name the settings in DefaultView and become each column's Tag in
        /// CreateColumns, so the two uses must stay identical.
        /// </summary>
        readonly string DateColumnTag = "Date";
        readonly string UserColumnTag = "User";
        readonly string ItemColumnTag = "Item";
        readonly string ProjectColumnTag = "Project";
        readonly string TaskColumnTag = "Task";
        readonly string DescriptionColumnTag = "Description";
        readonly string UnitCostColumnTag = "UnitCost";
        readonly string QtyColumnTag = "Qty";
        readonly string PriceColumnTag = "Price";

        /// <summary>
        /// Must return the item the row was built from; Selection_FocusRowLeaving and DeleteItem
        /// use the result without a null check.
        /// </summary>
        protected abstract InvoiceItem FindItemByGridDataRow(DataRow dr);
        public abstract void AddItemByEntity(decimal discount, bool taxable, Entity entity);
        public abstract void UpdateItemByValue(object value);
        protected abstract void ModifyGridRow(DataRow modifiedDaraRow, InvoiceItem item);
        /// <summary>
        /// Rows are added from InvoiceItem.ToObjectArray by position, so these columns must follow
        /// that array's order and must include EntryDate, EntityType, Description, Quantity and
        /// Price, which the creators here read by name.
        /// </summary>
        protected abstract DataColumn[] CreateTableColumns();
        protected abstract GridColumnInfo UserColumnCreator(DataColumnCollection dataColumns);
        protected abstract GridColumnInfo ProjectColumnCreator(DataColumnCollection dataColumns);
        protected abstract GridColumnInfo TaskColumnCreator(DataColumnCollection dataColumns);
        protected abstract GridColumnInfo UnitCostColumnCreator(DataColumnCollection dataColumns);

        /// <summary>
        /// This class assume that the grid has correct column settings... this column settings are delevoped according to current user role.
        /// </summary>
        /// <param name="grid"></param>
        protected ItemPresenter(BaseGrid grid)
        {
            // The focus handler is hooked up once here, before any data is bound, and stays
            // attached to this grid across later ShowItems calls.
            _grid = grid;
            _grid.Selection.FocusRowLeaving += new RowCancelEventHandler(Selection_FocusRowLeaving);
            _grid.DefaultColumnSettings = DefaultView;
            _itemTypes = new List<EntityType>();
            _itemTypes.Add(EntityType.TimeEntry);
            _itemTypes.Add(EntityType.ExpenseEntry);
            _itemTypes.Add(EntityType.None);

        }

        static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ItemPresenter), name);
        }

        public DataRow GetSelectedDataRow()
        {
            // Only the first selected row is used; with no selection the caller gets null.
            if (_grid.SelectedDataRows.Length > 0)
                return _grid.SelectedDataRows[0].Row;

            return null;
        }

        void Selection_FocusRowLeaving(object sender, RowCancelEventArgs e)
        {
            // A row index of -1 is skipped; otherwise the row examined is the selected data row,
            // not the row at e.Row.
            if (e.Row != -1)
            {
                DataRow dr = GetSelectedDataRow();
                // Rows loaded by ShowItems start as Unchanged, so only rows edited since then are
                // saved; rows added by InsertItem have the state Added and are passed over.
                if (dr != null && dr.RowState == DataRowState.Modified)
                {
                    InvoiceItem item = FindItemByGridDataRow(dr);
                    item.AssignValueFromGridDataRow(dr);
                    // The item already holds the edited values even when UpdateItem returns false;
                    // only on success does ModifyGridRow rewrite the row from the item.
                    if (InvoiceService.UpdateItem(item))
                    {
                        ModifyGridRow(dr, item);
                    }
                }
            }

        }

        public Customer Customer
        {
            get
            {
                return _currentCustomer;
            }
            set
            {
                _currentCustomer = value;
            }
        }

        public List<InvoiceItem> InvoiceItems
        {
            get
            {
                return _items;
            }
            // Copies the list, so later adds or removes on the caller's list do not reach _items,
            // though the items themselves are shared; a null value throws ArgumentNullException.
            set
            {
                _items = new List<InvoiceItem>(value);
            }
        }

        protected DataSet DataSource
        {
            get
            {
                return _ds;
            }
        }

        /// <summary>
        /// Each entity gets the same discount and taxable flag; how each becomes an item is left to
        /// AddItemByEntity.
        /// </summary>
        public void AddItemRange(decimal discount, bool taxable, EntityCollection entities)
        {
            foreach (Entity _ent in entities)
                AddItemByEntity(discount, taxable, _ent);
        }

        /// <summary>
        /// Adds the item to the list and its values to the table together, so both stay the same
        /// length; the new row also raises ListChanged and so sets HasChanged.
        /// </summary>
        protected void InsertItem(InvoiceItem item)
        {
            _items.Add(item);
            _ds.Tables[GRID_ITEMS_TABLE_NAME].Rows.Add(item.ToObjectArray());
        }

        /// <summary>
        /// Returns false and changes nothing when no row is selected; otherwise the item and its
        /// row are removed at once, not marked as deleted.
        /// </summary>
        public bool DeleteItem()
        {
            DataRow dr = GetSelectedDataRow();
            if (dr != null)
            {
                InvoiceItem item = FindItemByGridDataRow(dr);
                _items.Remove(item);
                _ds.Tables[GRID_ITEMS_TABLE_NAME].Rows.Remove(dr);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds new editor objects on each call. The false given to the combo box's EnableEdit
        /// here is later replaced by ItemTypeColumnCreator, which sets EnableEdit on this same
        /// object to Editable.
        /// </summary>
        private void InitializeGridColumns()
        {
            cb_ItemType = new ComboBox(typeof(EntityType), _itemTypes, false, false);

            cb_ItemType.AllowNull = false;
            cb_ItemType.Control.ReadOnlyTextBox = true;
            cb_ItemType.EnableEdit = false;
            cb_ItemType.NullDisplayString = "";

            txt_UnitCost = new TextBoxNumeric(typeof(decimal));
            txt_UnitCost.EnableEdit = Editable;

            txt_Quantity = new TextBoxNumeric(typeof(decimal));
            txt_Quantity.EnableEdit = Editable;

            txt_Price = new TextBoxNumeric(typeof(decimal));
            txt_Price.EnableEdit = Editable;
        }

        public virtual void ShowItems()
        {
            // Passes the current list back through the overload below, which copies it into a new
            // list and rebuilds the grid from it.
            ShowItems(_items);
        }
        public virtual void ShowItems(List<InvoiceItem> items)
        {
            // Order matters: the list is copied first, the table is built from the items, and
            // binding last creates the columns that read _ds.
            InvoiceItems = items;

            _ds = ConvertToGridDataSet(items);

            BindDataSetToGrid(_ds);
        }

        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; }
        }

        public bool HasChanged
        {
            get { return _hasChanged; }
            private set { _hasChanged = value; }
        }

        private DataSet ConvertToGridDataSet(List<InvoiceItem> items)
        {
            DataTable dtInvoice = new DataTable(GRID_ITEMS_TABLE_NAME);
            dtInvoice.Columns.AddRange(CreateTableColumns());

            foreach (InvoiceItem item in items)
            {
                dtInvoice.Rows.Add(item.ToObjectArray());
            }
            // Marks every loaded row Unchanged, so only later edits reach the Modified state that
            // triggers saving in Selection_FocusRowLeaving.
            dtInvoice.AcceptChanges();
            return new DataSet() { Tables = { dtInvoice } };
        }

        private void BindDataSetToGrid(DataSet ds)
        {
            // Editors must exist before CreateColumns, because the column creators assign them to
            // cells.
            InitializeGridColumns();
            CreateColumns(_grid.Columns, _ds.Tables[0].Columns);
            _grid.DataSource = ds.Tables[0].DefaultView;
            // Stops the grid from adding rows on its own; new rows come only through InsertItem.
            _grid.DataSource.AllowNew = false;
            _grid.DataSource.ListChanged += new ListChangedEventHandler(DataSource_ListChanged);
        }

        /// <summary>
        /// Fires for edits, adds and removes in the bound view; HasChanged is set to true here and
        /// nothing in this class sets it back.
        /// </summary>
        void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            HasChanged = true;
        }

        protected virtual GridColumnInfo DateColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn dcEntryDate = dataColumns["EntryDate"];
            ICellVirtual commentCell = new Cell(dcEntryDate);
            // The short date pattern of the current culture, for example 3/14 of a year rendered
            // as a date without time.
            commentCell.Format = "{0:d}";
            commentCell.Editor = new DateTimePicker();
            // The date picker opens when the cell gets focus and accepts input only when Editable
            // was true at bind time.
            commentCell.Editor.EditableMode = EditableMode.Focus;
            commentCell.Editor.EnableEdit = Editable;
            return CreateColumnInfo(dcEntryDate, commentCell);
        }

        protected virtual GridColumnInfo ItemTypeColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn dcType = dataColumns["EntityType"];
            ICellVirtual firstCell = new ItemTypeCell(dcType);
            SourceGrid3.Cells.Views.Cell firstView = new SourceGrid3.Cells.Views.Cell();

            firstCell.View = firstView;
            firstCell.Editor = cb_ItemType;
            firstCell.Editor.EditableMode = EditableMode.Focus;
            firstCell.Editor.EnableEdit = Editable;

            return CreateColumnInfo(dcType, firstCell);
        }

        protected virtual GridColumnInfo DescriptionColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn dcDescription = dataColumns["Description"];
            ICellVirtual commentCell = new Cell(dcDescription);
            // The description cell has no editor; clicks are handled by this controller, which
            // receives the Editable flag.
            CellClickEvent clickEvent = new CellClickEvent(Editable);
            commentCell.AddController(clickEvent);
            return CreateColumnInfo(dcDescription, commentCell);
        }

        protected virtual  GridColumnInfo QtyColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn dcQty = dataColumns["Quantity"];
            ICellVirtual commentCell = new Cell(dcQty);
            // Uses the editor made in InitializeGridColumns, whose EnableEdit was already set from
            // Editable.
            commentCell.Editor = txt_Quantity;

            return CreateColumnInfo(dcQty, commentCell);
        }

        protected virtual GridColumnInfo PriceColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn dcPrice = dataColumns["Price"];
            ICellVirtual commentCell = new Cell(dcPrice);
            commentCell.Editor = txt_Price;

            return CreateColumnInfo(dcPrice, commentCell);
        }

        protected GridColumnInfo CreateColumnInfo(DataColumn dataColumn, ICellVirtual dataCell)
        {
            GridColumnInfo result = new GridColumnInfo();
            result.DataCell = dataCell;
            result.DataColumn = dataColumn;
            return result;
        }

        /// <summary>
        /// Runs the creator to get the data column and cell, then wraps them in a grid column with
        /// the given caption and alternate row color.
        /// </summary>
        private DataGridColumnAlternate CreateColumn(string columnCaption, DataGrid grid, DataColumnCollection dataColumns, Color alternateColor, ColumnCreater columnCreator)
        {
            GridColumnInfo info = columnCreator(dataColumns);
            return new DataGridColumnAlternate(grid, info.DataColumn, columnCaption, info.DataCell, alternateColor);
        }


        private List<ColumnSettings> DefaultView
        {
            // Nine settings in the same order as the columns added by CreateColumns, each limited
            // to the Administrator role and the two listed versions; widths are 100, Description
            // 200, and UnitCost, Qty and Price 50.
            get
            {
                var result = new List<ColumnSettings>();
                result.Add(new ColumnSettings(DateColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 100));
                result.Add(new ColumnSettings(UserColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 100));
                result.Add(new ColumnSettings(ItemColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 100));
                result.Add(new ColumnSettings(ProjectColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 100));
                result.Add(new ColumnSettings(TaskColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 100));
                result.Add(new ColumnSettings(DescriptionColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 200));
                result.Add(new ColumnSettings(UnitCostColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 50));
                result.Add(new ColumnSettings(QtyColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 50));
                result.Add(new ColumnSettings(PriceColumnTag, true, true, new Roles[] { Roles.Administrator }, new Versions[] { Versions.AT, Versions.BillPro }, 50));

                return result;
            }
        }

        public void LoadGridLayoutFromXml(string xml)
        {
            // Passes straight to the grid, which owns the layout format.
            _grid.LoadGridLayoutFromXml(xml);
        }

        public string SaveGridLayoutToXml()
        {
            return _grid.SaveGridLayoutToXml();
        }

        protected void CreateColumns(DataGridColumns columns, DataColumnCollection dataColumns)
        {
            // Columns are added between StartColumnsAdding and EndColumnsAdding, each appended at
            // the end in the order Date, User, Item, Project, Task, Description, UnitCost, Qty,
            // Price.
            _grid.StartColumnsAdding();

            // A light grey passed to every column as its alternate row color.
            var backColor = Color.FromArgb(242, 242, 242);
            SourceGrid3.Cells.Editors.TextBox textBoxEditor = new TextBox(typeof(string));
            textBoxEditor.Control.Multiline = true;

            DataGridColumnAlternate newColumn = CreateColumn(GetString("DateColumnName"), columns.Grid, dataColumns, backColor, DateColumnCreator);
            newColumn.Tag = DateColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("UserColumnName"), columns.Grid, dataColumns, backColor, UserColumnCreator);
            newColumn.Tag = UserColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("ItemColumnName"), columns.Grid, dataColumns, backColor, ItemTypeColumnCreator);
            newColumn.Tag = ItemColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("ProjectColumnName"), columns.Grid, dataColumns, backColor, ProjectColumnCreator);
            newColumn.Tag = ProjectColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("TaskColumnName"), columns.Grid, dataColumns, backColor, TaskColumnCreator);
            newColumn.Tag = TaskColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("DescriptionColumnName"), columns.Grid, dataColumns, backColor, DescriptionColumnCreator);
            newColumn.Tag = DescriptionColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("UnitCostColumnName"), columns.Grid, dataColumns, backColor, UnitCostColumnCreator);
            // Replaces whatever editor the subclass's UnitCostColumnCreator set, so unit cost
            // always uses txt_UnitCost.
            newColumn.DataCell.Editor = txt_UnitCost;
            newColumn.Tag = UnitCostColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("QtyColumnName"), columns.Grid, dataColumns, backColor, QtyColumnCreator);
            newColumn.Tag = QtyColumnTag;
            columns.Insert(columns.Count, newColumn);

            newColumn = CreateColumn(GetString("PriceColumnName"), columns.Grid, dataColumns, backColor, PriceColumnCreator);
            newColumn.Tag = PriceColumnTag;
            columns.Insert(columns.Count, newColumn);


            // Runs after every column has its Tag, so the settings keyed by those tags can be
            // applied to all nine columns.
            _grid.RefreshColumnSettings();

            _grid.EndColumnsAdding();
        }
    }}
