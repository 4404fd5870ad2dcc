using System.Windows.Forms;

namespace ALBEZO.Controls.ItemsOperations
{
	/// <summary>
	/// The row of group operation buttons above a grid.
	/// </summary>
	public class GroupOperationButtonPanel : FlowLayoutPanel
	{
		public GroupOperationButtonPanel()
		{
			WrapContents = false;
		}
	}
}
