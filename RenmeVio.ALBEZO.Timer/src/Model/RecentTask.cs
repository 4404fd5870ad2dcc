/*
 * Pairs a task with an integer duration kept for it.
 */
namespace RenmeVio.ALBEZO.Timer.Model
{
    public class RecentTask
    {
        public Task Task { get; set; }

        public int Duration { get; set; }
    }
}
