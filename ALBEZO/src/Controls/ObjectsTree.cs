using System.Collections;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Controls
{
	/// <summary>
	/// The program-wide lookups of customers, projects, tasks, users and priorities, read from the
	/// database once at start-up by FillData and kept up to date by the pages that change them.
	/// </summary>
	public class ObjectsTree
	{
		/// <summary>Customers by CustomerID.</summary>
		public static Hashtable Customers = new Hashtable();
		/// <summary>Customers by id, the deleted ones too (an invoice keeps its customer).</summary>
		public static Hashtable CustomersWithDeleted = new Hashtable();
		/// <summary>ArrayList of the projects of each customer, by CustomerID (empty for none; deleted ones left out).</summary>
		public static Hashtable Projects = new Hashtable();
		/// <summary>ArrayList of the tasks of each project, by ProjectID (empty for none; deleted ones left out).</summary>
		public static Hashtable Tasks = new Hashtable();
		/// <summary>Projects by ProjectID.</summary>
		public static Hashtable AllProjects = new Hashtable();
		/// <summary>Tasks by TaskID.</summary>
		public static Hashtable AllTasks = new Hashtable();
		/// <summary>Users by UserId.</summary>
		public static Hashtable AllUsers = new Hashtable();
		/// <summary>To-do priorities by PriorityID.</summary>
		public static Hashtable Priorities = new Hashtable();

		private ObjectsTree()
		{
		}

		public static void FillData()
		{
			Customers.Clear();
			CustomersWithDeleted.Clear();
			Projects.Clear();
			Tasks.Clear();
			AllProjects.Clear();
			AllTasks.Clear();
			AllUsers.Clear();
			Priorities.Clear();

			foreach (Customer customer in CustomerService.GetAllCustomers(false))
			{
				Customers[customer.CustomerID] = customer;
				Projects[customer.CustomerID] = new ArrayList();
			}
			foreach (Customer customer in CustomerService.GetAllCustomers(true))
				CustomersWithDeleted[customer.CustomerID] = customer;
			foreach (Project project in ProjectService.GetAllProject())
			{
				AllProjects[project.ProjectID] = project;
				Tasks[project.ProjectID] = new ArrayList();
				if (!project.IsDeleted)
					Add(Projects, project.CustomerID, project);
			}
			foreach (Task task in TaskService.GetAllTasks())
			{
				AllTasks[task.TaskID] = task;
				if (!task.IsDeleted)
					Add(Tasks, task.ProjectID, task);
			}
			foreach (User user in UserService.GetAllUsers())
				AllUsers[user.UserId] = user;
			foreach (Priority priority in PriorityService.GetAllPriority())
				Priorities[priority.PriorityID] = priority;
		}

		private static void Add(Hashtable lists, int key, object item)
		{
			ArrayList list = (ArrayList)lists[key];
			if (list == null)
			{
				list = new ArrayList();
				lists[key] = list;
			}
			list.Add(item);
		}
	}
}
