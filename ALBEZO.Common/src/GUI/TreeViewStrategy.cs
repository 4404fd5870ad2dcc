using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common.GUI
{
	public class TreeViewStrategy : UltraTree
	{
		#region Events runtime declarations

		public delegate void PopupMenuSelectedEventHandler(object treeNode, object popupMenu);

		public delegate void EmptyPopupMenuSelectedEventHandler(object sender, object popupMenu); //when tree view is empty	

		public delegate void EmptyTreeObjectSelectedEventHandler(); //when tree object is empty

		public delegate void ObjectSelectEventHandler(object selectedObject);

		#endregion



		#region Local Variables

		// raised when the data provider is replaced
		public EventHandler DataSourceChanged;

		// holds the data object used to populate the tree
		private ITreeViewDataProvider _dataProvider;

		//Holds reference to TreeNodeBase selected by Mouse Down action.
		private TreeNodeBase _selectedNode;
		private bool _emptyPopupRaised;

		// reference to old selected node
		private TreeNodeBase _oldSelectedNode;

		#endregion



		#region Events

		/// <summary>
		/// Occurs when an object in the tree (e.g. Project, Task) is selected
		/// </summary>
		public event ObjectSelectEventHandler ObjectSelected;

		/// <summary>
		/// Occurs when a popup menu, associated to tree node, is selected
		/// </summary>
		public event PopupMenuSelectedEventHandler PopupMenuSelected;

		/// <summary>
		/// Occurs when a popup menu, associated to empty tree, is selected
		/// </summary>
		public event EmptyPopupMenuSelectedEventHandler EmptyPopupMenuSelected;

		/// <summary>
		/// Occurs when empty space is selected
		/// </summary>
		public event EmptyTreeObjectSelectedEventHandler EmptyTreeobjectSelected;

		#endregion



		/// <summary>
		/// The placeholder "none" node keeps _selectedNode non-null before the first click or
		/// selection.
		/// </summary>
		public TreeViewStrategy() : base()
		{
			_selectedNode = new TreeNodeBase("none");
			_oldSelectedNode = null;

			this.ContextMenu = new ContextMenu();
			this.ContextMenu.Popup += new EventHandler(OnContextMenuPopup);

			this.AfterSelect += new AfterNodeSelectEventHandler(OnAfterSelect);
		}



		#region Public Properties

		public TreeNodeBase OldSelectedNode
		{
			get { return _oldSelectedNode; }
		}

		public ITreeViewDataProvider TreeViewDataSource
		{
			get { return _dataProvider; }
			set 
			{
				_dataProvider = value;
				OnDataSourceChanged(EventArgs.Empty);
			}
		}

		#endregion

		#region Public Methods
		public void Fill()
		{
			// Fill requires TreeViewDataSource to be set. The finally block restores the cursor
			// even if the provider throws.
			Cursor.Current = Cursors.WaitCursor;
			
			try
			{
                this.Nodes.Clear();
                this._dataProvider.RequestCustomerNodes(this);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion



		#region Overriden Methods

		#region Event Invocation Methods

		/// <summary>
		/// Invoke the DataSourceChanged delegate
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			if (DataSourceChanged != null)
				DataSourceChanged(this, e);
		}

		#endregion


		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
			{
				// Null when the click lands on empty space. The popup handler reports that case as
				// an empty-tree menu.
				_selectedNode = (TreeNodeBase)this.GetNodeFromPoint(e.X, e.Y);

				// save pending changes of the current presenter before switching nodes
				if (_selectedNode != null && !_selectedNode.Equals(NavigationHelper.CurrentItem) &&
					NavigationHelper.CurrentPresenter != null && NavigationHelper.CurrentPresenter.IsDirty)
				{
					// When the save is declined or fails, the method returns before
					// base.OnMouseDown, so the click is swallowed and the current node stays
					// active.
					if (!NavigationHelper.CurrentPresenter.DoSave())
						return;
				}

				// The first click only records the clicked node. Later clicks keep the previous
				// active node as the old one, then activate and single-select the clicked node.
				if (_oldSelectedNode == null)
				{ _oldSelectedNode = _selectedNode;}
				else
				{
					_oldSelectedNode = (TreeNodeBase)ActiveNode;

					if (_selectedNode != null)
					{ 
						ActiveNode = _selectedNode;
						SelectedNodes.Clear();
						_selectedNode.Selected = true;
					}
					else
						ActiveNode = null;
				}
			}

			base.OnMouseDown(e);

			// The empty-tree events fire only when ObjectSelected has a subscriber. The right-click
			// event is raised whether or not a node was hit; the left-click one only on empty space.
			_emptyPopupRaised = false;
			if (ObjectSelected != null)
			{
				if (e.Button == MouseButtons.Right && EmptyPopupMenuSelected != null)
				{
					_emptyPopupRaised = true;
					EmptyPopupMenuSelected(this, this.ContextMenu);
				}
				else if (e.Button == MouseButtons.Left && _selectedNode == null && EmptyTreeobjectSelected != null)
				{
					EmptyTreeobjectSelected();
				}
			}
		}

		protected override void OnBeforeExpand(CancelableNodeEventArgs e)
		{
			// A dummy child marks a branch whose children are not loaded yet. It is removed before
			// the provider fills the branch, so it never sits beside real children.
			TreeNodeBase selectedNode = (TreeNodeBase)e.TreeNode;

			// populate child nodes for projects branches if not already populated
			if (selectedNode.HasDummyNode)
			{
				selectedNode.RemoveDummyNode();

				Cursor.Current = Cursors.WaitCursor;

				try
				{
					// Customers load projects. Projects and tasks both load tasks, so tasks can
					// nest.
					if (selectedNode.Tag is Customer)
						_dataProvider.RequestProjectNodes(this, selectedNode, e);
					else if (selectedNode.Tag is Project || selectedNode.Tag is ALBEZO.BusinessLogic.Entities.Task)
						_dataProvider.RequetTaskNodes(this, selectedNode, e);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			
			base.OnBeforeExpand(e);

			// Expanding can move the active node, so it is reset to the first selected node.
			if (this.SelectedNodes.Count > 0)
				this.ActiveNode = this.SelectedNodes[0];
		}

		protected override void OnAfterExpand(NodeEventArgs e)
		{
			TreeNodeBase selectedNode = (TreeNodeBase)e.TreeNode;
			// Clears a dummy that is still present, for example on a branch whose type matched
			// neither load branch above.
			if (selectedNode.HasDummyNode)
				selectedNode.RemoveDummyNode();

			base.OnAfterExpand(e);
		}

		#endregion



		#region Event Handler Methods

		private void OnContextMenuPopup(object sender, EventArgs e)
		{
			TreeNodeBase selectedNode = _selectedNode;
			ContextMenu popupMenu = this.ContextMenu;

			// EmptyPopupMenuSelected fires here unless OnMouseDown already raised it for this
			// right-click. PopupMenuSelected always gets the node, which may be null.
			if (selectedNode == null && EmptyPopupMenuSelected != null && !_emptyPopupRaised)
				EmptyPopupMenuSelected(null, popupMenu);
			_emptyPopupRaised = false;

			if (PopupMenuSelected != null)
				PopupMenuSelected(selectedNode, popupMenu);
		}

		private void OnAfterSelect(object sender, SelectEventArgs e)
		{
			if(this.ObjectSelected != null)
				if(e.NewSelections.Count > 0)
                {
					// Only the first new selection is reported and stored as the current item.
					this.ObjectSelected(e.NewSelections[0].Tag);

					NavigationHelper.CurrentItem = e.NewSelections[0];

					_selectedNode = e.NewSelections[0] as TreeNodeBase;

					UltraTreeNode activeNode = e.NewSelections[0];
					if (activeNode.Tag is ALBEZO.BusinessLogic.Entities.Task)
					{
						if (activeNode.Parent != null && activeNode.Parent.Tag is Project)
						{
							// NewTask is enabled only for regular users, and only when the task
							// sits directly under a project.
							GUIHelper.Manager.Commands["NewTask"].Enabled = NavigationHelper.CurrentUser.RoleId == Roles.Regular;
						}
					}
				}
		}

		#endregion
	}
}
