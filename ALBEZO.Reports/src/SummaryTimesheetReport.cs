/*
 * Report subclass that stores one GroupST, readable and replaceable through the Group property.
 */
using ALBEZO.Reports.Common;
using ALBEZO.Localization;

namespace ALBEZO.Reports
{
	public class SummaryTimesheetReport : Report
	{
		GroupST _group;

		public GroupST Group { get { return _group; } set { _group = value; } }

        /// <summary>
        /// Same effect as assigning Group; whichever assignment runs last sets the stored group.
        /// </summary>
        public void SetGroup(GroupST group)
        {
			_group = group;
        }

        public SummaryTimesheetReport()
        {
		}
	}
}
