/*
 * A WinForms view that lists custom invoice items in a grid, with Add, Edit and Delete buttons.
 * Each Activate loads the items through CustomItemService and copies them into one cached
 * DataTable. The grid is then rebuilt with fresh columns and bound to that table's default view.
 * Selecting rows enables the Edit/Delete panel, and a grid edit gesture is routed to the Edit
 * button. Add and Edit open CustomItemForm and write the result straight into table rows. Delete
 * asks once for confirmation, deletes each selected item through the service, and removes a row
 * only when the service reports success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Controls.Grid;
using Rensatix.Windows.UI.Framework;
using SourceGrid3;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.DataGrid;
using SourceGrid3.Cells.Editors;
using DataColumn = System.Data.DataColumn;
using DataTable = System.Data.DataTable;
using Cell = SourceGrid3.Cells.DataGrid.Cell;
using ALBEZO.Localization;
using ALBEZO.Modules.Forms;
using ALBEZO.Reports.Common;
using ALBEZO.Modules.Invoices;
using ALBEZO.Modules.Invoices.Properties;

namespace ALBEZO.Modules
{
  internal class CustomItemsView : SinglepaneView
  {
    /// <summary>
    /// Created lazily by InnerDataTable and then reused for the life of the view, so every fill,
    /// add and edit works on the table the grid is bound to.
    /// </summary>
    private DataTable _table = null;
    private const string GRID_TABLE_NAME = "ItemsTable";

    private System.Windows.Forms.Panel _contentPanel;
    private System.Windows.Forms.Button _btnAddItem;
    private System.Windows.Forms.Panel _actionButtonsPanel;
    private System.Windows.Forms.Button _btnEditItem;
    private System.Windows.Forms.Button _btnDeleteItem;
    private BaseGrid _dataGrid;
    /// <summary>
    /// Holds the list from the last LoadItems call; the parameterless ConvetToDataTable reads from
    /// it.
    /// </summary>
    private List<CustomItem> _items;

    static string GetString(string name)
    {
      return GlobalizatorRegisrty.Globalizator.GetString(typeof(CustomItemsView), name);
    }
    private System.Windows.Forms.ToolTip toolTip1;
    /// <summary>
    /// These tags appear both in DefaultView's ColumnSettings and as the Tag of each created grid
    /// column, so the two sets must use the same strings.
    /// </summary>
    readonly string ItemNameColumnTag = "ItemName";
    readonly string DescriptionColumnTag = "Description";
    readonly string QtyColumnTag = "Qty";
    readonly string CostColumnTag = "Cost";
    readonly string TaxableColumnTag = "Taxable";

    public CustomItemsView()
    {
      InitializeComponent();

      Caption = GetString("CaptionText");

      // Runs after InitializeComponent, so the controls it translates already exist.
      GlobalizatorRegisrty.Globalizator.Translate(this);

      toolTip1.SetToolTip(_btnAddItem, GetString("AddButtonTooltip"));
      var gridController = new GridController();
      // Grid edit gestures reuse the Edit button's handler, including its check that a row is
      // selected.
      gridController.PerformEdit += controller_PerformEdit;
      _dataGrid.Controller.AddController(gridController);

      // Rows cannot be deleted from the grid directly; the Delete button asks its own question and
      // goes through the service. This also overrides the message set in InitializeComponent.
      _dataGrid.DeleteRowsWithDeleteKey = false;
      _dataGrid.DeleteQuestionMessage = null;
      _dataGrid.Selection.Changed += Selection_Changed;
      _dataGrid.DefaultColumnSettings = DefaultView;
      LoadGridLayoutFromXml(Common.Properties.MainSettings.Default.CustomItemViewColumnSettings);
    }

    public List<CustomItem> CustomItems
    {
      get { return _items; }
      set { _items = value; }
    }

    public CustomItem SelectedCustomItem
    {
      get
      {
        // Only the first selected row is mapped into a new CustomItem; Delete uses this value just
        // as a guard that something is selected.
        if (_dataGrid.SelectedDataRows.Length > 0)
          return CustomItemService.AssignValueFromDataRow(_dataGrid.SelectedDataRows[0].Row);
        else
          return null;
      }
    }

    public override void Activate()
    {
      SetEnabledActionButtons(_dataGrid.SelectedDataRows.Length > 0);

      // Items reload on every activation. Because FillDataTable clears the cached table first,
      // repeated activations replace rows instead of adding duplicates.
      CustomItems = CustomItemService.LoadItems();
      _table = ConvetToDataTable();
      BindDataTableToGrid(_table);
      base.Activate();
    }
 
    public override void SaveSettings()
    {
      Common.Properties.MainSettings.Default.CustomItemViewColumnSettings = SaveGridLayoutToXml();
      base.SaveSettings();
    }

    public System.Data.DataTable ConvetToDataTable()
    {
      return ConvetToDataTable(CustomItems);
    }

    public System.Data.DataTable ConvetToDataTable(List<CustomItem> items)
    {
      // Returns the same cached _table rather than a new table, so the caller and the grid share
      // one object.
      DataTable result = InnerDataTable;

      FillDataTable(result, items);
      return result;
    }

    public void AddCustomItemToGrid(CustomItem item)
    {
    }

    void Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
    {
      if (e.Column.Tag != null && e.Column.Tag is ColumnSettings)
        ((ColumnSettings)e.Column.Tag).Width = e.Column.Width;
    }

    void Selection_Changed(object sender, EventArgs e)
    {
      SetEnabledActionButtons(_dataGrid.SelectedDataRows.Length > 0);
    }

    void controller_PerformEdit(object sender, EventArgs e)
    {
      _btnEditItem.PerformClick();
    }


    void FillDataTable(DataTable fillTable, List<CustomItem> items)
    {
      // Clearing first makes refilling replace the table's contents; an empty list leaves an empty
      // table.
      fillTable.Rows.Clear();
      foreach (var det in items)
      {
        fillTable.Rows.Add(ConvertToObjectArray(det));
      }
    }

    DataTable InnerDataTable
    {
      get
      {
        if (_table == null)
        {
          _table = new DataTable(GRID_TABLE_NAME);
          // The column order here must match ConvertToObjectArray. ID and IsBuildIn have no grid
          // column, but they stay in the row so AssignValueFromDataRow can read them back.
          _table.Columns.AddRange(
            DBColumnHelper.CreateColumns(
              "ID Int32 Required, ItemName String, Description String, IsBuildIn Boolean, Cost Decimal, Qty Decimal, Taxable Boolean"));
        }

        return _table;
      }
    }

    static object[] ConvertToObjectArray(CustomItem customItem)
    {
      // Positional values in schema order, with Cost before Qty. IsBuildIn is written as false for
      // every row.
      return new object[]
               {
                 customItem.ItemId,
                 customItem.ItemName,
                 customItem.Description,
                 false,
                 customItem.Cost,
                 customItem.Qty,
                 customItem.Taxable
               };
    }

    void SetEnabledActionButtons(bool value)
    {
      // Disabling the panel disables Edit and Delete together.
      _actionButtonsPanel.Enabled = value;
    }

    void BindDataTableToGrid(DataTable table)
    {
      // CreateColumns starts with StartColumnsAdding, which clears the earlier columns.
      CreateColumns(_dataGrid.Columns, table.Columns);
      _dataGrid.DataSource = table.DefaultView;
      // With new rows and edits turned off in the grid, rows change only through the button
      // handlers, which write to the DataTable directly.
      _dataGrid.DataSource.AllowNew = false;
      _dataGrid.DataSource.AllowEdit = false;
    }

    /// <summary>
    /// Builds a new list on each read: five columns, each with width 100, for the Administrator
    /// role in the Standard and Professional versions.
    /// </summary>
    List<ColumnSettings> DefaultView
    {
      get
      {
        var list = new List<ColumnSettings>();
        list.Add(new ColumnSettings(ItemNameColumnTag, true, true, new[]
          { Roles.Administrator }, new[] { Versions.Standard, Versions.Professional }, 100));
        list.Add(new ColumnSettings(DescriptionColumnTag, true, true, new[]
          { Roles.Administrator }, new[] { Versions.Standard, Versions.Professional }, 100));
        list.Add(new ColumnSettings(QtyColumnTag, true, true, new[]
          { Roles.Administrator }, new[] { Versions.Standard, Versions.Professional }, 100));
        list.Add(new ColumnSettings(CostColumnTag, true, true, new[]
          { Roles.Administrator }, new[] { Versions.Standard, Versions.Professional }, 100));
        list.Add(new ColumnSettings(TaxableColumnTag, true, true, new[]
          { Roles.Administrator }, new[] { Versions.Standard, Versions.Professional }, 100));

        return list;
      }
    }

    public void LoadGridLayoutFromXml(string xml)
    {
      _dataGrid.LoadGridLayoutFromXml(xml);
    }

    public string SaveGridLayoutToXml()
    {
      return _dataGrid.SaveGridLayoutToXml();
    }

    void CreateColumns(DataGridColumns columns, System.Data.DataColumnCollection dataColumns)
    {
      _dataGrid.StartColumnsAdding();

      var textEditor = new SourceGrid3.Cells.Editors.TextBox(typeof(String));
      textEditor.Control.Multiline = true;//to active the horizontal resizing of the grid rows, cause SourceGird (BaseGrid) doesnt support of the autogrow by editor
      // Same grey as the content panel's background.
      var alternateColor = Color.FromArgb(242, 242, 242);

      // Columns are appended in this order. Qty and Cost use "{0:F02}", so a value of 3.5 is shown
      // as "3.50".
      CreateAndInsertColumn("ItemName", GetString("ItemNameColumnCaption"), columns, dataColumns, alternateColor, null, ItemNameColumnTag);
      CreateAndInsertColumn("Description", GetString("DescriptionColumnCaption"), columns, dataColumns, alternateColor, null, DescriptionColumnTag);
      CreateAndInsertColumn("Qty", GetString("QtyColumnCaption"), columns, dataColumns, alternateColor, "{0:F02}", QtyColumnTag);
      CreateAndInsertColumn("Cost", GetString("CostColumnCaption"), columns, dataColumns, alternateColor, "{0:F02}", CostColumnTag);
      CreateAndInsertColumn("Taxable", GetString("TaxableColumnCaption"), columns, dataColumns, alternateColor, null, TaxableColumnTag);
      
      _dataGrid.RefreshColumnSettings();

      _dataGrid.EndColumnsAdding();
    }

    void CreateAndInsertColumn(string dataColumnName, string columnCaption,
      DataGridColumns columns, System.Data.DataColumnCollection dataColumns,
      Color alternateColor, string dataFormat, string columnTag)
    {
      // Looks the column up by name, so the name must exist in the InnerDataTable schema.
      var dataColumn = dataColumns[dataColumnName];
      SourceGrid3.Cells.ICellVirtual cell;
      // Boolean columns such as Taxable become check boxes with editing turned off; all other
      // columns use a plain cell.
      if (dataColumn.DataType == typeof(Boolean))
      {
        cell = new SourceGrid3.Cells.DataGrid.CheckBox(dataColumn);
        cell.Editor.EnableEdit = false;
      }
      else
      {
        cell = new Cell(dataColumn);
      }
            
      if(!string.IsNullOrEmpty(dataFormat))
        cell.Format = dataFormat;

      var dataGridColumn = new DataGridColumnAlternate(columns.Grid, dataColumn, columnCaption, cell, alternateColor);
      // The tag links this grid column to the matching ColumnSettings entry from DefaultView.
      dataGridColumn.Tag = columnTag;
      columns.Insert(columns.Count, dataGridColumn);
    }

    private System.ComponentModel.IContainer components;

    #region InitializeComponent
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._contentPanel = new System.Windows.Forms.Panel();
      this._btnAddItem = new System.Windows.Forms.Button();
      this._actionButtonsPanel = new System.Windows.Forms.Panel();
      this._btnEditItem = new System.Windows.Forms.Button();
      this._btnDeleteItem = new System.Windows.Forms.Button();
      this._dataGrid = new ALBEZO.Controls.Grid.BaseGrid();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this._contentPanel.SuspendLayout();
      this._actionButtonsPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _contentPanel
      // 
      this._contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
      this._contentPanel.Controls.Add(this._btnAddItem);
      this._contentPanel.Controls.Add(this._actionButtonsPanel);
      this._contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this._contentPanel.Location = new System.Drawing.Point(0, 0);
      this._contentPanel.Name = "_contentPanel";
      this._contentPanel.Size = new System.Drawing.Size(771, 95);
      this._contentPanel.TabIndex = 1;
      // 
      // _btnAddItem
      // 
      this._btnAddItem.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.PlusBig;
      this._btnAddItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._btnAddItem.Location = new System.Drawing.Point(13, 8);
      this._btnAddItem.Name = "_btnAddItem";
      this._btnAddItem.Size = new System.Drawing.Size(110, 25);
      this._btnAddItem.TabIndex = 1;
      this._btnAddItem.Text = "Add Item";
      this._btnAddItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._btnAddItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this._btnAddItem.UseVisualStyleBackColor = true;
      this._btnAddItem.Click += new System.EventHandler(this._btnAddItem_Click);
      // 
      // _actionButtonsPanel
      // 
      this._actionButtonsPanel.Controls.Add(this._btnEditItem);
      this._actionButtonsPanel.Controls.Add(this._btnDeleteItem);
      this._actionButtonsPanel.Location = new System.Drawing.Point(13, 60);
      this._actionButtonsPanel.Name = "_actionButtonsPanel";
      this._actionButtonsPanel.Size = new System.Drawing.Size(737, 32);
      this._actionButtonsPanel.TabIndex = 8;
      // 
      // _btnEditItem
      // 
      this._btnEditItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._btnEditItem.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.edit;
      this._btnEditItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._btnEditItem.Location = new System.Drawing.Point(0, 7);
      this._btnEditItem.Name = "_btnEditItem";
      this._btnEditItem.Size = new System.Drawing.Size(76, 23);
      this._btnEditItem.TabIndex = 5;
      this._btnEditItem.Text = "Edit";
      this._btnEditItem.UseVisualStyleBackColor = true;
      this._btnEditItem.Click += new System.EventHandler(this._btnEditItem_Click);
      // 
      // _btnDeleteItem
      // 
      this._btnDeleteItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._btnDeleteItem.Image = global::ALBEZO.Modules.Invoices.Properties.Resources.delete;
      this._btnDeleteItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._btnDeleteItem.Location = new System.Drawing.Point(82, 7);
      this._btnDeleteItem.Name = "_btnDeleteItem";
      this._btnDeleteItem.Size = new System.Drawing.Size(68, 23);
      this._btnDeleteItem.TabIndex = 6;
      this._btnDeleteItem.Text = "Delete";
      this._btnDeleteItem.UseVisualStyleBackColor = true;
      this._btnDeleteItem.Click += new System.EventHandler(this._btnDeleteItem_Click);
      // 
      // _dataGrid
      // 
      this._dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._dataGrid.DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
      this._dataGrid.DispayEditingState = false;
      this._dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._dataGrid.FixedRows = 1;
      this._dataGrid.GridToolTipActive = true;
      this._dataGrid.Location = new System.Drawing.Point(0, 95);
      this._dataGrid.Name = "_dataGrid";
      this._dataGrid.ShowGridColumnMenuOnRightClick = false;
      this._dataGrid.Size = new System.Drawing.Size(771, 233);
      this._dataGrid.SpecialKeys = ((SourceGrid3.GridSpecialKeys)(((SourceGrid3.GridSpecialKeys.Ctrl_C | SourceGrid3.GridSpecialKeys.Ctrl_V) 
									| SourceGrid3.GridSpecialKeys.Delete)));
      this._dataGrid.StyleGrid = null;
      this._dataGrid.TabIndex = 2;
      this._dataGrid.VisibleSelectionColumn = true;
      // 
      // CustomItemsView
      // 
      this.Controls.Add(this._dataGrid);
      this.Controls.Add(this._contentPanel);
      this.Name = "CustomItemsView";
      this.Size = new System.Drawing.Size(771, 328);
      this._contentPanel.ResumeLayout(false);
      this._actionButtonsPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private void _btnAddItem_Click(object sender, EventArgs e)
    {
      var form = new CustomItemForm();
      // A row is added only when the dialog returns OK; it goes into the cached table, which the
      // grid shows through its DefaultView.
      if (form.ShowDialog() == DialogResult.OK)
      {
        InnerDataTable.Rows.Add(ConvertToObjectArray(form.CustomItem));
      }
    }

    private void _btnEditItem_Click(object sender, EventArgs e)
    {
      var item = SelectedCustomItem;
      if (item != null)
      {
        var form = new CustomItemForm(item);
        if (form.ShowDialog() == DialogResult.OK)
        {
          // Replaces every value of the first selected row at once, relying on the same column
          // order as InnerDataTable.
          _dataGrid.SelectedDataRows[0].Row.ItemArray = ConvertToObjectArray(form.CustomItem);
        }
      }
    }

    private void _btnDeleteItem_Click(object sender, EventArgs e)
    {
      var item = SelectedCustomItem;
      if (item != null)
      {
        if (MessageBox.Show(GetString("DeleteConfirmation"), ApplicationInfo.ALBEZO,
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          // One confirmation covers all selected rows. Each row is mapped and deleted separately,
          // so a row whose service delete returns false stays in the grid.
          foreach (var dataRow in _dataGrid.SelectedDataRows)
          {
            var selected = CustomItemService.AssignValueFromDataRow(dataRow.Row);
            if (CustomItemService.DeleteCustomItem(selected))
            {
              dataRow.Row.Delete();
            }
          }
        }
      }
    }
  }
}
