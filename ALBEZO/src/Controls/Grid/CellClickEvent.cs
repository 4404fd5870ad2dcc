/*
 * A SourceGrid controller that edits a cell's text through a modal EditDescriptionForm, opened by
 * a click or by Return/F2. Both paths do nothing when built as non-editable, when the first
 * selected row has errors and is not this row, or when the position has no data row while an added
 * row with errors already exists. On OK, a position with no data row first gets a row from AddNew,
 * then the edited text is written to the cell. Only the click path also ends the edit and calls
 * OnEditEnded on the grid's controller.
 */
using System;

using SourceGrid3.Cells.Controllers;
using SourceGrid3;
using System.Windows.Forms;
using ALBEZO.Common;
using System.Data;
using DataGrid = SourceGrid3.DataGrid;

namespace ALBEZO.Controls.Grid
{
	public class CellClickEvent : ControllerBase
	{
        /// <summary>
        /// False makes both handlers do nothing beyond the base controller.
        /// </summary>
        private bool _editable;

		public CellClickEvent( bool editable)
		{
            _editable = editable;
		}

		/// <summary>
		/// The parameterless form is editable.
		/// </summary>
		public CellClickEvent()
		{
            _editable = true;
		}

        public override void OnKeyDown(CellContext sender, KeyEventArgs e)
		{
			base.OnKeyDown (sender, e);

            if (_editable)
            {
                // Keys already handled elsewhere, and any key other than Return or F2, leave the
                // event untouched.
                if (!e.Handled && (e.KeyCode == Keys.Return || e.KeyCode == Keys.F2))
                {
                    DataGridRows gridRow = ((DataGrid)sender.Grid).Rows;
                    // A null result is treated below as a position needing a new row.
                    DataRowView dr = gridRow.IndexToDataSourceRow(sender.Position.Row);

                    // While the first selected row has errors, editing any other row is refused.
                    if (((DataGrid)sender.Grid).SelectedDataRows.Length > 0)
                        if (((DataGrid)sender.Grid).SelectedDataRows[0].Row.HasErrors)
                            if (!((DataGrid)sender.Grid).SelectedDataRows[0].Equals(dr))
                                return;

                    // Stops a second new row from being started while an added row with errors is
                    // pending.
                    if (dr == null && IsNewExist(((DataGrid)sender.Grid).DataSource as DataView))
                        return;

                    EditDescriptionForm descForm = new EditDescriptionForm();
                    // A null cell value is shown as empty text.
                    object description = sender.Cell.Model.ValueModel.GetValue(sender);
                    if (description != null)
                        descForm.Description = description.ToString();
                    else
                        descForm.Description = "";
                    if (descForm.ShowDialog() == DialogResult.OK)
                    {
                        // A new-row position gets a data row through AddNew before the value is
                        // written.
                        if (dr == null)
                        {
                            ((DataGrid)sender.Grid).DataSource.AddNew();
                        }

                        sender.Cell.Model.ValueModel.SetValue(sender, descForm.Description);
                    }
                    // Marked handled even when the dialog is cancelled, so the key goes no
                    // further.
                    e.Handled = true;
                }
            }
		}

        public override void OnClick(CellContext sender, EventArgs e)
		{
            System.Console.WriteLine("Click");
			base.OnClick (sender, e);

            if (_editable)
            {
                DataGridRows gridRow = ((DataGrid)sender.Grid).Rows;
                DataRowView dr = gridRow.IndexToDataSourceRow(sender.Position.Row);

                if (((DataGrid)sender.Grid).SelectedDataRows.Length > 0)
                    if (((DataGrid)sender.Grid).SelectedDataRows[0].Row.HasErrors)
                        if (!((DataGrid)sender.Grid).SelectedDataRows[0].Equals(dr))
                            return;

                if (dr == null && IsNewExist(((DataGrid)sender.Grid).DataSource as DataView))
                    return;

                System.Console.WriteLine("Passed");
                EditDescriptionForm descForm = new EditDescriptionForm();
                object description = sender.Cell.Model.ValueModel.GetValue(sender);
                if (description != null)
                    descForm.Description = description.ToString();
                else
                    descForm.Description = "";
                if (descForm.ShowDialog() == DialogResult.OK)
                {
                    if (dr == null)
                    {
                        ((DataGrid)sender.Grid).DataSource.AddNew();
                    }

                    sender.Cell.Model.ValueModel.SetValue(sender, descForm.Description);
                    // Unlike the key path, the click path closes the edit and notifies the grid's
                    // controller.
                    sender.EndEdit(false);
                    sender.Grid.Controller.OnEditEnded(sender, EventArgs.Empty);
                }
            }
		}


        /// <summary>
        /// Returns true when the view holds any row in Added state that has errors; an empty view
        /// gives false. The caller passes an as-cast, so a data source that is not a DataView
        /// arrives here as null.
        /// </summary>
        private bool IsNewExist(DataView dv)
        {
            for (int i = 0; i < dv.Count; i++)
            {
                if ((dv[i].Row.RowState == DataRowState.Added) && dv[i].Row.HasErrors)
                    return true;
            }
            return false;
        }
	}
}
