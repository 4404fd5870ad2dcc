/*
 * Extends the tree view so that clicks on a node's check box or image keep checks consistent up
 * and down the hierarchy. A left click there on a checked node checks all its ancestors and
 * descendants, and on an unchecked node it clears its descendants. A left double-click is withheld
 * from the native control, and a double-click on a checked node's hit area expands its subtree.
 * SetCheckedForAllNodes lets the form set every node at once.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace ALBEZO.Controls
{
    public class CopyTreeView : TreeView
    {
        #region Constructors

        public CopyTreeView()
            : base()
        {}

        #endregion

        #region Protected methods

        protected override void DefWndProc(ref Message m)
        {
            // A left double-click is dropped before it reaches the native tree control, so its
            // built-in double-click response does not run; every other message goes through
            // unchanged.
            const int WM_LBUTTONDBLCLK = 0x0203;

            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // Suppress the native double-click handling
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// The hit area lies left of node.Bounds, which covers only the text. It spans the check
        /// box, sized from the current visual style or 13 by 13 without one, plus the node's
        /// selected image and a 3-pixel gap when that index is in the list.
        /// </summary>
        private Rectangle GetRectangleForCatchClick(TreeNode node)
        {
            Size checkSize;
            if (Application.RenderWithVisualStyles)
                checkSize = new VisualStyleRenderer(VisualStyleElement.Button.CheckBox.UncheckedPressed.ClassName, VisualStyleElement.Button.CheckBox.UncheckedPressed.Part, 1).GetPartSize(CreateGraphics(), ThemeSizeType.Draw);
            else
                checkSize = new Size(13, 13);

            int imageIndex = node.SelectedImageIndex;
            int iWidth = 0;
            if (ImageList.Images.Count-1 >= imageIndex)
                iWidth = ImageList.Images[imageIndex].Size.Width + 3;

            // Example: Bounds.X 40, box 13, image 16+3 gives X 8 and width 32; the width is the
            // sum of the sizes, so it ends where the text starts.
            return new Rectangle(node.Bounds.X - checkSize.Width - iWidth
                , node.Bounds.Y
                , checkSize.Width + iWidth
                , node.Bounds.Height);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if (GetRectangleForCatchClick(e.Node).Contains(e.Location) && e.Button == MouseButtons.Left)
            {
                // Example: checking a grandchild whose ancestors are unchecked checks its parent
                // and the root, then every descendant; its ancestors are already checked by the
                // time the child test runs.
                if (e.Node.Checked)
                {
                    if (e.Node.Parent != null && !e.Node.Parent.Checked)
                    {
                        CheckParentNodes(e.Node.Parent);
                    }
                    if (e.Node.Nodes.Count > 0 && (e.Node.Parent == null || (e.Node.Parent != null && e.Node.Parent.Checked)))
                    {
                        CheckedChildNodes(e.Node.Nodes, true, true);
                    }
                }
                else
                {
                    // Clearing a node clears its whole subtree but leaves its ancestors checked.
                    if (e.Node.Nodes.Count > 0)
                    {
                        CheckedChildNodes(e.Node.Nodes, false, true);
                    }
                }
            }

            base.OnNodeMouseClick(e);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            if (GetRectangleForCatchClick(e.Node).Contains(e.Location) && e.Button == MouseButtons.Left)
            {
                if (e.Node.Checked)
                {
                    if (e.Node.Nodes.Count > 0 && (e.Node.Parent == null || (e.Node.Parent != null && e.Node.Parent.Checked)))
                    {
                        e.Node.ExpandAll();
                    }
                }                
            }
        }


        #endregion

        #region Public methods

        public void SetCheckedForAllNodes(bool value)
        {
            if (this.Nodes.Count > 0)
                CheckedChildNodes(Nodes, value, true);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sets every node in the collection and, when lookSubItems is true, recurses depth first
        /// through each subtree.
        /// </summary>
        private void CheckedChildNodes(TreeNodeCollection nodes, bool value, bool lookSubItems)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = value;
                if (node.Nodes.Count > 0 && lookSubItems)
                    CheckedChildNodes(node.Nodes, value, lookSubItems); 
            }
        }

        /// <summary>
        /// Checks the node itself, then each ancestor up to the root.
        /// </summary>
        private void CheckParentNodes(TreeNode startNode)
        {
            startNode.Checked = true;
            if (startNode.Parent != null) // if the parent node exists
            {
                CheckParentNodes(startNode.Parent);
            }
        }

        #endregion
    }
}
