using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls.BaseGrid
{
	/// <summary>
	/// A task with its project and customer, as the task cells and drop-downs of a grid list it.
	/// </summary>
	public class TaskItem
	{
		public TaskItem(Customer customer, Project project, Task task)
		{
			Customer = customer;
			Project = project;
			Task = task;
		}

		public Customer Customer { get; private set; }

		public Project Project { get; private set; }

		public Task Task { get; private set; }

		/// <summary>
		/// The tasks of the program-wide lookups whose project and customer are known, ordered by
		/// customer, project and task.
		/// </summary>
		public static List<TaskItem> GetTaskItems()
		{
			List<TaskItem> items = new List<TaskItem>();
			foreach (Task task in ObjectsTree.AllTasks.Values)
			{
				Project project = (Project)ObjectsTree.AllProjects[task.ProjectID];
				Customer customer = project == null ? null : (Customer)ObjectsTree.Customers[project.CustomerID];
				if (customer != null)
					items.Add(new TaskItem(customer, project, task));
			}
			items.Sort((a, b) => string.Compare(a.ToString(), b.ToString(), System.StringComparison.CurrentCultureIgnoreCase));
			return items;
		}

		public override string ToString()
		{
			return Customer.CompanyName + " / " + Project.Name + " / " + Task.Title;
		}
	}
}
