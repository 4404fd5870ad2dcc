/*
 * Shows and edits a task column of a data-bound SourceGrid3 grid. TaskCell attaches a
 * TaskValueModel, which reads and writes the cell's value by column ordinal, and a TaskViewCell,
 * which draws it. When the stored value is an int task id, the view looks that id up in the
 * editor's standard values and paints the customer, project and task as one bitmap. Column widths
 * for the bitmap come from the parent TimeLogsGrid's longest strings. Reading a value also moves
 * the editor combo box's selection to the matching task. Writing is only allowed on the grid's
 * current editing row.
 */
using SourceGrid3.Cells.Virtual;
using System;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Controls.BaseGrid;
using DevAge.Drawing;
using SourceGrid3;
using System.Data;
using SourceGrid3.Cells.Models;
using SourceGrid3.Cells.Views;
using DevAge.ComponentModel;
using DevAge.ComponentModel.Validator;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// Virtual cell that joins the task value model with a task view; the View setter lets callers
    /// swap the view out.
    /// </summary>
    public class TaskCell : CellVirtual
    {
        private IView _view;

        public TaskCell(DataColumn column)
        {
            // The model reads and writes the row by this ordinal, so the cell stays tied to the
            // column's position in the DataTable.
            this.Model.AddModel(new TaskValueModel(column.Ordinal));

            this._view = new TaskViewCell();
        }
        
        public override IView View
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
            }
        }
    }

    internal class TaskViewCell : Cell
    {
        public override object Clone()
        {
            return new TaskViewCell();
        }

        /// <summary>
        /// Three outcomes: an int id with a matching task is drawn as a bitmap; an id with no
        /// match, a null or a non-int value falls back to base text drawing. If the parent's
        /// MaxLenDisplayedCustomer is empty, a matched task draws nothing here.
        /// </summary>
        protected override void DrawCell_ImageAndText(CellContext cellContext, PaintEventArgs e, Rectangle p_ClientRectangle)
        {
            object o = cellContext.Cell.Model.ValueModel.GetValue(cellContext);

            if (o != null && o is int)
            {
                // The cell editor's StandardValues supply the task list that is searched by id.
                TaskItem item = TaskValueModel.GetTaskById((int)o, ((ValidatorBase)cellContext.Cell.Editor).StandardValues);

                if (item != null)
                {
                    Brush ForeColorBrush = new SolidBrush(cellContext.Cell.View.ForeColor);
                    Rectangle textRectangle = Border.RemoveBorderFromRectanlge(p_ClientRectangle);

                    // The grid must sit directly inside a TimeLogsGrid, or this cast throws.
                    TimeLogsGrid parent = (TimeLogsGrid)cellContext.Grid.Parent;

                    if (!string.IsNullOrEmpty(parent.MaxLenDisplayedCustomer))
                    {
                        TaskItemWidth width = new TaskItemWidth();
                        Font font = cellContext.Cell.View.GetDrawingFont(cellContext.Grid);

                        // Widths are measured in the cell's own font from the parent's longest
                        // displayed customer, project and task strings, then passed to the bitmap
                        // builder.
                        width.CustomerMaxWidth = (int)e.Graphics.MeasureString(parent.MaxLenDisplayedCustomer, font).Width;
                        width.ProjectMaxWidth = (int)e.Graphics.MeasureString(parent.MaxLenDisplayedProject, font).Width;
                        width.TaskMaxWidth = (int)e.Graphics.MeasureString(parent.MaxLenDisplayedTask, font).Width;


                        Image bmpTemp = TaskDropDown.CreateRowBufferBitmap(item, e.Graphics,
                            textRectangle, Color.Transparent,
                            ForeColorBrush, font, width);
                        // The bitmap is drawn at the top-left of the border-free rectangle and is
                        // disposed at once, since a new one is built on every paint.
                        e.Graphics.DrawImage(bmpTemp, textRectangle.Location);

                        bmpTemp.Dispose();
                    }
                }
                else
                {
                    base.DrawCell_ImageAndText(cellContext, e, p_ClientRectangle);
                }
            }
            else
            {
                base.DrawCell_ImageAndText(cellContext, e, p_ClientRectangle);
            }
        }
    }

    internal class TaskValueModel : IValueModel
    {
        private int m_Column;

        /// <summary>
        /// Initialize the model with a column index
        /// </summary>
        /// <param name="columnIndex">Column index</param>
        public TaskValueModel(int columnIndex)
        {
            m_Column = columnIndex;
        }

        #region IValueModel Members

        /// <summary>
        /// Linear search that returns the first item whose Task.TaskID equals the id, or null when
        /// none match or the collection is empty.
        /// </summary>
        public static TaskItem GetTaskById(int taskId, System.Collections.ICollection taskItems)
        {
            foreach (TaskItem item in taskItems)
            {
                if (item.Task.TaskID == taskId)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Return the value using PositionCellContext.Element.Row in the DataTable
        /// </summary>
        /// <param name="cellContext"></param>
        /// <returns></returns>
        object SourceGrid3.Cells.Models.IValueModel.GetValue(CellContext cellContext)
        {
            
            SourceGrid3.DataGrid dataGrid = (SourceGrid3.DataGrid)cellContext.Grid;
            // Maps the grid row index to its data source row; this is null when the grid row has
            // no data row behind it.
            DataRowView dataRow = dataGrid.Rows.IndexToDataSourceRow(cellContext.Position.Row);
            if (dataRow == null)
                return null;
            else
            {
                object o = dataRow[m_Column];

                // DBNull becomes null, so the view falls back to plain drawing. Otherwise, before
                // the raw id is returned, the editor's TaskComboBox selection is set to the
                // matching task, or to null if none matches. Because of this, every read, each
                // paint included, moves the editor's selection.
                if (DBNull.Value == o)
                {
                    return null;
                }
                else
                {
                    ((TaskComboBox)cellContext.Cell.Editor).Control.SelectedItem = GetTaskById((int)o, ((ValidatorBase)cellContext.Cell.Editor).StandardValues);
                    return o;
                }
            }
        }

        /// <summary>
        /// Set the value to the DataTable. 
        /// The Row datarow must be in edit mode.
        /// Cannot set a value on a cell not in edit mode.
        /// </summary>
        /// <param name="cellContext">PositionCellContext.Element.Row must be in edit mode</param>
        /// <param name="val">New value</param>
        void SourceGrid3.Cells.Models.IValueModel.SetValue(CellContext cellContext, object val)
        {
            // Null is stored as DBNull so the DataTable accepts it.
            if (val == null)
                val = DBNull.Value;

            // Handlers of OnValueChanging can replace eVal.Value, and it is eVal.Value, not val,
            // that gets written.
            ValueEventArgs eVal = new ValueEventArgs(val);

            if (cellContext.Grid != null)
                cellContext.Grid.Controller.OnValueChanging(cellContext, eVal);

            //Only datagrid supported
            SourceGrid3.DataGrid dataGrid = (SourceGrid3.DataGrid)cellContext.Grid;

            // This check runs after OnValueChanging has already been raised. A cell that is not on
            // the editing row throws and is not written.
            if (cellContext.Position.Row != dataGrid.EditingRow)
                throw new SourceGridException("Invalid editing row, cannot set a value for a cell not in editing mode");

            DataRowView dataRow = dataGrid.EditingDataRow;
            // The value is written to EditingDataRow and not to a row looked up by position.
            dataRow[m_Column] = eVal.Value;

            if (cellContext.Grid != null)
                cellContext.Grid.Controller.OnValueChanged(cellContext, EventArgs.Empty);
        }
        #endregion
    }
}
