/*
 * Shows an invoice's line items in a SourceGrid3 grid passed in by the caller, and turns the grid
 * rows back into ItemView objects. ShowItems converts a list into a DataTable whose Price column
 * is a computed expression, rebuilds the grid columns and binds the table's default view;
 * ItemViews reads the rows back in view order. The item-name column is edited through a combo box
 * whose choices are rebuilt each time it drops down, and picking a choice overwrites the whole
 * row. Plus and minus button columns insert or delete rows, and every list change is passed on
 * through ItemViewListChanged. ShowItems must run before ItemViews, deletion or insertion, since
 * they all use the table it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using ALBEZO.DataFacade;
using ALBEZO.Localization;
using ALBEZO.Modules.Controls;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Editors;
using ALBEZO.Reports.Common;
using DevAge.ComponentModel;
using DevAge.ComponentModel.Validator;
using DevAge.Drawing;
using DevAge.Windows.Forms;
using ALBEZO.Controls.Grid;
using ALBEZO.Common;
using ALBEZO.Modules.Forms;

namespace ALBEZO.Modules.Invoices
{
    public partial class ItemViewPresenter : Control
    {

        private BaseGrid _dataGrid;
        /// <summary>
        /// The table behind the grid, replaced on every ShowItems call and every row insertion; it
        /// is null until ShowItems first runs.
        /// </summary>
        private DataTable _sourceTable;
        private List<ItemView> _itemViews;
        private readonly string GRID_ITEMS_TABLE_NAME = "ItemViewTable";

        #region Constructor
        /// <summary>
        /// The editors are created before the grid is stored because CreateColumns later attaches
        /// them to the columns. The column settings come from DefaultView, whose tags must match
        /// the Tag values set in CreateColumns.
        /// </summary>
        public ItemViewPresenter(BaseGrid grid)
        {
            InitializeComponent();
            InitializeGridColumns();
            _dataGrid = grid;
            _dataGrid.DefaultColumnSettings = this.DefaultView;
            _dataGrid.VisibleSelectionColumn = false;
            _itemViews = new List<ItemView>();
        }
        #endregion

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ItemViewPresenter), name);
        }

        #region Properties
        /// <summary>
        /// Each read rebuilds the list from the grid rows and also replaces the cached _itemViews,
        /// so it reflects unsaved grid edits. The setter only stores the list and does not rebind
        /// the grid; call ShowItems for that.
        /// </summary>
        public List<ItemView> ItemViews
        {

            get
            {
                _itemViews = GetItemViewFromGrid();
                return _itemViews;
            }

            set { _itemViews = value; }
        }
        private List<ItemView> _customItemViews = null;
        public List<ItemView> CustomItemViews
        {
            get
            {

                // Loaded from CustomItemService once and cached. Items created through "Add New"
                // are appended to this cache, so they stay available without a reload.
                if (_customItemViews == null)
                {
                    _customItemViews = new List<ItemView>();
                    ItemView iv;
                    foreach (CustomItem customItem in CustomItemService.LoadItems())
                    {
                        iv = CustomItemToItemView(customItem);
                        _customItemViews.Add(iv);
                    }
                }
                return _customItemViews;
            }
        }
        #endregion

        /// <summary>
        /// Custom items carry no stored id or invoice, so the id, invoice id, discount and ordinal
        /// are all zero and the item is marked as added manually.
        /// </summary>
        public static ItemView CustomItemToItemView(CustomItem customItem)
        {
            return new ItemView(0, 0, TypeAdded.Manual, customItem.ItemName, customItem.Description, customItem.Cost,
                customItem.Qty, 0, customItem.Taxable, 0);
        }

        #region Initialize Grid Columns
        private ItemViewNameComboBox cb_ItemType;
        private TextBoxNumeric txt_UnitCost;
        private TextBoxNumeric txt_Quantity;
        private TextBoxNumeric txt_Price;
        private TextBoxNumeric txt_Discount;

        private void InitializeGridColumns()
        {
            // Double-click starts editing, and the read-only text box means a value can only be
            // picked from the list or created through the "Add New" entry.
            cb_ItemType = new ItemViewNameComboBox(typeof(string), true);
            cb_ItemType.AddNewString = "Add New";
            cb_ItemType.AllowNull = true;
            cb_ItemType.Control.ReadOnlyTextBox = true;
            cb_ItemType.EnableEdit = true;
            cb_ItemType.EditableMode = EditableMode.DoubleClick;

            cb_ItemType.Control.DropDownOpen += new EventHandler(Control_DropDownOpen);
            cb_ItemType.Control.ItemChanged += new EventHandler<ItemViewChangedEventArgs>(Control_ItemChanged);
            cb_ItemType.Control.AddNewSelected += new EventHandler(Control_AddNewSelected);

            txt_UnitCost = new TextBoxNumeric(typeof(decimal));
            txt_UnitCost.EnableEdit = true;
            txt_UnitCost.ConvertingObjectToValue += new ConvertingObjectEventHandler(txt_UnitCost_ConvertingObjectToValue);

            txt_Quantity = new TextBoxNumeric(typeof(decimal));
            txt_Quantity.EnableEdit = true;
            // Quantity shares the unit-cost handler, so both columns round typed decimals the same
            // way.
            txt_Quantity.ConvertingObjectToValue += new ConvertingObjectEventHandler(txt_UnitCost_ConvertingObjectToValue);

            // Price is not editable because BindDataSetToGrid turns its column into a computed
            // expression.
            txt_Price = new TextBoxNumeric(typeof(decimal));
            txt_Price.EnableEdit = false;

            txt_Discount = new TextBoxNumeric(typeof(decimal));
            txt_Discount.EnableEdit = true;
        }

        /// <summary>
        /// Rounds typed decimal values through BillingInfo.RoundAmount before they reach the cell.
        /// Values of any other type pass through unchanged.
        /// </summary>
        private void txt_UnitCost_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if(e.Value is decimal)
            {
                e.Value = BillingInfo.RoundAmount((decimal)e.Value);
            }
        }

        /// <summary>
        /// When the dialog returns OK, the new item goes into the custom-item cache and into the
        /// combo's current choices, and is then selected. Selecting it raises ItemChanged, which
        /// writes it into the row. Any other dialog result changes nothing.
        /// </summary>
        void Control_AddNewSelected(object sender, EventArgs e)
        {
            CustomItemForm form = new CustomItemForm();
            DialogResult dr = form.ShowDialog();
            if (dr == DialogResult.OK)
            {
                ItemView item = CustomItemToItemView(form.CustomItem);
                CustomItemViews.Add(item);
                ((List<ItemView>)cb_ItemType.StandardValues).Add(item);
                cb_ItemType.Control.Value = item;

            }
        }

        /// <summary>
        /// The chosen item takes the current row's ItemID, so the row keeps its identity while
        /// every other value is replaced. The array has no Price entry because that column is
        /// computed.
        /// </summary>
        void Control_ItemChanged(object sender, ItemViewChangedEventArgs e)
        {
            e.ItemView.Id = (int)GetSelectedDataRow()["ItemID"];
            _dataGrid.SelectedDataRows[0].Row.ItemArray = ItemToObjectArray(e.ItemView);
        }

        /// <summary>
        /// Rebuilds the combo's choices on every open: first the stored item for the selected row's
        /// ItemID, but only when one is found with a non-empty name, then all cached custom items.
        /// With no selected row it only shows a message box.
        /// </summary>
        void Control_DropDownOpen(object sender, EventArgs e)
        {
            DataRow sdr = GetSelectedDataRow();
            if (sdr != null)
            {
                ItemView invoiceItem = InvoiceService.GetItemViewById((int)sdr["ItemID"]);

                List<ItemView> lst = new List<ItemView>();
                if (invoiceItem != null && invoiceItem.EntityName.CompareTo(string.Empty) != 0)
                {
                    lst.Add(invoiceItem);
                }
                lst.AddRange(CustomItemViews);
                ((ComboBoxTyped)sender).Validator.StandardValues = lst;


            }
            else
            {
                MessageBox.Show("no selected rows");
            }
        }

        #endregion

        #region Grid filling

        /// <summary>
        /// Walks the default view, so the result follows the grid's order. OrdinalNumber is
        /// renumbered from that order; for example, rows A, B and C with B deleted give A ordinal 0
        /// and C ordinal 1.
        /// </summary>
        private List<ItemView> GetItemViewFromGrid()
        {
            List<ItemView> items = new List<ItemView>();
            DataRow row;
            ItemView newType;
            foreach (DataRowView drv in _sourceTable.DefaultView)
            {
                row = drv.Row;
                if (row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted)
                {
                    newType = ConvertItemViewFromDataRow(row);
                    newType.OrdinalNumber = items.Count;
                    items.Add(newType);
                }
            }
            return items;
        }

        /// <summary>
        /// ItemID and InvoiceID turn DBNull into null. Every other column is cast directly, so it
        /// must hold a non-null value of the expected type.
        /// </summary>
        private ItemView ConvertItemViewFromDataRow(DataRow dr)
        {
            int? itemId = null;
            if (dr["ItemID"] != DBNull.Value)
                itemId = (int)dr["ItemID"];

            int? invoiceID = null;
            if (dr["InvoiceID"] != DBNull.Value)
                invoiceID = (int)dr["InvoiceID"];
            ItemView item = new ItemView(itemId, invoiceID, (TypeAdded)dr["TypeAdded"], (string)dr["ItemName"],
                                                 (string)dr["Description"], (decimal)dr["UnitCost"], (decimal)dr["Qty"], (decimal)dr["Discount"], (bool)dr["Taxable"], (int)dr["OrdinalNumber"]);
            return item;
        }

        #region UpdateDiscountForSource
        /// <summary>
        /// Sets the discount on every item in _itemViews, which is the list last shown, set or read
        /// through ItemViews, not necessarily the current grid contents. It then rebinds the grid
        /// so the Price column recalculates.
        /// </summary>
        public void UpdateDiscountForSource(decimal discountValue)
        {
            _itemViews.ForEach(item => item.Discount = discountValue);
            ShowItems(_itemViews);
        }
        #endregion

        /// <summary>
        /// An empty list gets a blank manual row so the grid always has at least one line. The
        /// blank row is added to the caller's own list, since that list is kept as _itemViews.
        /// </summary>
        public void ShowItems(List<ItemView> items)
        {
            _itemViews = items;
            if (_itemViews.Count == 0)
                _itemViews.Add(new ItemView(null, null,
                  TypeAdded.Manual, string.Empty, string.Empty, 0, 0, 0, true, 0));

            _sourceTable = ConvertToGridDataTable(items);
            BindDataSetToGrid(_sourceTable);
        }

     
        /// <summary>
        /// The Price expression is set again on every bind because each bind may use a new table.
        /// Discount is a percentage: Qty 2, UnitCost 10 and Discount 15 give 20 - (20 * 15 / 100) =
        /// 17.
        /// </summary>
        private void BindDataSetToGrid(DataTable dt)
        {
          
            CreateColumns(_dataGrid.Columns, dt.Columns);


            dt.Columns["Price"].Expression =
                "(Qty * UnitCost) - ((Qty * UnitCost * Discount)/100)";
            _dataGrid.DataSource = dt.DefaultView;
            // New rows cannot be added through the grid itself, so the plus button column is the
            // only way to insert a line.
            _dataGrid.DataSource.AllowNew = false;
            _dataGrid.DataSource.ListChanged += new ListChangedEventHandler(DataSource_ListChanged);

        }


        public delegate void ItemViewListChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised for every change in the bound view, including edits, insertions and removals.
        /// </summary>
        public event ItemViewListChangedEventHandler ItemViewListChanged;

        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (ItemViewListChanged != null)
                ItemViewListChanged(this, EventArgs.Empty);
        }

        private DataTable ConvertToGridDataTable(List<ItemView> items)
        {
            DataTable dt = new DataTable(GRID_ITEMS_TABLE_NAME);


            // The column order must match the order of values in ItemToObjectArray; Price is last
            // and takes no value because it is computed.
            dt.Columns.AddRange(DBColumnHelper.CreateColumns(@"ItemID Int32, InvoiceID Int32, TypeAdded Int32, ItemName String, Description String, Qty Decimal, UnitCost Decimal, Discount Decimal, Taxable Boolean, OrdinalNumber Int32, Price Decimal"));

            // ItemID defaults to 0 so rows hold an int there, which the (int) casts in the
            // dropdown and item-changed handlers need.
            dt.Columns["ItemID"].DefaultValue = 0;

            foreach (ItemView item in items)
            {
                dt.Rows.Add(ItemToObjectArray(item));
            }

            // Marks the loaded rows as unchanged, so later row states reflect only user edits.
            dt.AcceptChanges();
            return dt;
        }

        private object[] ItemToObjectArray(ItemView item)
        {
            // Quantity and unit cost are rounded on the way into the table, but the discount is
            // stored as given.
            return new object[]
                       {
                           item.Id,
                           item.InvoiceID,
                           item.TypeAdded,
                           item.EntityName,
                           item.Description,
                           BillingInfo.RoundAmount(item.Qty),
                           BillingInfo.RoundAmount(item.UnitCost),
                           item.Discount,
                           item.Taxable,
                           item.OrdinalNumber
                       };
        }
        #endregion

        #region GridDefaultView

       /// <summary>
       /// Tags that link each ColumnSettings entry in DefaultView to the grid column carrying the
       /// same Tag in CreateColumns.
       /// </summary>
       readonly string ItemColumnTag= "Item",
                                DescriptionColumnTag ="Description",
                                QuantityColumnTag="Quantity",
                                UnitCostColumnTag="UnitCost",
                                PriceColumnTag="Price",
                                TaxableColumnTag="Taxable";
        /// <summary>
        /// A new list is built on each read. The last argument of each entry is the column width:
        /// 70 for the item, 425 for the description and 75 for the others.
        /// </summary>
        private List<ColumnSettings> DefaultView
        {
            get{
                var resultSettingList = new List<ColumnSettings>();
                resultSettingList.Add(new ColumnSettings(ItemColumnTag, true, true, new[] {Roles.Admin}, 
                    new[] {Versions.Desktop, Versions.Lite}, 70));

                resultSettingList.Add(new ColumnSettings(DescriptionColumnTag, true, true, new[] { Roles.Admin },
                    new[] { Versions.Desktop, Versions.Lite }, 425));

                resultSettingList.Add(new ColumnSettings(QuantityColumnTag, true, true, new[] { Roles.Admin },
                    new[] { Versions.Desktop, Versions.Lite }, 75));

                resultSettingList.Add(new ColumnSettings(UnitCostColumnTag, true, true, new[] { Roles.Admin },
                    new[] { Versions.Desktop, Versions.Lite }, 75));

                resultSettingList.Add(new ColumnSettings(PriceColumnTag, true, true, new[] { Roles.Admin },
                    new[] { Versions.Desktop, Versions.Lite }, 75));

                resultSettingList.Add(new ColumnSettings(TaxableColumnTag, true, true, new[] { Roles.Admin },
                    new[] { Versions.Desktop, Versions.Lite }, 75));

                return resultSettingList;
            }
        }

        #endregion
        #region Grid Layout
        /// <summary>
        /// Load layout from xml
        /// </summary>
        public void LoadGridLayoutFromXml(string xml)
        {
            _dataGrid.LoadGridLayoutFromXml(xml);

        }

        public string SaveGridLayoutToXml()
        {
            return _dataGrid.SaveGridLayoutToXml();
        }
        /// <summary>
        /// Builds the columns in a fixed order: the plus button, the minus button, then item name,
        /// description, quantity, unit cost, price and taxable. Escape is sent to the grid before
        /// the columns are replaced. Each column is appended at the current end of the collection.
        /// </summary>
        private void CreateColumns(DataGridColumns columns, DataColumnCollection dataColumns)
        {
            // Create the columns
            _dataGrid.ProcessSpecialGridKey(new KeyEventArgs(Keys.Escape));
            _dataGrid.StartColumnsAdding();

            DataColumn dc;
            DataGridColumnAlternate dvc;
            ICellVirtual editor;

            // A light grey passed to every data column as its alternate row color.
            Color rowColor = Color.FromArgb(242, 242, 242);
            //first item
            SourceGrid3.Cells.Real.Button addRowUnderButton = new SourceGrid3.Cells.Real.Button(null);
            addRowUnderButton.Image = _imageList.Images["plus.png"];
            addRowUnderButton.View.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            // The button column has no data column, so its cell only triggers the attached
            // controller.
            DataGridColumn tempDataGridColumn = new DataGridColumn(_dataGrid, null, new DataGridHeader(), addRowUnderButton);
            AddUnderRowClick aucontroller = new AddUnderRowClick();
            aucontroller.AddRowUnderCurrentRow += new AddUnderRowClick.AddRowUnderCurrentRowEventHandler(controller_AddRowUnderCurrentRow);
            tempDataGridColumn.DataCell.Controller.AddController(aucontroller);
            tempDataGridColumn.Width = 20;
            columns.Insert(columns.Count, tempDataGridColumn);


            //second item
            SourceGrid3.Cells.Real.Button deleteButton = new SourceGrid3.Cells.Real.Button(null);
            deleteButton.Image = _imageList.Images["minus.png"];
            deleteButton.View.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            tempDataGridColumn = new DataGridColumn(_dataGrid, null, new DataGridHeader(), deleteButton);
            DeleteCurrentRowClick deleteController = new DeleteCurrentRowClick();
            deleteController.DeleteCurrentRow += new DeleteCurrentRowClick.DeleteCurrentRowEventHandler(deleteController_DeleteCurrentRow);
            tempDataGridColumn.DataCell.Controller.AddController(deleteController);
            tempDataGridColumn.Width = 20;
            columns.Insert(columns.Count, tempDataGridColumn);


            dc = dataColumns["ItemName"];
            editor = new SourceGrid3.Cells.DataGrid.Cell(dc);
            editor.Editor = cb_ItemType;
            dvc = new DataGridColumnAlternate(_dataGrid, dc, GetString("ItemColumnName"), editor, rowColor);
            dvc.Tag = ItemColumnTag;
            columns.Insert(columns.Count, dvc);

            // The description cell uses the default editor plus a CellClickEvent controller.
            dc = dataColumns["Description"];
            editor = new SourceGrid3.Cells.DataGrid.Cell(dc);
            editor.AddController(new CellClickEvent());
            dvc = new DataGridColumnAlternate(_dataGrid, dc, GetString("DescriptionColumnName"), editor, rowColor);
            dvc.Tag = DescriptionColumnTag;
            columns.Insert(columns.Count, dvc);

         
            dc = dataColumns["Qty"];
            editor = new SourceGrid3.Cells.DataGrid.Cell(dc);
            editor.Editor = txt_Quantity;
            dvc = new DataGridColumnAlternate(_dataGrid, dc, GetString("QuantityColumnName"), editor, rowColor);
            dvc.Tag = QuantityColumnTag;
            columns.Insert(columns.Count, dvc);

            dc = dataColumns["UnitCost"];
            editor = new SourceGrid3.Cells.DataGrid.Cell(dc);
            editor.Editor = txt_UnitCost;
            dvc = new DataGridColumnAlternate(_dataGrid, dc, GetString("UnitCostColumnName"), editor, rowColor);
            dvc.Tag = UnitCostColumnTag;
            columns.Insert(columns.Count, dvc);

            dc = dataColumns["Price"];
            editor = new SourceGrid3.Cells.DataGrid.Cell(dc);
            // Price has no editor and is shown with two decimals.
            editor.Format = "{0:F02}";
            dvc = new DataGridColumnAlternate(_dataGrid, dc, GetString("PriceColumnName"), editor, rowColor);
            dvc.Tag = PriceColumnTag;
            columns.Insert(columns.Count, dvc);

            dc = dataColumns["Taxable"];
            editor = new SourceGrid3.Cells.DataGrid.CheckBox(dc);
            dvc = new DataGridColumnAlternate(_dataGrid, dc, GetString("TaxableColumnName"), editor, rowColor);
            dvc.Tag = TaxableColumnTag;
            columns.Insert(columns.Count, dvc);

            _dataGrid.RefreshColumnSettings();
            _dataGrid.EndColumnsAdding();
        }


        /// <summary>
        /// Refuses to delete when the view holds only one row, so an invoice always keeps at least
        /// one line. Otherwise, after confirmation, it ends editing on the row and removes it from
        /// the table outright. The sender cast relies on the controllers passing their CellContext.
        /// </summary>
        private void deleteController_DeleteCurrentRow(object sender, EventArgs e)
        {
            if (((SourceGrid3.DataGrid)((CellContext)sender).Grid).DataSource.Count > 1)
            {
                if (MessageBox.Show(GetString("DeleteLineConfirmation"), "",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow temp = GetSelectedDataRow();
                    if (temp != null)
                    {
                        temp.EndEdit();
                        _dataGrid.EndEditingRow(false);
                        _sourceTable.Rows.Remove(temp);
                    }
                }
            }
            else
            {
                MessageBox.Show(GetString("LeastOneItems"), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns null when no row is selected; otherwise it converts the first selected row.
        /// </summary>
        public ItemView GetSelectedItemView()
        {
            DataRow dr = GetSelectedDataRow();
            if (dr != null)
            {
                return ConvertItemViewFromDataRow(dr);
            }

            return null;
        }

        public DataRow GetSelectedDataRow()
        {
            if(_dataGrid.SelectedDataRows.Length > 0)
                return _dataGrid.SelectedDataRows[0].Row;

            return null;
        }

        /// <summary>
        /// Works on a copy of the view, so the row is inserted into the visible order, and then
        /// rebinds the copy as the new source table. The selection's grid row index is used
        /// directly as the table position; with the header in grid row 0, selecting the first data
        /// row (grid row 1) inserts the blank row at table index 1, just below it.
        /// </summary>
        private void controller_AddRowUnderCurrentRow(object sender, EventArgs e)
        {
            DataRow temp = GetSelectedDataRow();
            if (temp != null)
            {
                DataTable dt = _sourceTable.DefaultView.ToTable();
                DataRow toAdd = dt.NewRow();
                toAdd.ItemArray = ItemToObjectArray(new ItemView(null, null, TypeAdded.Manual, string.Empty, string.Empty, 0, 0, 0, true, 0));
                int index = _dataGrid.Selection.GetRowsIndex()[0];
                dt.Rows.InsertAt(toAdd, index);
                _sourceTable = dt;
                BindDataSetToGrid(_sourceTable);
            }
        }
        #endregion

        #region

        /// <summary>
        /// Cell controller for the plus column. After the base click handling it raises
        /// AddRowUnderCurrentRow, passing the clicked cell's CellContext as the sender.
        /// </summary>
        private class AddUnderRowClick : SourceGrid3.Cells.Controllers.ControllerBase
        {
            #region Override ProcessMouseClick

            public delegate void AddRowUnderCurrentRowEventHandler(object sender, EventArgs e);

            public event AddRowUnderCurrentRowEventHandler AddRowUnderCurrentRow;

            public override void OnClick(CellContext sender, EventArgs e)
            {
                base.OnClick(sender, e);

                if (AddRowUnderCurrentRow != null)
                    AddRowUnderCurrentRow(sender, EventArgs.Empty);
            }
            #endregion
        }

        /// <summary>
        /// Cell controller for the minus column. It raises DeleteCurrentRow with the CellContext as
        /// sender, which the delete handler casts back to reach the grid.
        /// </summary>
        private class DeleteCurrentRowClick : SourceGrid3.Cells.Controllers.ControllerBase
        {
            #region Override ProcessMouseClick

            public delegate void DeleteCurrentRowEventHandler(object sender, EventArgs e);

            public event DeleteCurrentRowEventHandler DeleteCurrentRow;

            public override void OnClick(CellContext sender, EventArgs e)
            {
                base.OnClick(sender, e);

                if (DeleteCurrentRow != null)
                    DeleteCurrentRow(sender, EventArgs.Empty);
            }
            #endregion
        }
        #endregion


    }
}
