// Stand-in for the absent SourceGrid3 grid library: the DataGrid bound to a DataView, its
// columns and rows. Each DataGridColumn is a column of the inner DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid3.Cells;

namespace SourceGrid3
{
    /// <summary>The header cell of a column with a caption.</summary>
    public class DataGridColumnHeader : Cells.Virtual.CellVirtual
    {
        public DataGridColumnHeader() : this(null) { }

        public DataGridColumnHeader(string caption)
        {
            Caption = caption;
            View = new Cells.Views.ColumnHeader();
        }

        public string Caption { get; set; }
    }

    /// <summary>The header cell of a column without caption.</summary>
    public class DataGridHeader : DataGridColumnHeader
    {
        public DataGridHeader() : base(string.Empty) { }
    }

    /// <summary>A column of a DataGrid: a header cell and the cell of its data rows.</summary>
    public class DataGridColumn
    {
        private readonly DataGridViewTextBoxColumn _surfaceColumn = new DataGridViewTextBoxColumn();

        public DataGridColumn(DataGrid grid)
        {
            Grid = grid;
            _surfaceColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            _surfaceColumn.Tag = this;
        }

        public DataGridColumn(DataGrid grid, DataColumn dataColumn, ICellVirtual headerCell, ICellVirtual dataCell) : this(grid)
        {
            DataColumn = dataColumn;
            HeaderCell = headerCell;
            DataCell = dataCell;
        }

        /// <summary>The narrow first column beside the rows.</summary>
        public static DataGridColumn CreateRowHeader(DataGrid grid)
        {
            DataGridColumn column = new DataGridColumn(grid, null, new DataGridHeader(), new Cells.Virtual.CellVirtual { View = new Cells.Views.ColumnHeader() });
            column.Width = 20;
            return column;
        }

        public DataGrid Grid { get; }
        public DataColumn DataColumn { get; set; }
        public ICellVirtual HeaderCell { get; set; }
        public ICellVirtual DataCell { get; set; }
        public object Tag { get; set; }

        internal DataGridViewColumn SurfaceColumn
        {
            get { return _surfaceColumn; }
        }

        public int Index
        {
            get { return Grid.Columns.IndexOf(this); }
        }

        public int Width
        {
            get { return _surfaceColumn.Width; }
            set { _surfaceColumn.Width = Math.Max(value, _surfaceColumn.MinimumWidth); }
        }

        public bool Visible
        {
            get { return _surfaceColumn.Visible; }
            set { _surfaceColumn.Visible = value; }
        }

        /// <summary>The cell of a grid row: the header cell for the fixed rows, else DataCell.</summary>
        public virtual ICellVirtual GetDataCell(int gridRow)
        {
            return DataCell;
        }
    }

    public class DataGridColumns : IEnumerable<DataGridColumn>
    {
        private readonly List<DataGridColumn> _columns = new List<DataGridColumn>();
        private readonly DataGrid _grid;
        private int _layoutSuspended;

        public event ColumnInfoEventHandler ColumnWidthChanged;

        internal DataGridColumns(DataGrid grid)
        {
            _grid = grid;
            grid.Surface.ColumnWidthChanged += delegate(object sender, DataGridViewColumnEventArgs e)
            {
                DataGridColumn column = e.Column.Tag as DataGridColumn;
                if (column != null && ColumnWidthChanged != null)
                    ColumnWidthChanged(this, new ColumnInfoEventArgs(column));
            };
        }

