using System.Data;
using SourceGrid3.Cells;

namespace ALBEZO.Controls.Grid
{
	/// <summary>
	/// What a grid column is made of: the data source column and the cell that shows it.
	/// </summary>
	public class GridColumnInfo
	{
		public DataColumn DataColumn { get; set; }

		public ICellVirtual DataCell { get; set; }
	}
}
