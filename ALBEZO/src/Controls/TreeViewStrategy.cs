/*
 * Tree control that shows the customer hierarchy supplied by an ITreeViewDataProvider and loads
 * children lazily. Fill asks the provider for the root customers, and expanding a node that still
 * holds its dummy child removes it and requests projects or tasks according to the node's Tag.
 * Mouse clicks and the context menu popup are turned into ObjectSelected, PopupMenuSelected,
 * EmptyPopupMenuSelected and EmptyTreeobjectSelected events, with _selectedNode and
 * _emptyPopupRaised carrying state from a mouse-down to the popup that follows it.
 */
using System;

namespace ALBEZO.Controls
{

	/// <summary>
	/// Supplies nodes to a TreeViewStrategy; the customer call fills the root, and the other two
	/// fill the children of the node being expanded.
	/// </summary>
	public interface ITreeViewDataProvider
	{
		void RequestCustomerNodes(TreeViewStrategy treeView);
		void RequestProjectNodes(TreeViewStrategy treeView, TreeNodeBase node, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e);	
		void RequetTaskNodes(TreeViewStrategy treeView, TreeNodeBase node, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e);
	}


	public class TreeViewStrategy : Infragistics.Win.UltraWinTree.UltraTree
	{
		#region Private fields
		private ITreeViewDataProvider _dataProvider;
		/// <summary>
		/// Node under the last left or right mouse-down, null when that click hit empty space; the
		/// context menu popup reads it.
		/// </summary>
		private TreeNodeBase _selectedNode;
		
		/// <summary>
		/// Node that was active before the last click, except after the first click, when it takes
		/// the clicked node.
		/// </summary>
		private TreeNodeBase _oldSelectedNode;
		/// <summary>
		/// Set when OnMouseDown has already raised EmptyPopupMenuSelected, so the following popup
		/// does not raise it a second time; the popup clears it.
		/// </summary>
		private bool _emptyPopupRaised;
		#endregion

		#region Constructors
		public TreeViewStrategy() : base() 
		{
			// Starts as a placeholder rather than null, so a popup before any click is not treated
			// as an empty-space popup and handlers receive this node.
			_selectedNode = new TreeNodeBase("none");
			_oldSelectedNode = null;
			this.ContextMenu = new System.Windows.Forms.ContextMenu();
			this.ContextMenu.Popup += new EventHandler(OnContextMenuPopup);
			this.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(OnAfterSelect);
		}
		#endregion

		#region Public properties
		public TreeNodeBase OldSelectedNode
		{
			get { return _oldSelectedNode; }
		}

		/// <summary>
		/// Setting the provider only raises DataSourceChanged; the tree is not reloaded until Fill
		/// is called.
		/// </summary>
		public ITreeViewDataProvider DataSource
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				_dataProvider = value;
				OnDataSourceChanged( EventArgs.Empty );
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Requires DataSource to be set, which is asserted only in debug builds. Clears all nodes
		/// and reloads the root customers; the finally block restores the cursor even if loading
		/// throws.
		/// </summary>
		public void Fill()
		{
			System.Diagnostics.Debug.Assert((_dataProvider != null));

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				Nodes.Clear();
				_dataProvider.RequestCustomerNodes(this);	
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}
		#endregion		

		#region Protected methods and event handlers
		private void OnContextMenuPopup (object sender, EventArgs e)
		{
			TreeNodeBase selectedNode = _selectedNode;
			System.Windows.Forms.ContextMenu popupMenu = this.ContextMenu;
			// With no node under the last click, EmptyPopupMenuSelected fires first (unless
			// OnMouseDown already raised it for this right-click), then PopupMenuSelected with a null node.
			if (selectedNode == null && EmptyPopupMenuSelected != null && !_emptyPopupRaised)
				EmptyPopupMenuSelected(null, popupMenu);
			_emptyPopupRaised = false;
			
			// PopupMenuSelected fires on every popup that has subscribers, receiving null as the
			// node when the click hit empty space.
			if ( PopupMenuSelected != null)
				PopupMenuSelected(selectedNode, this.ContextMenu);
		}

