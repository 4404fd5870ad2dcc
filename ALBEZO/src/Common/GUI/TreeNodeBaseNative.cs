using System.Windows.Forms;

namespace ALBEZO.Common.GUI
{
    /// <summary>
    /// A node of the plain WinForms customer/project/task trees; a dummy child marks a node whose
    /// children are not loaded yet.
    /// </summary>
    public class TreeNodeBaseNative : TreeNode
    {
        private const string DummyText = "@@Dummy@@";

        public TreeNodeBaseNative(string text, int imageIndex, int selectedImageIndex)
            : base(text, imageIndex, selectedImageIndex)
        {
        }

        public bool HasDummyNode
        {
            get { return Nodes.Count > 0 && Nodes[0].Text == DummyText; }
        }

        public void AddDummyNode()
        {
            Nodes.Add(DummyText);
        }

        public void RemoveDummyNode()
        {
            if (Nodes.Count == 1 && Nodes[0].Text == DummyText)
                Nodes[0].Remove();
        }
    }
}
