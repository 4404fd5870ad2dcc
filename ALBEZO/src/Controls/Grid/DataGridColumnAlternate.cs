/*
 * A SourceGrid data column that draws its rows in alternating background colours under a bold,
 * centred header. The constructor makes two copies of the given data cell, each with a cloned
 * view: one coloured with the alternate back colour and one with a fixed yellow error colour.
 * GetDataCell chooses between the plain and alternate cell by whether the grid row index is even
 * or odd.
 */
using System;
using System.Data;
using System.Drawing;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Models;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.DataModel;
using SourceGrid3.Cells.Editors;
using SourceGrid3.Cells.Views;

namespace ALBEZO.Controls.Grid
{
	public class DataGridColumnAlternate : DataGridColumn
	{
		private Color mAlternateBackColor;
        private ICellVirtual mAlternateDataCell;
		private ICellVirtual mErrorDataCell;

		/// <summary>
		/// Static, so every column of this type shares one header view and font.
		/// </summary>
		private static SourceGrid3.Cells.Views.ColumnHeader viewColHeader;
		static DataGridColumnAlternate()
		{
			viewColHeader = new SourceGrid3.Cells.Views.ColumnHeader();
			viewColHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			viewColHeader.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			viewColHeader.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
		}
		public System.Drawing.Color AlternateBackColor
		{
			get { return mAlternateBackColor; }
			set { mAlternateBackColor = value; }
		}

        public ICellVirtual AlternateDataCell
		{
			get
			{
                return mAlternateDataCell;
			}
			set
			{
                mAlternateDataCell = value;
			}
		}

		public ICellVirtual ErrorDataCell
		{
			get
			{
				return mErrorDataCell;
			}
			set
			{
				mErrorDataCell = value;
			}
		}

        public DataGridColumnAlternate(SourceGrid3.DataGrid grid, DataColumn dataColumn, string caption, ICellVirtual dataCell, Color alternateBackColor) : base(grid)
		{
			this.AlternateBackColor = alternateBackColor;

			this.DataColumn = dataColumn;
            this.HeaderCell = new DataGridColumnHeader(caption);
			this.HeaderCell.View = viewColHeader;

			this.DataCell = dataCell;

            this.AlternateDataCell = dataCell.Copy();
			// The view is cloned before recolouring, so the plain DataCell keeps its own back
			// colour.
			AlternateDataCell.View = (IView)base.DataCell.View.Clone();
			AlternateDataCell.View.BackColor = this.AlternateBackColor;

			this.ErrorDataCell = dataCell.Copy();
			this.ErrorDataCell.View = (IView)base.DataCell.View.Clone();
			this.ErrorDataCell.View.BackColor = Color.FromArgb(243,217,0);
		}

		public override ICellVirtual GetDataCell(int gridRow)
		{
			DataRowView rowView = Grid.Rows.IndexToDataSourceRow(gridRow);
            

			// Even rows get DataCell and odd rows the alternate cell; for example row 4 gives
			// remainder 0 and the plain cell, row 5 gives 1 and the alternate cell.
			int rem = 0;
			System.Math.DivRem(gridRow, 2, out rem);
			if (rem == 0)
				return DataCell;
			else
				return AlternateDataCell;
		}
	}
}
