/*
 * Loads customer, project and task entities from the business services into tree node collections,
 * building a customer, project, task and subtask hierarchy one level at a time. Each created node
 * carries its entity in Tag and gets a dummy child when the service reports it has children, so
 * TreeViewStrategy fetches the real children only when the node is first expanded.
 * RequestCustomerNodes fills the tree's root level, while RequestProjectNodes and RequetTaskNodes
 * fill one expanding node's children; all three go through Fill, which picks the query by the
 * requested node type.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

namespace ALBEZO.Controls
{
	public class TreeViewDataProvider : ITreeViewDataProvider 
	{
		[DllImport("User32.dll")] //Send Message API function in Win32 for turning Redraw on and off
		private extern static int SendMessage(IntPtr hWnd, Messages uMsg, int wParam, IntPtr lParam);

		#region Public methods
		/// <summary>
		/// Fills the expanding customer node's children; Fill reads the Customer from node.Tag, so
		/// the node must carry one.
		/// </summary>
		public void RequestProjectNodes(TreeViewStrategy treeView, TreeNodeBase node, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e)
		{
			Fill(node.Nodes, node, typeof(BusinessLogic.Entities.Project));
		}

		/// <summary>
		/// Serves both project and task nodes: Fill checks node.Tag to choose top-level project
		/// tasks or the subtasks of a task.
		/// </summary>
		public void RequetTaskNodes(TreeViewStrategy treeView, TreeNodeBase node, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e)
		{
			Fill(node.Nodes, node, typeof(BusinessLogic.Entities.Task));
		}

		public void RequestCustomerNodes(TreeViewStrategy treeView)
		{
			// A placeholder node is added first; customers are appended after it, so it stays at
			// index 0 and is the node removed at the end.
			treeView.Nodes.Add(new TreeNodeBase("temp") );

			Fill(treeView.Nodes, null, typeof(BusinessLogic.Entities.Customer) );

			foreach (Infragistics.Win.UltraWinTree.UltraTreeNode nodeX in treeView.Nodes)
			{
				SetNodeBoldMode(nodeX, true);
			}

			treeView.Nodes.Remove( treeView.Nodes[0] );

		}
		#endregion

		#region Private methods
		/// <summary>
		/// Dispatches on nodeType, and any other type adds nothing. Project and Task requests need
		/// a non-null parentNode with an entity in Tag, while Customer requests ignore parentNode
		/// and fill the given root collection.
		/// </summary>
		private void Fill(Infragistics.Win.UltraWinTree.TreeNodesCollection col, TreeNodeBase parentNode, Type nodeType)
		{
			DataTable t = new DataTable();
			
			// Add customers to tree view
			if (nodeType == typeof(BusinessLogic.Entities.Customer))
			{
				BusinessLogic.Entities.CustomerCollection customers = BusinessLogic.Operations.CustomerService.GetAllCustomers();
				// Only the loop is guarded, so an exception from GetAllCustomers reaches the
				// caller directly. Both handlers rethrow with throw, keeping the original stack
				// trace; the general one writes that trace to the console first.
				try
				{
					foreach (BusinessLogic.Entities.Customer customer in customers)
					{
						// Image index 0 marks customers, 1 projects and 2 tasks.
						TreeNodeBase node = new TreeNodeBase("", 0, 0);
						col.Add(node);
						node.Text = customer.CompanyName;
						node.Tag = customer;
						System.Diagnostics.Debug.Assert(node.Tag != null);

                        // add dummy child node if present
                        if (ALBEZO.BusinessLogic.Operations.CustomerService.HasProjects(customer))
                            node.AddDummyNode();
					}
				}
				catch (InvalidOperationException ex)
				{
					string msg = ex.Message;
					throw;
				}
				catch (Exception ex)
				{
					string msg = ex.Message;
					string source = ex.Source;
					System.Console.WriteLine(ex.StackTrace);
					throw;
				}
			}
			// Add Projects for given customer
			else if (nodeType == typeof(BusinessLogic.Entities.Project))
			{
				// Tag must hold a Customer here, or the cast throws InvalidCastException.
				BusinessLogic.Entities.Customer customer = (BusinessLogic.Entities.Customer) parentNode.Tag;
				BusinessLogic.Entities.ProjectCollection projects = BusinessLogic.Operations.CustomerService.GetProjectsForCustomer(customer, false);
				foreach(BusinessLogic.Entities.Project project in projects)
				{
					TreeNodeBase node = new TreeNodeBase(project.Name, 1, 1);
					col.Add(node);
					node.Tag = project;
					System.Diagnostics.Debug.Assert(node.Tag != null);

                    // add dummy child node if present 
                    if (ALBEZO.BusinessLogic.Operations.ProjectService.HasTasks(project))
                        node.AddDummyNode();
				}
			}
				// Add tasks to given  customer or to given project/task
			else if (nodeType == typeof(BusinessLogic.Entities.Task))
			{
				// A Tag that is neither a Project nor a Task adds no children.
				BusinessLogic.Entities.Entity ent = (BusinessLogic.Entities.Entity) parentNode.Tag;
				//called for a project
				if (ent is BusinessLogic.Entities.Project)
				{
					BusinessLogic.Entities.Project proj = (BusinessLogic.Entities.Project) parentNode.Tag;
					// For a project only top-level tasks are listed; their subtasks arrive later
					// through the Task branch when each task node is expanded.
					BusinessLogic.Entities.TaskCollection tasks = BusinessLogic.Operations.ProjectService.GetParentTasksForProject(proj);
					foreach(BusinessLogic.Entities.Task taskofc in tasks)
					{
						TreeNodeBase node = new TreeNodeBase(taskofc.Title, 2, 2);
						col.Add(node);
						node.Tag = taskofc;

						// The dummy child lets this task's subtasks be loaded on its first
						// expansion.
						if (ALBEZO.BusinessLogic.Operations.TaskService.HasSubTasks(taskofc))
							node.AddDummyNode();

					}
				}

				else if (ent is BusinessLogic.Entities.Task)
				{
					BusinessLogic.Entities.Task tsk = (BusinessLogic.Entities.Task) parentNode.Tag;
                    BusinessLogic.Entities.TaskCollection subtasks = ALBEZO.BusinessLogic.Operations.TaskService.GetSubtasksForTask(tsk);
					foreach(BusinessLogic.Entities.Task task in subtasks)
					{
						TreeNodeBase node = new TreeNodeBase(task.Title, 2, 2);
						col.Add(node);
						node.Tag = task;

						if (ALBEZO.BusinessLogic.Operations.TaskService.HasSubTasks(task))
							node.AddDummyNode();
					}
				}
			}
		}

		private void SetNodeBoldMode(Infragistics.Win.UltraWinTree.UltraTreeNode node, bool isBold)
		{
		}
		#endregion
	}
}
