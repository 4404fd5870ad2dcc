using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls.BaseGrid
{
    /// <summary>
    /// A task with its project and customer, as the task drop-down lists it and the time log
    /// grid's task column draws it.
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
        /// The text the task cell shows: customer, project and task.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} / {1} / {2}", Customer.CompanyName, Project.Name, Task.Title);
        }

        /// <summary>
        /// The tasks time can be logged on (those of the program's loaded customers and projects,
        /// ObjectsTree), ordered by customer, project and task.
        /// </summary>
        public static List<TaskItem> GetTaskItems()
        {
            List<TaskItem> taskItems = new List<TaskItem>();
            foreach (Task task in ObjectsTree.AllTasks.Values)
            {
                Project project = (Project)ObjectsTree.AllProjects[task.ProjectID];
                Customer customer = project == null ? null : (Customer)ObjectsTree.Customers[project.CustomerID];
                if (customer != null)
                    taskItems.Add(new TaskItem(customer, project, task));
            }
            taskItems.Sort((a, b) => string.Compare(a.ToString(), b.ToString(), System.StringComparison.CurrentCultureIgnoreCase));
            return taskItems;
        }
    }
}
