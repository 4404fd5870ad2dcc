namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A task with the statuses and categories its page offers.
	/// </summary>
	public class TaskViewInfo : ViewInfo
	{
		public Task CurrentTask { get; set; }

		public StatusCollection Statuses { get; set; }

		public CategoryCollection Categories { get; set; }
	}
}
