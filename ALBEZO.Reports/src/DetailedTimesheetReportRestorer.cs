/*
 * Rebuilds a detailed timesheet report from its XML metadata. The base restorer creates the
 * report, then the grouping, date range and two display flags are read from /Report/HeaderInfo
 * before the dates are derived from the range. Any exception during these reads yields null.
 */
using System;


namespace ALBEZO.Reports
{
	public class DetailedTimesheetReportRestorer : ReportRestorer
	{
		public DetailedTimesheetReportRestorer(string pathToMetadataFile) : base(pathToMetadataFile)
		{
		}

		public override Report RestoreFromMetaData()
		{
			DetailedTimesheetReport report = (DetailedTimesheetReport) base.RestoreFromMetaData();


            try
            {
                report.Group = GetGroup();
                report.DateRange = GetDateRange();
                report.IsTimeIncluded = CheckIsTimeIncluded();
                report.IsUserNameIncluded = CheckIsUserNameIncluded();

                ConstructDatesFromRange(report);
            }
                // Return null even when XMLException occures
            catch
            {
                return null;
            }
			
			return report;
		}

		private bool CheckIsTimeIncluded()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded") != null) 
			{
				string time = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded").InnerText;
				// Lower-cased before the comparison, so "True" also counts. A missing node or any
				// other text gives false.
				if (time.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}
        private bool CheckIsUserNameIncluded()
        {
            if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsUserNameIncluded") != null)
            {
                string time = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsUserNameIncluded").InnerText;
                if (time.ToLower().Equals("true")) return true;
                else return false;
            }
            else return false;
        }

		private GroupIST GetGroup()
		{
			// GroupBy is required; a missing node or an unknown enum name throws and causes the
			// restore to return null.
			string groupFromFile = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/GroupBy").InnerText;
			return (GroupIST) Enum.Parse( typeof(GroupIST), groupFromFile );
		}

	}
}
