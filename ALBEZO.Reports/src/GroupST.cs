/*
 * Summary timesheet grouping; the generator picks its stylesheet and totalling method from these
 * three values.
 */
namespace ALBEZO.Reports
{
    public enum GroupST
    {
        Task,
        Category,
        Day
    }
}
