namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A project with the statuses its page offers.
	/// </summary>
	public class ProjectViewInfo : ViewInfo
	{
		public Project CurrentProject { get; set; }

		public StatusCollection Statuses { get; set; }
	}
}
