// Stand-in for the absent SourceGrid3 grid library: cells, views, models, controllers and
// editors, written from what the callers use. The grid itself is drawn on a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevAge.ComponentModel;

namespace SourceGrid3.Cells
{
    using SourceGrid3.Cells.Controllers;
    using SourceGrid3.Cells.Editors;
    using SourceGrid3.Cells.Models;
    using SourceGrid3.Cells.Views;

    /// <summary>
    /// Holds only the cell members the callers here use. Views draw background, image and text but
    /// no border, and the Button view draws no button face, unlike SourceGrid.
    /// </summary>
    public interface ICellVirtual
    {
        ModelContainer Model { get; set; }
        IView View { get; set; }
        EditorBase Editor { get; set; }
        ControllerContainer Controller { get; }
        string Format { get; set; }
        void AddController(IController controller);
        ICellVirtual Copy();
    }

    public interface ICell : ICellVirtual { }
}

namespace SourceGrid3.Cells.Virtual
{
    using SourceGrid3.Cells.Controllers;
    using SourceGrid3.Cells.Editors;
    using SourceGrid3.Cells.Models;
    using SourceGrid3.Cells.Views;

    /// <summary>A cell description shared by all the rows of a column: model, view, editor, controllers.</summary>
    public class CellVirtual : ICellVirtual
    {
        private ModelContainer _model = new ModelContainer();
        private IView _view = new Views.Cell();
        private ControllerContainer _controller = new ControllerContainer();

        public ModelContainer Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public virtual IView View
        {
            get { return _view; }
            set { _view = value; }
        }

        public EditorBase Editor { get; set; }

        public ControllerContainer Controller
        {
            get { return _controller; }
        }

        public string Format { get; set; }

        public void AddController(IController controller)
        {
            _controller.AddController(controller);
        }

        /// <summary>A copy sharing model, view and editor, with its own list of controllers.</summary>
        public virtual ICellVirtual Copy()
        {
            CellVirtual copy = (CellVirtual)MemberwiseClone();
            copy._controller = new ControllerContainer();
            foreach (IController controller in _controller)
                copy._controller.AddController(controller);
            return copy;
        }
    }

    public class ColumnHeader : CellVirtual
    {
        public ColumnHeader()
        {
            View = new Views.ColumnHeader();
        }
    }
}

namespace SourceGrid3.Cells.DataGrid
{
    using SourceGrid3.Cells.Virtual;

    /// <summary>A cell showing and editing one column of the grid's DataView.</summary>
    public class Cell : CellVirtual
    {
        public Cell(DataColumn dataColumn)
        {
            DataColumn = dataColumn;
            Model.AddModel(new Models.DataRowValueModel(dataColumn));
            if (dataColumn != null && dataColumn.DataType != typeof(string) && dataColumn.DataType != typeof(object))
                Editor = Editors.EditorBase.Create(dataColumn.DataType);
            else
                Editor = new Editors.TextBox(typeof(string));
        }

        public DataColumn DataColumn { get; private set; }
    }

    public class CheckBox : Cell
    {
        public CheckBox(DataColumn dataColumn) : base(dataColumn)
        {
            View = new Views.CheckBox();
            Editor = new Editors.EditorBase(typeof(bool));
        }
    }
}

namespace SourceGrid3.Cells.Real
{
    using SourceGrid3.Cells.Virtual;

    /// <summary>A cell drawn as a button with an image; clicks go to its controllers.</summary>
    public class Button : CellVirtual
    {
        public Button(object value)
        {
            Value = value;
            View = new Views.Button();
        }

        public object Value { get; set; }
        public Image Image { get; set; }
        public string ToolTipText { get; set; }
    }
}

namespace SourceGrid3.Cells.Models
{
    public interface IModel { }

    public interface IValueModel : IModel
    {
        object GetValue(CellContext cellContext);
        void SetValue(CellContext cellContext, object value);
    }

    public class ModelContainer
    {
        private readonly List<IModel> _models = new List<IModel>();

        public IValueModel ValueModel { get; set; }

        public void AddModel(IModel model)
        {
            _models.Add(model);
            if (model is IValueModel)
                ValueModel = (IValueModel)model;
        }
    }

