/*
 * Shows task details; the ref parameter lets implementations replace the caller's task.
 */
using RenmeVio.ALBEZO.Timer.Model;

namespace RenmeVio.ALBEZO.Timer
{
    public interface IShowTaskDetailsProvider
    {
        bool ShowTaskDetails(ref Task task);
    }
}
