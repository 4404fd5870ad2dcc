/*
 * Rebuilds a detailed expenses report from saved XML metadata: the base restorer fills the shared
 * fields, then this class reads the GroupIST grouping, the date range and the time flag and
 * computes the From and To dates, returning null if any step throws.
 */
using System;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Reports;

namespace ALBEZO.Reports
{
	public class DetailedExpensesReportRestorer : ReportRestorer
	{
		public DetailedExpensesReportRestorer(string pathToMetadataFile): base(pathToMetadataFile)
        {
			
		}

		public override Report RestoreFromMetaData()
		{
			// A null result from the base makes the first assignment below throw, and the catch
			// turns that into null.
			DetailedExpensesReport report = (DetailedExpensesReport)base.RestoreFromMetaData();
			try
			{
				report.Group = GetGroup();
				report.DateRange = GetDateRange();
				report.IsTimeIncluded = CheckIsTimeIncluded();
				ConstructDatesFromRange(report);
			}
			catch { return null; }
			return report;
		}

		private bool CheckIsTimeIncluded()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded") != null)
			{
				string xmlResult = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded").InnerText;
				if (xmlResult.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}

		private GroupIST GetGroup()
		{
			string group = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/GroupBy").InnerText;
			return (GroupIST)Enum.Parse(typeof(GroupIST), group);
		}
	}
}
