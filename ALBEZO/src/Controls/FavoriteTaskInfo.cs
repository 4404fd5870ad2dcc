using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
	/// <summary>
	/// A favourite task with the task, project and customer it stands for.
	/// </summary>
	public class FavoriteTaskInfo
	{
		public FavoriteTask FTask;
		public Task TaskForFTask;
		public Project ProjectForFTask;
		public Customer CustomerForFTask;
	}
}