        public DataGrid Grid
        {
            get { return _grid; }
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public DataGridColumn this[int index]
        {
            get { return _columns[index]; }
        }

        internal int IndexOf(DataGridColumn column)
        {
            return _columns.IndexOf(column);
        }

        public void Insert(int index, DataGridColumn column)
        {
            _grid.EndEdit(true);
            _columns.Insert(index, column);
            _grid.Surface.Columns.Insert(index, column.SurfaceColumn);
            if (column.HeaderCell is DataGridColumnHeader)
                column.SurfaceColumn.HeaderText = ((DataGridColumnHeader)column.HeaderCell).Caption;
        }

        public void Clear()
        {
            _grid.ClearControls();
            _columns.Clear();
            _grid.Surface.Columns.Clear();
        }

        /// <summary>The grid column showing a column of the data source, or -1.</summary>
        public int DataSourceColumnToIndex(DataColumn dataColumn)
        {
            return _columns.FindIndex(c => c.DataColumn == dataColumn);
        }

        public void SuspendLayout()
        {
            _layoutSuspended++;
            _grid.Surface.SuspendLayout();
        }

        public void ResumeLayout()
        {
            if (_layoutSuspended > 0)
                _layoutSuspended--;
            _grid.Surface.ResumeLayout();
            _grid.Surface.Invalidate();
        }

        public IEnumerator<DataGridColumn> GetEnumerator() { return _columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The rows of a DataGrid: the fixed header rows, one per DataView row, and the new row.</summary>
    public class DataGridRows
    {
        private readonly DataGrid _grid;

        internal DataGridRows(DataGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _grid.FixedRows + _grid.Surface.RowCount; }
        }

        /// <summary>The DataView row shown at a grid row; null for the header and the new row.</summary>
        public DataRowView IndexToDataSourceRow(int gridRow)
        {
            int index = gridRow - _grid.FixedRows;
            DataView view = _grid.DataSource;
            if (view == null || index < 0)
                return null;
            if (index < view.Count)
                return view[index];
            return null;
        }
    }

    /// <summary>A grid showing the rows of a DataView, one DataGridColumn per column shown.</summary>
    public class DataGrid : GridVirtual
    {
        private DataView _dataSource;
        private readonly DataGridColumns _columns;
        private readonly DataGridRows _rows;
        private int _editingRow = -1;
        private bool _editingRowChanged;

        public DataGrid()
        {
            _columns = new DataGridColumns(this);
            _rows = new DataGridRows(this);
            DeleteQuestionMessage = "Are you sure to delete all the selected rows?";
            DeleteRowsWithDeleteKey = true;
            Surface.ColumnHeaderMouseClick += delegate(object sender, DataGridViewCellMouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && e.ColumnIndex >= 0 && e.ColumnIndex < _columns.Count && _columns[e.ColumnIndex].DataColumn != null && _dataSource != null)
                {
                    DataColumn column = _columns[e.ColumnIndex].DataColumn;
                    bool ascending = _dataSource.Sort != "[" + column.ColumnName + "] ASC";
                    SortByColumn(_columns[e.ColumnIndex], ascending);
                }
            };
        }

        /// <summary>A click on a column header sorts the DataView by its column, ascending then descending.</summary>
        protected virtual void SortByColumn(DataGridColumn column, bool ascending)
        {
            EndEditingRow(false);
            _dataSource.Sort = "[" + column.DataColumn.ColumnName + "] " + (ascending ? "ASC" : "DESC");
        }

        /// <summary>What starts editing the grid's cells; callers hand it to the editors they set.</summary>
        public EditableMode EditableMode { get; set; } = EditableMode.Default;

        public DataView DataSource
        {
            get { return _dataSource; }
            set
            {
                EndEditingRow(true);
                if (_dataSource != null)
                    _dataSource.ListChanged -= DataSource_ListChanged;
                _dataSource = value;
                if (_dataSource != null)
                    _dataSource.ListChanged += DataSource_ListChanged;
                ResetFocusRow();
                RefreshRowCount();
            }
        }

        public DataGridColumns Columns
        {
            get { return _columns; }
        }

        public DataGridRows Rows
        {
            get { return _rows; }
        }

        public string DeleteQuestionMessage { get; set; }
        public bool DeleteRowsWithDeleteKey { get; set; }

        /// <summary>The grid row whose DataView row is being edited, or -1.</summary>
        public int EditingRow
        {
            get { return _editingRow; }
            set
            {
                _editingRow = value;
                if (value < 0)
                    EditingDataRow = null;
            }
        }

        public DataRowView EditingDataRow { get; private set; }

        /// <summary>The DataView rows of the selected grid rows.</summary>
        public DataRowView[] SelectedDataRows
        {
            get
            {
                List<DataRowView> rows = new List<DataRowView>();
                foreach (int row in Selection.GetRowsIndex())
                {
                    DataRowView rowView = row == EditingRow && EditingDataRow != null ? EditingDataRow : Rows.IndexToDataSourceRow(row);
                    if (rowView != null)
                        rows.Add(rowView);
                }
                return rows.ToArray();
            }
        }

        public override ICellVirtual GetCell(Position position)
        {
            if (position.Column < 0 || position.Column >= _columns.Count)
                return null;
            DataGridColumn column = _columns[position.Column];
            if (position.Row < FixedRows)
                return column.HeaderCell;
            return column.GetDataCell(position.Row);
        }

        internal override ICellVirtual GetHeaderCell(int column)
        {
            return column >= 0 && column < _columns.Count ? _columns[column].HeaderCell : null;
        }

        /// <summary>Editing a cell begins the edit of its row, so a new row is in the DataView meanwhile.</summary>
        protected override void OnCellEditStarting(CellContext context)
        {
            if (context.Position.Row >= FixedRows && (Rows.IndexToDataSourceRow(context.Position.Row) != null || (_dataSource != null && _dataSource.AllowNew)))
                BeginEditRow(context.Position.Row);
        }

        /// <summary>Begins editing the DataView row of a grid row (a new row for the last one).</summary>
        internal void BeginEditRow(int gridRow)
        {
            if (EditingDataRow != null && _editingRow == gridRow)
                return;
            EndRow(false);
            DataRowView row = Rows.IndexToDataSourceRow(gridRow);
            if (row == null)
            {
                if (_dataSource == null || !_dataSource.AllowNew)
                    throw new SourceGridException("Invalid editing row, cannot set a value for a cell not in editing mode");
                row = _dataSource.AddNew();
            }
            row.BeginEdit();
            EditingDataRow = row;
            _editingRow = gridRow;
            _editingRowChanged = false;
            RefreshRowCount();
        }

        /// <summary>Set when a cell of the row being edited gets a value.</summary>
        internal void OnEditingRowChanged()
        {
            _editingRowChanged = true;
        }

        /// <summary>Ends (or cancels) the edit of the row being edited.</summary>
        public void EndEditingRow(bool cancel)
        {
            EndEdit(cancel);
            EndRow(cancel);
        }

        private void EndRow(bool cancel)
        {
            DataRowView row = EditingDataRow;
            EditingDataRow = null;
            _editingRow = -1;
            if (row == null)
                return;
            // A new row that got no value through the grid is dropped, not added empty.
            if (cancel || (row.IsNew && !_editingRowChanged))
                row.CancelEdit();
            else
                row.EndEdit();
            RefreshRowCount();
        }

        /// <summary>Deletes the selected rows, after DeleteQuestionMessage when it is set.</summary>
        public void DeleteSelectedRows()
        {
            DataRowView[] rows = SelectedDataRows;
            if (rows.Length == 0)
                return;
            if (DeleteQuestionMessage != null && MessageBox.Show(this, DeleteQuestionMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            EndEditingRow(true);
            foreach (DataRowView row in rows)
                if (row.Row.RowState != DataRowState.Detached && row.Row.RowState != DataRowState.Deleted)
                    row.Delete();
            RefreshRowCount();
        }

        protected override void OnSurfaceKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && DeleteRowsWithDeleteKey && (SpecialKeys & GridSpecialKeys.Delete) != 0)
            {
                DeleteSelectedRows();
                e.Handled = true;
            }
        }

        /// <summary>Leaving the edited row ends its edit (a new row goes into the table), then the
        /// FocusRowLeaving handlers, which save the rows, are asked; a refused row keeps the focus.</summary>
        protected override bool OnFocusRowLeaving(int row)
        {
            if (EditingDataRow != null && _editingRow == row)
            {
                try
                {
                    EndEditingRow(false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return base.OnFocusRowLeaving(row);
        }

        private void DataSource_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            RefreshRowCount();
        }

        /// <summary>One surface row per DataView row, and one for a new row when the view allows it.</summary>
        private void RefreshRowCount()
        {
            int count = _dataSource == null ? 0 : _dataSource.Count;
            if (_dataSource != null && _dataSource.AllowNew && (EditingDataRow == null || !EditingDataRow.IsNew))
                count++;
            if (Surface.RowCount != count)
            {
                try
                {
                    Surface.RowCount = count;
                }
                catch (InvalidOperationException)
                {
                    BeginInvoke(new MethodInvoker(RefreshRowCount));
                    return;
                }
            }
            Surface.Invalidate();
        }
    }
}
