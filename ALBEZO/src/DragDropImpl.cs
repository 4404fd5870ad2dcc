/*
 * Lets users drag project and task nodes within a tree control to copy or move them, drawing a
 * custom drag image through the native image-list drag helpers. The constructor wires the tree's
 * drag events and a 100 ms timer. ItemDrag records the dragged node and starts the drag, DragOver
 * picks a copy or move effect and rejects invalid targets, and DragDrop calls the project and task
 * services and then adds a node under the target. _dragNode and _currentEffect are shared between
 * these handlers, and DragDrop relies on DragOver having set the effect first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinTree;

using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.GUI
{
    public class DragDropImpl
    {
        #region fields

        /// <summary>
        /// The tree whose drag events this class handles; it is also used for coordinate conversion
        /// and node lookup.
        /// </summary>
        private TreeViewStrategy _tree;
        /// <summary>
        /// Node picked up in ItemDrag; DragOver and DragDrop read it, and it is cleared to null
        /// after a drop onto a different node.
        /// </summary>
        private TreeNodeBase _dragNode;
        /// <summary>
        /// Last node hovered in DragOver, so the active node changes only when the pointer reaches
        /// a different node.
        /// </summary>
        private TreeNodeBase _tempDropNode = null;
        /// <summary>
        /// Effect chosen in DragOver from the mouse button state; DragDrop and GiveFeedback compare
        /// against it.
        /// </summary>
        private DragDropEffects _currentEffect;
        private Timer _timer;
        private ImageList _imageListDrag;
        /// <summary>
        /// Supplied image list; its first image is drawn as the icon inside the drag bitmap.
        /// </summary>
        private ImageList _imageListTreeView;
        #endregion
        #region constructors
        public DragDropImpl(TreeViewStrategy tree, ImageList imgList)
        {       
            _tree = tree;
            _tree.ItemDrag += new ItemDragEventHandler(ItemDrag);
            _tree.DragOver += new DragEventHandler(DragOver);
            _tree.DragDrop += new DragEventHandler(DragDrop);
            _tree.DragEnter += new DragEventHandler(DragEnter);
            _tree.DragLeave += new EventHandler(DragLeave);
            _tree.GiveFeedback += new GiveFeedbackEventHandler(GiveFeedback);
            _imageListDrag = new ImageList();
            _imageListTreeView = imgList;
            // Runs while the pointer is inside the tree during a drag: DragEnter enables it, and
            // DragLeave or a completed drop disables it.
            _timer = new Timer();
            _timer.Tick += new EventHandler(timer_Tick);
            _timer.Interval = 100;
        }
        #region Eventhandling
        /// <summary>
        /// Builds a bitmap as wide as the node bounds plus one indent, draws the first tree image
        /// at the left and the node text from the indent onward, and uses it as the drag image.
        /// DoDragDrop blocks until the drag finishes, after which the image drag is ended.
        /// </summary>
        private void ItemDrag(object sender, ItemDragEventArgs e)
        {
            _dragNode = (TreeNodeBase)e.Item;
            _tree.ActiveNode = _dragNode;
            // Cleared first so that index 0 passed to BeginDrag is this drag's bitmap.
            _imageListDrag.Images.Clear();
            _imageListDrag.ImageSize = new Size(_dragNode.Bounds.Size.Width + _tree.Indent, _dragNode.Bounds.Height);

            Bitmap bmp = new Bitmap(_dragNode.Bounds.Width + _tree.Indent, _dragNode.Bounds.Height);
            Graphics gfx = Graphics.FromImage(bmp);
            
            gfx.DrawImage(this._imageListTreeView.Images[0], 0, 0);
            gfx.DrawString(_dragNode.Text, _tree.Font,
                new SolidBrush(_tree.ForeColor), (float)_tree.Indent, 1.0f);
            _imageListDrag.Images.Add(bmp);

            Point p = _tree.PointToClient(Control.MousePosition);
            // The hotspot keeps the pointer at the same spot over the text. For example, with the
            // pointer at x=50, an indent of 19 and a node left edge of 30, dx = 50 + 19 - 30 = 39.
            int dx = p.X + _tree.Indent - _dragNode.Bounds.Left;
            int dy = p.Y - _dragNode.Bounds.Top;

            if (DragHelper.ImageList_BeginDrag(_imageListDrag.Handle, 0, dx, dy))
            {
                _tree.DoDragDrop(bmp, DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move);
                DragHelper.ImageList_EndDrag();
            }
        }

        /// <summary>
        /// Bit 1 of KeyState is the left mouse button: if it is set the effect is Move, otherwise
        /// Copy. Customer nodes and a missing drag node force None. The handler also moves the drag
        /// image and highlights the node under the pointer.
        /// </summary>
        private void DragOver(object sender, DragEventArgs e)
        {    
            if ((e.KeyState & 1) == 1)
                _currentEffect = DragDropEffects.Move;           
            else
                _currentEffect = DragDropEffects.Copy;
            
            if (_dragNode == null || _dragNode.Tag is Customer)
                _currentEffect = DragDropEffects.None;

            Point formP = _tree.PointToClient(new Point(e.X, e.Y));
            DragHelper.ImageList_DragMove(formP.X - _tree.Left, formP.Y - _tree.Top);

            TreeNodeBase dropNode = (TreeNodeBase)_tree.GetNodeFromPoint(_tree.PointToClient(new Point(e.X, e.Y)));

            if (dropNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = _currentEffect;

            // The drag image is hidden while the active node changes and repaints, then shown
            // again.
            if (_tempDropNode != dropNode)
            {
                DragHelper.ImageList_DragShowNolock(false);
                _tree.ActiveNode = dropNode;
                DragHelper.ImageList_DragShowNolock(true);
                _tempDropNode = dropNode;
            }

            UltraTreeNode treeNode = dropNode;

            // Walks up through the drop node's ancestors. If any ancestor is the dragged node, the
            // drop would place a node under its own descendant, so the effect becomes None.
            while (treeNode.Parent != null)
            {
                if (treeNode.Parent == _dragNode)
                {
                    e.Effect = DragDropEffects.None;
                    break;
                }
                treeNode = treeNode.Parent;
            }
        }

        /// <summary>
        /// Hides the drag image and stops the timer when the pointer leaves the tree.
        /// </summary>
        private void DragLeave(object sender, EventArgs e)
        {
            DragHelper.ImageList_DragLeave(((Control)_tree).Handle);
            _timer.Enabled = false;
        }

        /// <summary>
        /// Shows the drag image at the pointer position relative to the tree's location and starts
        /// the timer.
        /// </summary>
        private void DragEnter(object sender, DragEventArgs e)
        {
            DragHelper.ImageList_DragEnter(((Control)_tree).Handle, e.X - ((Control)_tree).Left, e.Y - ((Control)_tree).Top);
            _timer.Enabled = true;
        }

        /// <summary>
        /// Dispatches on the current effect and the exact runtime type of the dragged item. A
        /// Project may only go under a Customer, and a Task under a Project or under another Task.
        /// Any other combination returns without changing the tree. imagenumber selects the new
        /// node's icon: 1 for projects, 2 for tasks.
        /// </summary>
        private void DragDrop(object sender, DragEventArgs e)
        {
            DragHelper.ImageList_DragLeave(((Control)_tree).Handle);

            TreeNodeBase targetNode = (TreeNodeBase)_tree.GetNodeFromPoint(_tree.PointToClient(new Point(e.X, e.Y)));
            Solvetix.Core.Interfaces.IDomainObject affectedItem = null;

            int imagenumber = 0;

            if (_currentEffect == DragDropEffects.Copy)
            {
                if (_dragNode.Tag.GetType() == typeof(Project))
                {
                    imagenumber = 1;
                    if (targetNode.Tag.GetType() == typeof(Customer))
                    {
                        Project copiedProject = _dragNode.Tag as Project;
                        Customer parentCust = targetNode.Tag as Customer;
                        ProjectService.CopyProject(copiedProject, parentCust);
                        affectedItem = copiedProject.GetAsDomainObject();
                    }
                    else return;
                }
                else if (_dragNode.Tag.GetType() == typeof(Task))
                {
                    imagenumber = 2;
                    if (targetNode.Tag is Project)
                    {
                        Task moveTask = TaskService.CopyTask(
                            _dragNode.Tag as Task,
                            targetNode.Tag as Project,
                            null);
                        affectedItem = moveTask.GetAsDomainObject();
                    }
                    else if (targetNode.Tag is Task)
                    {
                        Task parentTask = targetNode.Tag as Task;
                        // A task target holds only its ProjectID, so the owning project is looked
                        // up before copying the task beneath it.
                        Project parentProject = ProjectService.GetProjectByID(parentTask.ProjectID);

                        Task moveTask = TaskService.CopyTask(
                            _dragNode.Tag as Task,
                            parentProject,
                            parentTask);

                        affectedItem = moveTask.GetAsDomainObject();
                    }
                    else return;
                }
            }
            else if (_currentEffect == DragDropEffects.Move)
            {
                if (_dragNode.Tag.GetType() == typeof(Project))
                {
                    imagenumber = 1;
                    if (targetNode.Tag.GetType() == typeof(Customer))
                    {
                        Project movedProject = _dragNode.Tag as Project;
                        Customer parentCust = targetNode.Tag as Customer;
                        ProjectService.MoveProject(movedProject, parentCust);
                        affectedItem = movedProject.GetAsDomainObject();
                    }
                    else return;
                }
                else if (_dragNode.Tag.GetType() == typeof(Task))
                {
                    imagenumber = 2;
                    if (targetNode.Tag is Project)
                    {
                        TaskService.MoveTask(
                            _dragNode.Tag as Task,
                            targetNode.Tag as Project,
                            null);
                        affectedItem = _dragNode.Tag as Solvetix.Core.Interfaces.IDomainObject;
                    }
                    else if (targetNode.Tag is Task && targetNode != _dragNode)
                    {
                        Task moveTask = _dragNode.Tag as Task;
                        Task parentTask = targetNode.Tag as Task;

                        Project parentProject = ProjectService.GetProjectByID(parentTask.ProjectID);

                        TaskService.MoveTask(
                            _dragNode.Tag as Task,
                            parentProject,
                            parentTask);

                        affectedItem = _dragNode.Tag as Solvetix.Core.Interfaces.IDomainObject;
                    }
                    else return;
                }
            }
         
            // On Move, the dragged node is removed from its parent's collection, or from the root
            // collection if it has no parent. In both modes a new node with the same text and the
            // chosen icon is added under the target and tagged with the affected domain object.
            // The target is then expanded, and the drag state is reset.
            if (_dragNode != targetNode)
            {
                if (_currentEffect == DragDropEffects.Move)
                {
                    if (_dragNode.Parent == null)
                        _tree.Nodes.Remove(_dragNode);
                    else
                        _dragNode.Parent.Nodes.Remove(_dragNode);
                }

                TreeNodeBase newNode = new TreeNodeBase(_dragNode.Text, imagenumber, imagenumber);
                targetNode.Nodes.Add(newNode);
                newNode.Tag = affectedItem;

                targetNode.ExpandAll();
                _dragNode = null;
                _timer.Enabled = false;
            }
        }

        /// <summary>
        /// While the effect matches the one chosen in DragOver, the default drag cursors are
        /// suppressed and the tree shows the normal arrow, so only the image-list drag image marks
        /// the drag.
        /// </summary>
        private void GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (e.Effect == _currentEffect)
            {
                e.UseDefaultCursors = false;
                ((Control)_tree).Cursor = Cursors.Default;
            }
            else
                e.UseDefaultCursors = true;
        }

        /// <summary>
        /// On each tick, checks whether the pointer is within 30 pixels of the tree's top or bottom
        /// edge, over a node that has a visible neighbour in that direction. If so, the tree is
        /// repainted with the drag image hidden during the refresh so the image is not painted
        /// over.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            Point p = ((Control)_tree).PointToClient(Control.MousePosition);
            UltraTreeNode node = _tree.GetNodeFromPoint(p);

            if (node == null)
                return;

            if (p.Y < 30)
            {
                if (node.PrevVisibleNode != null)
                {
                    node = node.PrevVisibleNode;

                    DragHelper.ImageList_DragShowNolock(false);
                    ((Control)_tree).Refresh();
                    DragHelper.ImageList_DragShowNolock(true);
                }
            }
            else if (p.Y > ((Control)_tree).Size.Height - 30 && node.NextVisibleNode != null)
            {
                node = node.NextVisibleNode;

                DragHelper.ImageList_DragShowNolock(false);
                ((Control)_tree).Refresh();
                DragHelper.ImageList_DragShowNolock(true);
            }
        }
        #endregion
        #endregion
    }
}
