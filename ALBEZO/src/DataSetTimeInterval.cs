/*
 * Typed DataSet holding one table, Intervals, with Duration, From and To columns; the table's
 * overrides make each row it creates an IntervalsRow.
 */
using System;
using System.Data;

namespace ALBEZO.GUI
{
	/// <summary>
	/// The free intervals FreeIntervals lists: one row per gap between time entries, its length,
	/// start and end.
	/// </summary>
	public class DataSetTimeInterval : DataSet
	{
		private IntervalsDataTable _intervals;

		public DataSetTimeInterval()
		{
			DataSetName = "DataSetTimeInterval";
			_intervals = new IntervalsDataTable();
			Tables.Add(_intervals);
		}

		public IntervalsDataTable Intervals
		{
			get { return _intervals; }
		}

		public class IntervalsDataTable : DataTable
		{
			public IntervalsDataTable() : base("Intervals")
			{
				// Duration is typed DateTime like the bounds, so a length is stored as a point in
				// time rather than a TimeSpan.
				Columns.Add("Duration", typeof(DateTime));
				Columns.Add("From", typeof(DateTime));
				Columns.Add("To", typeof(DateTime));
			}

			public IntervalsRow NewIntervalsRow()
			{
				return (IntervalsRow)NewRow();
			}

			public void AddIntervalsRow(IntervalsRow row)
			{
				Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(IntervalsRow);
			}

			/// <summary>
			/// Paired with GetRowType so NewRow builds an IntervalsRow and the cast in
			/// NewIntervalsRow holds.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new IntervalsRow(builder);
			}
		}

		public class IntervalsRow : DataRow
		{
			internal IntervalsRow(DataRowBuilder builder) : base(builder)
			{
			}
		}
	}
}