    /// <summary>Reads and writes a column of the DataGrid's rows; the row being edited first.</summary>
    public class DataRowValueModel : IValueModel
    {
        private readonly DataColumn _column;

        public DataRowValueModel(DataColumn column)
        {
            _column = column;
        }

        public object GetValue(CellContext cellContext)
        {
            SourceGrid3.DataGrid grid = (SourceGrid3.DataGrid)cellContext.Grid;
            DataRowView row = cellContext.Position.Row == grid.EditingRow && grid.EditingDataRow != null
                ? grid.EditingDataRow
                : grid.Rows.IndexToDataSourceRow(cellContext.Position.Row);
            if (row == null || _column == null)
                return null;
            object value = row[_column.ColumnName];
            return value == DBNull.Value ? null : value;
        }

        public void SetValue(CellContext cellContext, object value)
        {
            SourceGrid3.DataGrid grid = (SourceGrid3.DataGrid)cellContext.Grid;
            ValueEventArgs e = new ValueEventArgs(value == null ? DBNull.Value : value);
            grid.Controller.OnValueChanging(cellContext, e);
            grid.BeginEditRow(cellContext.Position.Row);
            grid.EditingDataRow[_column.ColumnName] = e.Value ?? DBNull.Value;
            grid.OnEditingRowChanged();
            grid.Controller.OnValueChanged(cellContext, EventArgs.Empty);
        }
    }
}

namespace SourceGrid3.Cells.Views
{
    using DevAge.Drawing;
    using ContentAlignment = DevAge.Drawing.ContentAlignment;

    public interface IView : ICloneable
    {
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        Font Font { get; set; }
        ContentAlignment TextAlignment { get; set; }
        ContentAlignment ImageAlignment { get; set; }
        Font GetDrawingFont(GridVirtual grid);
        void DrawCell(CellContext cellContext, PaintEventArgs e, Rectangle rectangle);
    }

    /// <summary>Draws a cell: background, then the display text (and image) of its value.</summary>
    public class Cell : IView
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Font Font { get; set; }
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        public Font GetDrawingFont(GridVirtual grid)
        {
            return Font ?? (grid != null ? grid.Font : Control.DefaultFont);
        }

        public void DrawCell(CellContext cellContext, PaintEventArgs e, Rectangle rectangle)
        {
            if (!BackColor.IsEmpty)
                using (Brush brush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(brush, rectangle);
            DrawCell_ImageAndText(cellContext, e, rectangle);
        }

        protected virtual void DrawCell_ImageAndText(CellContext cellContext, PaintEventArgs e, Rectangle p_ClientRectangle)
        {
            Rectangle area = Border.RemoveBorderFromRectanlge(p_ClientRectangle);
            Image image = cellContext.Cell is Real.Button ? ((Real.Button)cellContext.Cell).Image : null;
            if (image != null)
            {
                Point at = Align(area, image.Size, ImageAlignment);
                e.Graphics.DrawImage(image, at.X, at.Y, image.Width, image.Height);
            }
            string text = cellContext.DisplayText;
            if (string.IsNullOrEmpty(text))
                return;
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            flags |= ToTextFlags(TextAlignment);
            TextRenderer.DrawText(e.Graphics, text, GetDrawingFont(cellContext.Grid), area, ForeColor, flags);
        }

        protected static Point Align(Rectangle area, Size size, ContentAlignment alignment)
        {
            string name = alignment.ToString();
            int x = name.EndsWith("Left") ? area.X : name.EndsWith("Right") ? area.Right - size.Width : area.X + (area.Width - size.Width) / 2;
            int y = name.StartsWith("Top") ? area.Y : name.StartsWith("Bottom") ? area.Bottom - size.Height : area.Y + (area.Height - size.Height) / 2;
            return new Point(x, y);
        }

        private static TextFormatFlags ToTextFlags(ContentAlignment alignment)
        {
            string name = alignment.ToString();
            TextFormatFlags flags = name.EndsWith("Left") ? TextFormatFlags.Left : name.EndsWith("Right") ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter;
            flags |= name.StartsWith("Top") ? TextFormatFlags.Top : name.StartsWith("Bottom") ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            return flags;
        }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader()
        {
            BackColor = SystemColors.Control;
        }
    }

