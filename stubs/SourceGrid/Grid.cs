// Stand-in for the absent SourceGrid3 grid library: the grid, its columns, rows, selection and
// events, drawn on a DataGridView in virtual mode. Grid row 0 .. FixedRows-1 are the header rows
// (the DataGridView's column header); data rows follow.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.Editors;

namespace SourceGrid3
{
    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
    }

    /// <summary>A cell at a position of a grid.</summary>
    public struct CellContext
    {
        public CellContext(GridVirtual grid, Position position) : this(grid, position, grid.GetCell(position)) { }

        public CellContext(GridVirtual grid, Position position, ICellVirtual cell)
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public GridVirtual Grid { get; }
        public Position Position { get; }
        public ICellVirtual Cell { get; }

        public object Value
        {
            get { return Cell == null || Cell.Model.ValueModel == null ? (Cell is Cells.Real.Button ? ((Cells.Real.Button)Cell).Value : null) : Cell.Model.ValueModel.GetValue(this); }
        }

        public string DisplayText
        {
            get
            {
                if (Cell is Cells.Virtual.ColumnHeader || Cell is DataGridColumnHeader)
                    return Convert.ToString(Cell is DataGridColumnHeader ? ((DataGridColumnHeader)Cell).Caption : Value);
                object value = Value;
                if (value != null && !string.IsNullOrEmpty(Cell.Format) && value is IFormattable)
                {
                    string format = Cell.Format.StartsWith("{") ? Cell.Format : "{0:" + Cell.Format + "}";
                    try { return string.Format(format, value); } catch (FormatException) { }
                }
                return Cell.Editor != null ? Cell.Editor.ValueToDisplayString(value) : Convert.ToString(value);
            }
        }

        public bool EndEdit(bool cancel)
        {
            return Grid.EndEdit(cancel);
        }
    }

    public delegate void GridKeyEventHandler(GridVirtual sender, KeyEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int row) { Row = row; }
        public int Row { get; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class RowCancelEventArgs : RowEventArgs
    {
        public RowCancelEventArgs(int row) : base(row) { }
        public bool Cancel { get; set; }
    }

    public delegate void RowCancelEventHandler(object sender, RowCancelEventArgs e);

    public class ValidatingCellEventArgs : CancelEventArgs
    {
        public ValidatingCellEventArgs(CellContext cellContext, object newValue)
        {
            CellContext = cellContext;
            NewValue = newValue;
        }

        public CellContext CellContext { get; }
        public object NewValue { get; set; }
    }

    public delegate void ValidatingCellEventHandler(object sender, ValidatingCellEventArgs e);

    public class ColumnInfoEventArgs : EventArgs
    {
        public ColumnInfoEventArgs(DataGridColumn column) { Column = column; }
        public DataGridColumn Column { get; }
    }

    public delegate void ColumnInfoEventHandler(object sender, ColumnInfoEventArgs e);

    /// <summary>A sort of the rows by a column.</summary>
    public class SortRangeRowsEventArgs : EventArgs
    {
        public SortRangeRowsEventArgs(int absoluteColKeys, bool ascending)
        {
            AbsoluteColKeys = absoluteColKeys;
            Ascending = ascending;
        }

        public int AbsoluteColKeys { get; }
        public bool Ascending { get; }
    }

    public class SourceGridException : Exception
    {
        public SourceGridException(string message) : base(message) { }
    }

    [Flags]
    public enum GridSpecialKeys
    {
        None = 0,
        Ctrl_C = 1,
        Ctrl_V = 2,
        Ctrl_X = 4,
        Delete = 8,
        ArrowDown = 16,
        ArrowUp = 32,
        ArrowLeft = 64,
        ArrowRight = 128,
        Tab = 256,
        PageDown = 512,
        PageUp = 1024,
        Enter = 2048,
        Escape = 4096,
        Control = 8192,
        Shift = 16384,
        CursorDown = ArrowDown,
        CursorUp = ArrowUp,
        Ctrl = Control,
        Arrows = ArrowDown | ArrowUp | ArrowLeft | ArrowRight,
        PageDownUp = PageDown | PageUp,
        Default = Ctrl_C | Ctrl_V | Ctrl_X | Delete | Arrows | Tab | PageDownUp | Enter | Escape | Control | Shift
    }

    public enum GridSelectionMode { Cell, Row, Column }

    public enum FocusStyle { None, FocusCell }

    /// <summary>What starts editing a cell.</summary>
    [Flags]
    public enum EditableMode
    {
        None = 0,
        Focus = 1,
        SingleClick = 2,
        DoubleClick = 4,
        AnyKey = 8,
        F2Key = 16,
        Default = DoubleClick | AnyKey | F2Key
    }

    /// <summary>The focused cell and the selected rows of a grid.</summary>
    public class SelectionBase
    {
        private readonly GridVirtual _grid;

        internal SelectionBase(GridVirtual grid)
        {
            _grid = grid;
            SelectionMode = GridSelectionMode.Row;
        }

        public event RowEventHandler FocusRowEntered;
        public event RowCancelEventHandler FocusRowLeaving;
        public event EventHandler Changed;

        public FocusStyle FocusStyle { get; set; }

        public GridSelectionMode SelectionMode
        {
            get { return _grid.Surface.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? GridSelectionMode.Row : GridSelectionMode.Cell; }
            // Column is not kept: it sets single-cell selection and reads back as Cell, unlike
            // SourceGrid, whose column mode selects whole columns.
            set { _grid.Surface.SelectionMode = value == GridSelectionMode.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
        }

        public Position ActivePosition
        {
            get
            {
                DataGridViewCell current = _grid.Surface.CurrentCell;
                return current == null ? Position.Empty : new Position(current.RowIndex + _grid.FixedRows, current.ColumnIndex);
            }
        }

        /// <summary>The grid rows selected, in ascending order.</summary>
        public int[] GetRowsIndex()
        {
            List<int> rows = new List<int>();
            foreach (DataGridViewRow row in _grid.Surface.SelectedRows)
                rows.Add(row.Index + _grid.FixedRows);
            if (rows.Count == 0)
                foreach (DataGridViewCell cell in _grid.Surface.SelectedCells)
                    if (!rows.Contains(cell.RowIndex + _grid.FixedRows))
                        rows.Add(cell.RowIndex + _grid.FixedRows);
            rows.Sort();
            return rows.ToArray();
        }

        internal bool OnFocusRowLeaving(int row)
        {
            RowCancelEventArgs e = new RowCancelEventArgs(row);
            if (FocusRowLeaving != null)
                FocusRowLeaving(this, e);
            return !e.Cancel;
        }

        internal void OnFocusRowEntered(int row)
        {
            if (FocusRowEntered != null)
                FocusRowEntered(this, new RowEventArgs(row));
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A grid of virtual cells: GetCell gives the cell description of each position; values,
    /// drawing and editing go through it. The cells are drawn on an inner DataGridView.
    /// </summary>
    public class GridVirtual : UserControl
    {
        /// <summary>
        /// Cells here are shown on an inner DataGridView in virtual mode, unlike SourceGrid, whose
        /// GridVirtual scrolls and paints its cells itself without a DataGridView.
        /// </summary>
        private readonly DataGridView _surface = new GridSurface();
        private readonly SelectionBase _selection;
        private readonly ControllerContainer _controller = new ControllerContainer();
        private int _fixedRows = 1;
        private int _lastRow = -1;
        private bool _movingBack;

        public new event GridKeyEventHandler KeyDown;

        private class GridSurface : DataGridView
        {
            public GridSurface()
            {
                DoubleBuffered = true;
            }

            // Keys the grid handles itself (Enter, Tab, Escape, arrows while editing) are not
            // taken by the DataGridView.
            protected override bool ProcessDialogKey(Keys keyData)
            {
                GridVirtual grid = Parent as GridVirtual;
                if (grid != null && grid.ProcessSpecialGridKey(new KeyEventArgs(keyData)))
                    return true;
                return base.ProcessDialogKey(keyData);
            }
        }

        public GridVirtual()
        {
            _selection = new SelectionBase(this);
            _surface.Dock = DockStyle.Fill;
            _surface.VirtualMode = true;
            _surface.ReadOnly = true;
            _surface.AllowUserToAddRows = false;
            _surface.AllowUserToDeleteRows = false;
            _surface.AllowUserToResizeRows = false;
            _surface.RowHeadersVisible = false;
            _surface.AutoGenerateColumns = false;
            _surface.BackgroundColor = SystemColors.Window;
            _surface.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _surface.StandardTab = false;
            _surface.EditMode = DataGridViewEditMode.EditProgrammatically;
            _surface.CellPainting += Surface_CellPainting;
            _surface.CellMouseClick += Surface_CellMouseClick;
            _surface.CellMouseDoubleClick += delegate(object sender, DataGridViewCellMouseEventArgs e)
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                CellContext context = ContextAt(e.RowIndex, e.ColumnIndex);
                // A check box already toggled on each click.
                if (IsEditableBy(context, EditableMode.DoubleClick) && !(context.Cell.View is Cells.Views.CheckBox))
                    StartEdit(context);
            };
            _surface.CellMouseDown += delegate(object sender, DataGridViewCellMouseEventArgs e)
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                CellContext context = ContextAt(e.RowIndex, e.ColumnIndex);
                ControllersOf(context).OnMouseDown(context, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            };
            _surface.CellMouseUp += delegate(object sender, DataGridViewCellMouseEventArgs e)
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                CellContext context = ContextAt(e.RowIndex, e.ColumnIndex);
                ControllersOf(context).OnMouseUp(context, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            };
            _surface.KeyDown += Surface_KeyDown;
            _surface.KeyPress += Surface_KeyPress;
            _surface.CurrentCellChanged += Surface_CurrentCellChanged;
            _surface.SelectionChanged += delegate { _selection.OnChanged(); };
            _surface.Scroll += delegate { EndEdit(false); };
            _surface.CellValueNeeded += delegate(object sender, DataGridViewCellValueEventArgs e)
            {
                e.Value = ContextAt(e.RowIndex, e.ColumnIndex).DisplayText;
            };
            _surface.CellToolTipTextNeeded += delegate(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
            {
                if (!GridToolTipActive || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                CellContext context = ContextAt(e.RowIndex, e.ColumnIndex);
                e.ToolTipText = context.Cell is Cells.Real.Button ? ((Cells.Real.Button)context.Cell).ToolTipText : null;
            };
            Controls.Add(_surface);
        }

        /// <summary>The DataGridView the cells are drawn on; editor controls are put on it.</summary>
        public DataGridView Surface
        {
            get { return _surface; }
        }

        public SelectionBase Selection
        {
            get { return _selection; }
        }

        public ControllerContainer Controller
        {
            get { return _controller; }
        }

        public GridSpecialKeys SpecialKeys { get; set; } = GridSpecialKeys.Default;

        public bool GridToolTipActive
        {
            get { return _surface.ShowCellToolTips; }
            set { _surface.ShowCellToolTips = value; }
        }

        /// <summary>Styles of the grid; null keeps the plain look.</summary>
        public object StyleGrid { get; set; }

        public int FixedRows
        {
            get { return _fixedRows; }
            // Any value above zero shows the one DataGridView header row, and surface row 0 maps
            // to grid row FixedRows, so with FixedRows of 2 grid row 1 is never shown; in
            // SourceGrid each fixed row is a grid row of its own.
            set { _fixedRows = Math.Max(0, value); _surface.ColumnHeadersVisible = _fixedRows > 0; }
        }

        /// <summary>The grid position under the mouse: row 0 on the header, Empty outside the cells.</summary>
        public Position MouseCellPosition
        {
            get
            {
                Point point = _surface.PointToClient(Control.MousePosition);
                DataGridView.HitTestInfo hit = _surface.HitTest(point.X, point.Y);
                if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                    return new Position(0, hit.ColumnIndex);
                if (hit.Type == DataGridViewHitTestType.Cell)
                    return new Position(hit.RowIndex + FixedRows, hit.ColumnIndex);
                return Position.Empty;
            }
        }

        /// <summary>The cell description at a grid position, or null.</summary>
        public virtual ICellVirtual GetCell(Position position)
        {
            // Gives null for every position in this stub, unlike SourceGrid, where GetCell is
            // abstract and each kind of grid supplies the cells.
            return null;
        }

        /// <summary>The ICellVirtual the surface column of a grid column shows.</summary>
        internal CellContext ContextAt(int surfaceRow, int column)
        {
            Position position = new Position(surfaceRow + FixedRows, column);
            return new CellContext(this, position, GetCell(position));
        }

        internal Rectangle GetCellRectangle(Position position)
        {
            return _surface.GetCellDisplayRectangle(position.Column, position.Row - FixedRows, false);
        }

        private static ControllerContainer ControllersOf(CellContext context)
        {
            ControllerContainer all = new ControllerContainer();
            if (context.Cell != null)
                foreach (IController controller in context.Cell.Controller)
                    all.AddController(controller);
            foreach (IController controller in context.Grid.Controller)
                all.AddController(controller);
            return all;
        }

        private static bool IsEditableBy(CellContext context, EditableMode mode)
        {
            return context.Cell != null && context.Cell.Editor != null && context.Cell.Editor.EnableEdit
                && (context.Cell.Editor.EditableMode & mode) != 0;
        }

        private EditorBase _editing;

        /// <summary>Starts editing a cell: a check box toggles, other editors show their control.</summary>
        internal bool StartEdit(CellContext context)
        {
            if (context.Cell == null || context.Cell.Editor == null || !context.Cell.Editor.EnableEdit || context.Cell.Model.ValueModel == null)
                return false;
            if (_editing == context.Cell.Editor && _editing.EditCellContext.Position.Equals(context.Position))
                return true;
            if (!EndEdit(false))
                return false;
            OnCellEditStarting(context);
            EditorBase editor = context.Cell.Editor;
            if (!(editor is EditorControlBase))
            {
                // An editor without a control (a check box) edits by toggling the value.
                object value = context.Value;
                editor.BeginEdit(context);
                ControllersOf(context).OnEditStarted(context, EventArgs.Empty);
                bool done = editor.SetCellValue(context, !(value is bool && (bool)value));
                editor.FinishEdit(true);
                ControllersOf(context).OnEditEnded(context, EventArgs.Empty);
                _surface.InvalidateRow(context.Position.Row - FixedRows);
                return done;
            }
            _editing = editor;
            editor.BeginEdit(context);
            ControllersOf(context).OnEditStarted(context, EventArgs.Empty);
            return true;
        }

        /// <summary>Called before a cell of a row is edited (the DataGrid begins editing the row).</summary>
        protected virtual void OnCellEditStarting(CellContext context) { }

        /// <summary>The editor control lost the focus to this window: the edit ends, or is undone when refused.</summary>
        internal void OnEditorLeave(EditorBase editor, Control control)
        {
            BeginInvokeIfCreated(delegate
            {
                if (_editing != editor || control.ContainsFocus || control.FindForm() != Form.ActiveForm)
                    return;
                DevAge.Windows.Forms.ComboBoxTyped combo = control as DevAge.Windows.Forms.ComboBoxTyped;
                if (combo != null && combo.IsDroppedDown)
                    return;
                if (!EndEdit(false))
                    EndEdit(true);
            });
        }

        /// <summary>Ends the edit in progress; false when the value is refused.</summary>
        internal bool EndEdit(bool cancel)
        {
            EditorBase editor = _editing;
            if (editor == null)
                return true;
            CellContext context = editor.EditCellContext;
            if (!editor.FinishEdit(cancel))
                return false;
            _editing = null;
            ControllersOf(context).OnEditEnded(context, EventArgs.Empty);
            if (!_surface.Focused && ContainsFocus)
                _surface.Focus();
            _surface.Invalidate();
            return true;
        }

        /// <summary>Removes the editor controls put on the grid.</summary>
        public void ClearControls()
        {
            EndEdit(true);
            for (int i = _surface.Controls.Count - 1; i >= 0; i--)
            {
                Control control = _surface.Controls[i];
                if (!(control is ScrollBar))
                    _surface.Controls.Remove(control);
            }
        }

        /// <summary>Handles Enter, Escape, Tab and the arrows as SpecialKeys allows; true when handled.</summary>
        public virtual bool ProcessSpecialGridKey(KeyEventArgs e)
        {
            // Only Escape, Enter, Tab, and Up or Down while editing are acted on in this stub; the
            // Ctrl_C, Ctrl_V, Ctrl_X, Delete and PageDown/PageUp flags of SpecialKeys do nothing
            // here, unlike SourceGrid, which handles those keys.
            Keys key = e.KeyCode;
            if (key == Keys.Escape && (SpecialKeys & GridSpecialKeys.Escape) != 0)
            {
                if (_editing == null)
                    return false;
                EndEdit(true);
                return true;
            }
            if (key == Keys.Enter && (SpecialKeys & GridSpecialKeys.Enter) != 0)
            {
                if (_editing != null)
                {
                    EndEdit(false);
                    return true;
                }
                return false;
            }
            if (key == Keys.Tab && (SpecialKeys & GridSpecialKeys.Tab) != 0)
            {
                if (!EndEdit(false))
                    return true;
                DataGridViewCell current = _surface.CurrentCell;
                if (current == null)
                    return false;
                int step = e.Shift ? -1 : 1;
                int column = current.ColumnIndex + step;
                while (column >= 0 && column < _surface.ColumnCount && !_surface.Columns[column].Visible)
                    column += step;
                if (column >= 0 && column < _surface.ColumnCount)
                    _surface.CurrentCell = _surface[column, current.RowIndex];
                return true;
            }
            if (_editing != null && (key == Keys.Up || key == Keys.Down) && (SpecialKeys & GridSpecialKeys.Arrows) != 0 && !(_editing is Cells.Editors.ComboBox))
                return !EndEdit(false);
            return false;
        }

        private void Surface_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);
            if (e.Handled)
                return;
            DataGridViewCell current = _surface.CurrentCell;
            if (current == null)
                return;
            CellContext context = ContextAt(current.RowIndex, current.ColumnIndex);
            ControllersOf(context).OnKeyDown(context, e);
            if (e.Handled)
                return;
            if (e.KeyCode == Keys.F2 && IsEditableBy(context, EditableMode.F2Key))
            {
                StartEdit(context);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Space && context.Cell != null && context.Cell.View is Cells.Views.CheckBox && IsEditableBy(context, EditableMode.AnyKey | EditableMode.SingleClick))
            {
                StartEdit(context);
                e.Handled = true;
            }
            else
                OnSurfaceKeyDown(e);
        }

        /// <summary>Grid-level keys (the DataGrid deletes rows here).</summary>
        protected virtual void OnSurfaceKeyDown(KeyEventArgs e) { }

        private void Surface_KeyPress(object sender, KeyPressEventArgs e)
        {
            DataGridViewCell current = _surface.CurrentCell;
            if (current == null || char.IsControl(e.KeyChar))
                return;
            CellContext context = ContextAt(current.RowIndex, current.ColumnIndex);
            if (!IsEditableBy(context, EditableMode.AnyKey) || context.Cell.View is Cells.Views.CheckBox)
                return;
            if (StartEdit(context) && context.Cell.Editor is EditorControlBase)
            {
                Control control = ((EditorControlBase)context.Cell.Editor).Control;
                System.Windows.Forms.TextBox text = control as System.Windows.Forms.TextBox;
                if (text == null && control is DevAge.Windows.Forms.ComboBoxTyped)
                    text = ((DevAge.Windows.Forms.ComboBoxTyped)control).TextBox;
                if (text != null && !text.ReadOnly)
                {
                    text.Text = e.KeyChar.ToString();
                    text.SelectionStart = text.Text.Length;
                }
            }
            e.Handled = true;
        }

        private void Surface_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            CellContext context = ContextAt(e.RowIndex, e.ColumnIndex);
            ControllersOf(context).OnClick(context, EventArgs.Empty);
            if (context.Cell != null && context.Cell.View is Cells.Views.CheckBox && IsEditableBy(context, EditableMode.SingleClick | EditableMode.DoubleClick | EditableMode.Focus))
                StartEdit(context);
            else if (IsEditableBy(context, EditableMode.SingleClick))
                StartEdit(context);
        }

        private void Surface_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_movingBack)
                return;
            if (!EndEdit(false))
                return;
            DataGridViewCell current = _surface.CurrentCell;
            int row = current == null ? -1 : current.RowIndex + FixedRows;
            if (row != _lastRow)
            {
                if (_lastRow >= 0 && !OnFocusRowLeaving(_lastRow))
                {
                    // The row may not be left: the focus goes back to it.
                    int back = _lastRow - FixedRows;
                    if (back >= 0 && back < _surface.RowCount && current != null)
                    {
                        _movingBack = true;
                        try { _surface.CurrentCell = _surface[current.ColumnIndex, back]; }
                        finally { _movingBack = false; }
                        return;
                    }
                }
                _lastRow = row;
                // Raised once the DataGridView has moved its selection to the row, so the
                // handlers find the entered row among the selected ones.
                if (row >= 0)
                    BeginInvokeIfCreated(delegate { _selection.OnFocusRowEntered(row); });
            }
            if (current != null)
            {
                CellContext context = ContextAt(current.RowIndex, current.ColumnIndex);
                if (IsEditableBy(context, EditableMode.Focus) && !(context.Cell.View is Cells.Views.CheckBox))
                    BeginInvokeIfCreated(delegate { if (_surface.CurrentCell == current) StartEdit(context); });
            }
        }

        private void BeginInvokeIfCreated(MethodInvoker action)
        {
            if (IsHandleCreated)
                BeginInvoke(action);
            else
                action();
        }

        /// <summary>Asks FocusRowLeaving handlers; false keeps the focus on the row.</summary>
        protected virtual bool OnFocusRowLeaving(int row)
        {
            return _selection.OnFocusRowLeaving(row);
        }

        internal void ResetFocusRow()
        {
            _lastRow = -1;
        }

        private void Surface_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0)
                return;
            Position position = new Position(e.RowIndex < 0 ? 0 : e.RowIndex + FixedRows, e.ColumnIndex);
            ICellVirtual cell = e.RowIndex < 0 ? GetHeaderCell(e.ColumnIndex) : GetCell(position);
            if (cell == null || cell.View == null)
                return;
            e.PaintBackground(e.ClipBounds, e.RowIndex >= 0 && (e.State & DataGridViewElementStates.Selected) != 0);
            Cells.Views.IView view = cell.View;
            Color fore = view.ForeColor;
            Color back = view.BackColor;
            bool selected = e.RowIndex >= 0 && (e.State & DataGridViewElementStates.Selected) != 0;
            // Mono paints no selection background: without it the selected row's text would be
            // white on white.
            if (selected)
                using (Brush brush = new SolidBrush(SystemColors.Highlight))
                    e.Graphics.FillRectangle(brush, e.CellBounds);
            try
            {
                if (selected)
                {
                    // Mono's PaintBackground leaves a selected cell white: the view fills it.
                    view.BackColor = SystemColors.Highlight;
                    view.ForeColor = SystemColors.HighlightText;
                }
                else if (e.RowIndex < 0)
                    view.BackColor = Color.Empty;
                view.DrawCell(new CellContext(this, position, cell), new PaintEventArgs(e.Graphics, e.CellBounds), e.CellBounds);
            }
            finally
            {
                view.ForeColor = fore;
                view.BackColor = back;
            }
            e.Handled = true;
        }

        /// <summary>The header cell of a column (the DataGrid's column headers).</summary>
        internal virtual ICellVirtual GetHeaderCell(int column)
        {
            return null;
        }
    }
}
