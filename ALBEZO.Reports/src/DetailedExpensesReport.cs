/*
 * A report that holds the grouping used for subtotals and a time-included flag, both read by
 * DetailedExpensesReportGenerator; Group and SetGroup write the same field, and IsTimeIncluded
 * starts false.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using System.Xml.Xsl;
using ALBEZO.Common.Properties;
using ALBEZO.Reports.Common;
using ALBEZO.Localization;

namespace ALBEZO.Reports
{
    public class DetailedExpensesReport : Report
    {
        GroupIST _subTotals;

        public GroupIST Group
        {
            get { return _subTotals; }
            set { _subTotals = value; }
        }

        public void SetGroup(GroupIST group)
        {
            _subTotals = group;
        }

        public bool IsTimeIncluded
        {
            get { return isTimeIncluded; }
            set { isTimeIncluded = value; }
        }

        private bool isTimeIncluded = false;
    }
}
