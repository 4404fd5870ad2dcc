/*
 * Infragistics counterpart of the native provider: nodes are requested through a TreeViewStrategy,
 * and child requests also take the parent TreeNodeBase and cancelable node event arguments.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace ALBEZO.Common.GUI
{
	using System.Windows.Forms;
	using Infragistics.Win.UltraWinTree;

	//----------------------------------------
	public interface ITreeViewDataProvider	
	//----------------------------------------
	{
		void RequestCustomerNodes(TreeViewStrategy treeView);

		void RequestProjectNodes(TreeViewStrategy treeView, TreeNodeBase node, CancelableNodeEventArgs e);

		void RequetTaskNodes(TreeViewStrategy treeView, TreeNodeBase node, CancelableNodeEventArgs e);
	}
}
