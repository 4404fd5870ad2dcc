/*
 * Custom grid summary that adds each non-empty date in the source column into a TimeStorage. The
 * grid calls BeginCustomSummary to reset it, AggregateCustomSummary for each row, and
 * EndCustomSummary to read the total.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using ALBEZO.Common;

namespace ALBEZO.GUI
{
	public class DateCalc : ICustomSummaryCalculator  
	{
		private int _count;
		private TimeStorage _totalValue;

		public void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)  
		{  
			Object objValue = row.Cells[summarySettings.SourceColumn].Value;
			// Null and DBNull cells are skipped, so they change neither the total nor the count.
			if (objValue == null || objValue == DBNull.Value) return;

			_totalValue += Convert.ToDateTime(objValue);
			_count++;
		}  


		public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)  
		{  
			_totalValue = new TimeStorage();
			_count = 0;
		}  


		public object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows)  
		{  
			return _totalValue;
		}  
	} 
}
