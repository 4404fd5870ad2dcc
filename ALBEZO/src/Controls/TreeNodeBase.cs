namespace ALBEZO.Controls
{
    /// <summary> This class defines the base object for the UI TreeView treeview.
	/// </summary>
	public class TreeNodeBase : Infragistics.Win.UltraWinTree.UltraTreeNode
	{
		/// <summary>
		/// Creates a node with no image, used for placeholder and dummy children.
		/// </summary>
		public TreeNodeBase(string text) : base(null, text)
		{}
		public TreeNodeBase(string text, int imageIndex, int selectedIndex) : base(null, text)
		{
			// Only imageIndex is applied; selectedIndex has no effect on the node.
			Override.NodeAppearance.Image = imageIndex;
		}

		#region Initializing dummy nodes and children

		/// <summary>Checks if node has a specific dummy node child.
		///</summary>	 
		public virtual bool HasDummyNode
		{
			// A node counts as unexpanded when its first child carries the placeholder text, so
			// its real children are still to be loaded.
			get
			{
				//used to check if a specific node has child/dummy node. 
				//If so is expanded and children are filled then
				return (Nodes.Count > 0 && Nodes[0].Text == "@@Dummy@@");
			}
		}

		/// <summary>Adds a dummy node
		/// </summary>	 
		public virtual void AddDummyNode()
		{
			Nodes.Add(new TreeNodeBase("@@Dummy@@"));
		}
		

		/// <summary>Removes a dummy node.
		/// </summary>	 
		public virtual void RemoveDummyNode()
		{
			// Removes the placeholder only when it is the sole child, so a node already filled
			// keeps its children.
			if (this.Nodes.Count == 1 && this.Nodes[0].Text == "@@Dummy@@")
				this.Nodes[0].Remove();
		}
		#endregion
	}
}
