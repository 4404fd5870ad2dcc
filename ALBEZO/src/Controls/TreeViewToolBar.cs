using System.Windows.Forms;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Expand all and Collapse all buttons for a tree.
    /// </summary>
    public class TreeViewToolBar : ToolStrip
    {
        public TreeViewToolBar()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.None;
            Items.Add("Expand all", null, delegate { if (Tree != null) Tree.ExpandAll(); });
            Items.Add("Collapse all", null, delegate { if (Tree != null) Tree.CollapseAll(); });
        }

        public TreeView Tree { get; set; }
    }
}
