/*
 * A tree view whose check boxes cascade: unchecking a node also unchecks its whole subtree, and a
 * node can only be checked while its parent is checked. Native handling of left double-clicks is
 * suppressed, and a left double-click on a node with children checks it and its entire subtree and
 * expands it.
 */
using System;
using System.Linq;

namespace ALBEZO.Controls.CopyEntity
{
    class CopyTreeView : System.Windows.Forms.TreeView
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;

        public CopyTreeView()
        {
        }

        #region Overrides

        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg != WM_LBUTTONDBLCLK)
                base.DefWndProc(ref m);
        }

        protected override void OnNodeMouseDoubleClick(System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Node.Nodes.Count > 0)
            {
                // The parent is checked first, so the children's BeforeCheck events see a checked
                // parent and are not cancelled.
                e.Node.Checked = true;
                CheckedChildNodes(e.Node.Nodes, true, true);
                e.Node.ExpandAll();
            }
        }

        protected override void OnBeforeCheck(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // Checked still holds the state before the change, so true means the node is being
            // unchecked.
            if (e.Node.Checked)
            {
                if (e.Node.Nodes.Count > 0)
                    CheckedChildNodes(e.Node.Nodes, false, true);
            }
            else
            {
                // Root nodes have no parent, so they can always be checked.
                if (e.Node.Parent != null && !e.Node.Parent.Checked)
                    e.Cancel = true;
            }

            base.OnBeforeCheck(e);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// With true, each root is checked before its children, so the parent rule never cancels
        /// any of them.
        /// </summary>
        public void SetCheckedForAllNodes(bool value)
        {
            if (Nodes.Count > 0)
                CheckedChildNodes(Nodes, value, true);
        }

        #endregion

        #region Private Methods

        private bool IsCursorOverNode()
        {
            System.Drawing.Point point = System.Windows.Forms.Cursor.Position;

            point = this.PointToClient(point);

            System.Windows.Forms.TreeNode node = GetNodeAt(point);

            if (node != null)
            {
                if (node.Bounds.Contains(point))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Each node is set before its children are visited.
        /// </summary>
        private void CheckedChildNodes(System.Windows.Forms.TreeNodeCollection nodes, bool value, bool lookSubItems)
        {
            System.Windows.Forms.TreeNode node;
            foreach (System.Windows.Forms.TreeNode tn in nodes)
            {
                node = tn as System.Windows.Forms.TreeNode;
                node.Checked = value;

                if (node.Nodes.Count > 0 && lookSubItems)
                    CheckedChildNodes(node.Nodes, value, lookSubItems);
            }
        }


        #endregion
    }
}
