using ALBEZO.Common.FunctionalConfiguration;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// Marks a part that is used only when approval is switched on (the setup wizard's "Approve",
    /// Preferences): the approve and unapprove actions on time logs.
    /// </summary>
    class ApproveUsingAttribute : SystemFunctionalUsingAttribute
    {
        public override bool IsUsing
        {
            get { return FunctionalUsingManager.IsApproveUsing; }
        }
    }
}