		private void OnAfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			// Only the first new selection's Tag is forwarded; an empty selection raises nothing.
			if (ObjectSelected != null && e.NewSelections.Count >0)
				ObjectSelected(e.NewSelections[0].Tag);
		}
		
		public event ObjectSelectEventHandler ObjectSelected;
		public delegate void ObjectSelectEventHandler(object selectedObject);
		
		public event PopupMenuSelectedEventHandler PopupMenuSelected;
		public delegate void PopupMenuSelectedEventHandler(object treeNode, object popupMenu);
		
		public event EmptyPopupMenuSelectedEventHandler EmptyPopupMenuSelected;
		public delegate void EmptyPopupMenuSelectedEventHandler(object sender, object popupMenu);
		
		public event EmptyTreeObjectSelectedEventHandler EmptyTreeobjectSelected;
		public delegate void EmptyTreeObjectSelectedEventHandler();

		public EventHandler DataSourceChanged;

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{		
			if (e.Button == System.Windows.Forms.MouseButtons.Right || e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// The cast relies on every node being a TreeNodeBase, as the data provider creates
				// them; GetNodeFromPoint gives null over empty space.
				_selectedNode = (TreeNodeBase) this.GetNodeFromPoint(e.X, e.Y);

				// Example: a first click on node A sets the old node to A; a later click on B
				// stores the previously active node as old and activates B, or clears the active
				// node if the click missed. A first click that misses leaves it null, so the next
				// click takes this branch again.
				if (_oldSelectedNode == null)
				{
					_oldSelectedNode = _selectedNode;
				}
				else
				{
					_oldSelectedNode = (TreeNodeBase) base.ActiveNode;

					if(_selectedNode != null)
						this.ActiveNode = _selectedNode;
					else
						this.ActiveNode = null;
				}
			}

			base.OnMouseDown (e);
			
			// Cleared before it may be set, so the popup skips its own empty event only when this
			// mouse-down was a right click on empty space.
			_emptyPopupRaised = false;
			// The whole chain runs only when ObjectSelected has subscribers: a hit node raises
			// ObjectSelected with its Tag, a right click on empty space raises
			// EmptyPopupMenuSelected, and a left click on empty space raises
			// EmptyTreeobjectSelected.
			if (ObjectSelected != null)
				if (_selectedNode != null)
					ObjectSelected(_selectedNode.Tag);
				else if (e.Button == System.Windows.Forms.MouseButtons.Right && EmptyPopupMenuSelected != null)
				{
					_emptyPopupRaised = true;
					EmptyPopupMenuSelected(this, this.ContextMenu);
				}
				else if (e.Button == System.Windows.Forms.MouseButtons.Left && EmptyTreeobjectSelected != null)
					EmptyTreeobjectSelected();
		}

		protected override void OnBeforeExpand(Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e)
		{
			TreeNodeBase node = (TreeNodeBase) e.TreeNode;

			System.Diagnostics.Debug.Assert(node != null);

			// A dummy child means the children were never loaded; nodes without one expand with
			// the children they already hold.
			if (node.HasDummyNode)
			{
				// Removed before loading, so a later expand finds no dummy and does not fetch the
				// children again.
				node.RemoveDummyNode();

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				try
				{
					// Customer nodes load projects, Project and Task nodes load tasks, and any
					// other Tag loads nothing.
					if (node.Tag is BusinessLogic.Entities.Customer)
						_dataProvider.RequestProjectNodes(this, node, e);
					else if (node.Tag is BusinessLogic.Entities.Project || node.Tag is BusinessLogic.Entities.Task)
						_dataProvider.RequetTaskNodes(this, node, e);
				}
				finally
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
			}
			// The base handler runs after the loaded children are in place.
			base.OnBeforeExpand (e);
		}

		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			if(DataSourceChanged != null)
				DataSourceChanged(this, e);
		}

		#endregion		
	}
}
