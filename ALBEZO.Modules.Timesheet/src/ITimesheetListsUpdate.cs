/*
 * TimesheetView calls this on its active pane after an add dialog returns OK.
 */
namespace ALBEZO.Modules.Timesheet
{
    interface ITimesheetListsUpdate
    {
        void UpdateEntityList();
    }
}
