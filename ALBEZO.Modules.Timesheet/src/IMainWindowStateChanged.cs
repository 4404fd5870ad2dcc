/*
 * Called by TimesheetView on the active pane when its parent form deactivates.
 */
namespace ALBEZO.Modules.Timesheet
{
    interface IMainWindowStateChanged
    {
        void MainFromDeactivated();
    }
}
