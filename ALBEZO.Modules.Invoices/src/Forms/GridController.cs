/*
 * Turns keyboard and mouse input on a SourceGrid3 cell into two plain events for the form that
 * hosts the grid. Both overrides run the base handler first and ignore row 0, so only rows below
 * it raise events. Enter raises PerformEdit only. A left double-click raises RowDoubleClick and
 * then PerformEdit, so one double-click reaches handlers of both events.
 */
using System;
using DevAge.Drawing;
using SourceGrid3.Cells.Views;
using SourceGrid3.Cells;

namespace ALBEZO.Modules.Forms
{
    public class GridController : SourceGrid3.Cells.Controllers.ControllerBase
    {
        #region Events

        public event EventHandler RowDoubleClick;

        public event EventHandler PerformEdit;

        #endregion

        #region RasingEvents

        private void OnRowDoubleClick(EventArgs e)
        {
            if (RowDoubleClick != null)
            {
                RowDoubleClick(this, e);
            }
        }

        private void OnPerformEdit(EventArgs e)
        {
            if (PerformEdit != null)
            {
                PerformEdit(this, e);
            }
        }

        #endregion

        #region KeyControlMethods

        public override void OnKeyDown(SourceGrid3.CellContext sender, System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            // Setting Handled marks the Enter key as consumed, so later key handling can see that
            // it was used to start an edit.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                if (sender.Position.Row > 0)
                {
                    OnPerformEdit(EventArgs.Empty);
                    e.Handled = true;
                }
        }

        public override void OnMouseDown(SourceGrid3.CellContext sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            // Clicks is 2 only on the second press of a double-click, so a single click raises
            // nothing.
            if (e.Clicks == 2 && e.Button == System.Windows.Forms.MouseButtons.Left)
                if (sender.Position.Row > 0)
                {
                    OnRowDoubleClick(EventArgs.Empty);
                    OnPerformEdit(EventArgs.Empty);
                }
        }

        #endregion
    }
}
