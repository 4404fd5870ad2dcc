using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid3;

namespace ALBEZO.Controls
{
    /// <summary>
    /// The Invoiced column's cell: a tick for a time log or expense on an invoice (the column holds 1 or 0).
    /// It is not edited in the grid; entries are invoiced by the invoice module.
    /// </summary>
    public class InvoicedCell : SourceGrid3.Cells.DataGrid.Cell
    {
        private readonly string _invoicedToolTip;
        private readonly string _notInvoicedToolTip;

        public InvoicedCell(DataColumn dataColumn, string invoicedToolTip, string notInvoicedToolTip)
            : base(dataColumn)
        {
            View = new InvoicedView();
            Editor = null;
            _invoicedToolTip = invoicedToolTip;
            _notInvoicedToolTip = notInvoicedToolTip;
        }

        private class InvoicedView : SourceGrid3.Cells.Views.CheckBox
        {
            protected override void DrawCell_ImageAndText(CellContext cellContext, PaintEventArgs e, Rectangle p_ClientRectangle)
            {
                object value = cellContext.Value;
                bool invoiced = value != null && value != DBNull.Value && Convert.ToInt32(value) != 0;
                Rectangle box = new Rectangle(p_ClientRectangle.X + (p_ClientRectangle.Width - 13) / 2, p_ClientRectangle.Y + (p_ClientRectangle.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, invoiced ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Inactive);
            }
        }
    }
}