    public class Button : Cell
    {
        public Button()
        {
            TextAlignment = ContentAlignment.MiddleCenter;
            ImageAlignment = ContentAlignment.MiddleCenter;
        }
    }

    /// <summary>Draws a check box ticked when the value is true.</summary>
    public class CheckBox : Cell
    {
        protected override void DrawCell_ImageAndText(CellContext cellContext, PaintEventArgs e, Rectangle p_ClientRectangle)
        {
            object value = cellContext.Value;
            Point at = Align(p_ClientRectangle, new Size(13, 13), ContentAlignment.MiddleCenter);
            ControlPaint.DrawCheckBox(e.Graphics, at.X, at.Y, 13, 13, value is bool && (bool)value ? ButtonState.Checked : ButtonState.Normal);
        }
    }
}

namespace SourceGrid3.Cells.Controllers
{
    public interface IController
    {
        void OnClick(CellContext sender, EventArgs e);
        void OnKeyDown(CellContext sender, KeyEventArgs e);
        void OnMouseDown(CellContext sender, MouseEventArgs e);
        void OnMouseUp(CellContext sender, MouseEventArgs e);
        void OnEditStarted(CellContext sender, EventArgs e);
        void OnEditEnded(CellContext sender, EventArgs e);
        void OnValueChanging(CellContext sender, ValueEventArgs e);
        void OnValueChanged(CellContext sender, EventArgs e);
    }

    /// <summary>Does nothing by itself; callers override the events they handle.</summary>
    public class ControllerBase : IController
    {
        public virtual void OnClick(CellContext sender, EventArgs e) { }
        public virtual void OnKeyDown(CellContext sender, KeyEventArgs e) { }
        public virtual void OnMouseDown(CellContext sender, MouseEventArgs e) { }
        public virtual void OnMouseUp(CellContext sender, MouseEventArgs e) { }
        public virtual void OnEditStarted(CellContext sender, EventArgs e) { }
        public virtual void OnEditEnded(CellContext sender, EventArgs e) { }
        public virtual void OnValueChanging(CellContext sender, ValueEventArgs e) { }
        public virtual void OnValueChanged(CellContext sender, EventArgs e) { }
    }

    /// <summary>Hands each event on to every controller it holds, in the order they were added.</summary>
    public class ControllerContainer : ControllerBase, IEnumerable<IController>
    {
        private readonly List<IController> _controllers = new List<IController>();

        public void AddController(IController controller)
        {
            if (controller != null && !_controllers.Contains(controller))
                _controllers.Add(controller);
        }

        public IEnumerator<IController> GetEnumerator() { return ((IEnumerable<IController>)_controllers.ToArray()).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override void OnClick(CellContext sender, EventArgs e) { foreach (IController c in this) c.OnClick(sender, e); }
        public override void OnKeyDown(CellContext sender, KeyEventArgs e) { foreach (IController c in this) c.OnKeyDown(sender, e); }
        public override void OnMouseDown(CellContext sender, MouseEventArgs e) { foreach (IController c in this) c.OnMouseDown(sender, e); }
        public override void OnMouseUp(CellContext sender, MouseEventArgs e) { foreach (IController c in this) c.OnMouseUp(sender, e); }
        public override void OnEditStarted(CellContext sender, EventArgs e) { foreach (IController c in this) c.OnEditStarted(sender, e); }
        public override void OnEditEnded(CellContext sender, EventArgs e) { foreach (IController c in this) c.OnEditEnded(sender, e); }
        public override void OnValueChanging(CellContext sender, ValueEventArgs e) { foreach (IController c in this) c.OnValueChanging(sender, e); }
        public override void OnValueChanged(CellContext sender, EventArgs e) { foreach (IController c in this) c.OnValueChanged(sender, e); }
    }
}

// Namespaces the callers import without using a type of them.
namespace SourceGrid3.Cells.Views.Indicator { internal static class NamespaceMarker { } }
namespace SourceGrid3.Cells.DataModel { internal static class NamespaceMarker { } }
namespace SourceGrid3.CellModels { internal static class NamespaceMarker { } }
namespace SourceGrid3.Utils { internal static class NamespaceMarker { } }
namespace SourceGrid3.Styles { internal static class NamespaceMarker { } }
namespace SourceGrid3.ColumnStores { internal static class NamespaceMarker { } }
