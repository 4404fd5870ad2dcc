/*
 * Fills a standard WinForms TreeView with customer, project and task nodes, passing the parent
 * node to child requests as a TreeNodeBaseNative.
 */
using System.Windows.Forms;

namespace ALBEZO.Common.GUI
{
	using System.Windows.Forms;
	
	//----------------------------------------
	public interface INativeTreeViewDataProvider	
	//----------------------------------------
	{
		
		void RequestCustomerNodes(TreeView treeView, bool fillAllSubitems);

		void RequestProjectNodes(TreeView treeView, TreeNodeBaseNative node);

		void RequetTaskNodes(TreeView treeView, TreeNodeBaseNative node);


		/// <summary>
		/// These three requests start from a business entity rather than a tree node.
		/// </summary>
		void RequestAllNodesForCustomer(BusinessLogic.Entities.Customer customer, TreeView treeView);

		void RequestAllNodesForProject(BusinessLogic.Entities.Project project, TreeView treeView);

		void RequestAllNodesForTask(BusinessLogic.Entities.Task task, TreeView treeView);

	}
}
