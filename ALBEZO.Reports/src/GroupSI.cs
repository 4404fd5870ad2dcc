/*
 * Grouping choices Task, Category and Day, taking the values 0, 1 and 2 in order.
 */
namespace ALBEZO.Reports
{
    public enum GroupSI
    {
        Task,
        Category,
        Day
    }
}
