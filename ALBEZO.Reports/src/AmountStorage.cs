/*
 * Keeps billable and non-billable time as two separate TimeStorage values, both created empty by
 * the constructor and replaceable through the properties, and reports their combined sum as text.
 */
using ALBEZO.Common;

namespace ALBEZO.Reports
{
    public class AmountStorage
    {
        private TimeStorage _billableHours;
        private TimeStorage _nonBillableHours;

        public AmountStorage()
        {
            _billableHours = new TimeStorage();
            _nonBillableHours = new TimeStorage();
        }

        public TimeStorage BillableHours
        {
            get
            {
                return _billableHours;
            }
            set
            {
                _billableHours = value;
            }
        }

        public TimeStorage NonBillableHours
        {
            get
            {
                return _nonBillableHours;
            }
            set
            {
                _nonBillableHours = value;
            }
        }

        public override string ToString()
        {
            // Adds the two parts with TimeStorage's + operator, so the text shows one total rather
            // than each part on its own.
            return (_billableHours + _nonBillableHours).ToString();
        }
    }
}
