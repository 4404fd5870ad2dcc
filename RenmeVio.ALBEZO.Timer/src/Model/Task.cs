/*
 * Plain data for a task: its id, the task, project and customer names, favorite, started and
 * billable flags, and an optional duration for today.
 */
namespace RenmeVio.ALBEZO.Timer.Model
{
    public class Task
    {
        public int Id { get; set; }

        public string Name { get; set; }
        public string ProjectName { get; set; }

        public string CustomerName { get; set; }
        public bool IsFavorite { get; set; }

        public int? TodayTaskDuration { get; set; }

        public bool IsStarted { get; set; }

        public bool IsBillable { get; set; }

        /// <summary>
        /// Returning Name makes lists and comboboxes that show the object display the task by its
        /// name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
