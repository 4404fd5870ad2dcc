using System;
using System.Windows.Forms;
using Rensatix.Windows.UI.Framework;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using ALBEZO.Localization;

namespace ALBEZO.Modules
{
    /// <summary>
    /// The tree of customers, projects and tasks (from ObjectsTree), with the pane of the selected
    /// node beside it. It adds and deletes customers, projects and tasks on the main window's
    /// commands; with no node selected it shows the pane of the null key, or the
    /// OnlyDefaultDataView pane while the database holds only the sample data.
    /// </summary>
    public class ObjectsTreeView : TreeNavigationView
    {
        private readonly System.ComponentModel.Container _components = new System.ComponentModel.Container();
        private readonly INativeTreeViewDataProvider _dataProvider = new NativeTreeViewDataProvider();

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ObjectsTreeView), name);
        }

        public ObjectsTreeView()
        {
            navigationTree.ImageList = new ALBEZOTreeViewImageList(_components).TreeViewImageList;
        }

        /// <summary>
        /// The panel holding the tree, left of the panes.
        /// </summary>
        public Panel NavigationTreePanel
        {
            get { return treeViewPanel; }
        }

        public override void OnShow()
        {
            base.OnShow();
            FillTree(null);
        }

        public override void PerformAction(object action)
        {
            base.PerformAction(action);

            TreeNode node = navigationTree.SelectedNode;
            object selected = node == null ? null : node.Tag;
            // A deleted node gives way to its parent; otherwise the node shown stays selected.
            object parent = node == null || node.Parent == null ? null : node.Parent.Tag;
            Form form = null;
            switch ((Actions)action)
            {
                case Actions.AddCustomer:
                    form = AddEntityHelper.AddCustomer();
                    break;
                case Actions.AddProject:
                    form = AddEntityHelper.AddProject(ObjectsTree.Customers, FindId<Customer>(node, c => c.CustomerID));
                    break;
                case Actions.AddTask:
                    form = AddEntityHelper.AddTask(ObjectsTree.Customers, ObjectsTree.Projects, ObjectsTree.Tasks,
                        FindId<Customer>(node, c => c.CustomerID), FindId<Project>(node, p => p.ProjectID),
                        selected is Task ? ((Task)selected).TaskID : -1);
                    break;
                case Actions.DeleteCustomer:
                    if (!(selected is Customer) || !Confirm("ConfirmDeleteCustomer", ((Customer)selected).CompanyName))
                        return;
                    CustomerService.SetIsDeleted((Customer)selected);
                    selected = parent;
                    break;
                case Actions.DeleteProject:
                    if (!(selected is Project) || !Confirm("ConfirmDeleteProject", ((Project)selected).Name))
                        return;
                    ProjectService.DeleteProject((Project)selected);
                    selected = parent;
                    break;
                case Actions.DeleteTask:
                    if (!(selected is Task) || !Confirm("ConfirmDeleteTask", ((Task)selected).Title))
                        return;
                    TaskService.DeleteTask((Task)selected);
                    selected = parent;
                    break;
                default:
                    return;
            }
            // The add dialogs reload ObjectsTree themselves when they add.
            if (form == null)
                ObjectsTree.FillData();
            else if (form.DialogResult != DialogResult.OK)
                return;
            FillTree(selected);
        }

        /// <summary>
        /// Rebuilds the tree from ObjectsTree and selects the node of the entity, or, when it is
        /// not there, shows the pane for no selection.
        /// </summary>
        private void FillTree(object entity)
        {
            navigationTree.BeginUpdate();
            navigationTree.Nodes.Clear();
            _dataProvider.RequestCustomerNodes(navigationTree, true);
            navigationTree.EndUpdate();

            TreeNode node = entity == null ? null : Find(navigationTree.Nodes, (Entity)entity);
            if (node != null)
            {
                navigationTree.SelectedNode = node;
                node.EnsureVisible();
            }
            else if (tablesKey.ContainsKey(typeof(OnlyDefaultDataView)) && DefaultDataService.IsOnlyDefaultDataInDb())
                SelectPane((int)tablesKey[typeof(OnlyDefaultDataView)], true);
            else if (tablesKey.ContainsKey(emptyGuid))
                SelectPane((int)tablesKey[emptyGuid], true);
        }

        private static TreeNode Find(TreeNodeCollection nodes, Entity entity)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null && node.Tag.GetType() == entity.GetType() && Equals(((Entity)node.Tag).ID, entity.ID))
                    return node;
                TreeNode found = Find(node.Nodes, entity);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The id of the node's entity of type T, or of its nearest ancestor of that type; -1 for
        /// none.
        /// </summary>
        private static int FindId<T>(TreeNode node, Func<T, int> id) where T : class
        {
            for (; node != null; node = node.Parent)
                if (node.Tag is T)
                    return id((T)node.Tag);
            return -1;
        }

        private bool Confirm(string message, string name)
        {
            return MessageBox.Show(this, string.Format(GetString(message), name), ApplicationInfo.ALBEZO,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _components.Dispose();
            base.Dispose(disposing);
        }
    }
}
