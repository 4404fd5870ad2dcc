/*
 * Restores a summary expenses report: the base class rebuilds the shared fields, then this class
 * reads the GroupSE grouping, the date range and the time flag and computes the From and To dates,
 * returning null if any step throws.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;

namespace ALBEZO.Reports
{
	public class SummaryExpensesReportRestorer : ReportRestorer
	{
		public SummaryExpensesReportRestorer(string pathToMetadataFile)
			: base(pathToMetadataFile)
		{
		}

		public override Report RestoreFromMetaData()
		{
			SummaryExpensesReport report = (SummaryExpensesReport)base.RestoreFromMetaData();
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
			// When the IsTimeIncluded element is absent the flag is false; its text is matched to
			// "true" ignoring case.
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded") != null)
			{
				string xmlResult = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded").InnerText;
				if (xmlResult.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}

		private GroupSE GetGroup()
		{
			string group = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/GroupBy").InnerText;
			return (GroupSE)Enum.Parse(typeof(GroupSE), group);
		}
	}
}
