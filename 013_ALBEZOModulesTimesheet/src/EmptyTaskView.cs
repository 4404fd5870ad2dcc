using Rensatix.Windows.UI.Framework;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The view shown where no task is selected: an empty view. The timesheet module subscribes it
    /// to the shell's key events with its own view.
    /// </summary>
    public class EmptyTaskView : EmptyView
    {
    }
}
