/*
 * Restores a saved summary timesheet report: the base restorer makes the report, then its grouping
 * and date range are read from the metadata, and an error while reading them gives null.
 */
using System;

namespace ALBEZO.Reports
{
	public class SummaryTimesheetReportRestorer : ReportRestorer
	{
		public SummaryTimesheetReportRestorer(string pathToMetadataFile) : base(pathToMetadataFile)
		{
		}

		/// <summary>
		/// Restores the grouping and the date range; anything missing or unreadable gives null.
		/// </summary>
		public override Report RestoreFromMetaData()
		{
			SummaryTimesheetReport report = (SummaryTimesheetReport) base.RestoreFromMetaData();
			try
			{
				report.Group = GetGroup();
				report.DateRange = GetDateRange();
				ConstructDatesFromRange(report);
			}
			catch { return null; }
			return report;
		}

		private GroupST GetGroup()
		{
			// A missing GroupBy node throws on InnerText, and an unknown name throws in
			// Enum.Parse; the catch-all in RestoreFromMetaData turns both into null.
			string group = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/GroupBy").InnerText;
			return (GroupST) Enum.Parse(typeof(GroupST), group);
		}
	}
}
