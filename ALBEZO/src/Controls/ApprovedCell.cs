using System.Data;

namespace ALBEZO.Controls
{
    /// <summary>
    /// The Approved column's cell: a tick for an approved time log or expense. It is not edited in the grid;
    /// they are approved and unapproved through the group operations.
    /// </summary>
    public class ApprovedCell : SourceGrid3.Cells.DataGrid.CheckBox
    {
        private readonly string _approvedToolTip;
        private readonly string _notApprovedToolTip;

        public ApprovedCell(DataColumn dataColumn, string approvedToolTip, string notApprovedToolTip)
            : base(dataColumn)
        {
            Editor = null;
            _approvedToolTip = approvedToolTip;
            _notApprovedToolTip = notApprovedToolTip;
        }
    }
}
