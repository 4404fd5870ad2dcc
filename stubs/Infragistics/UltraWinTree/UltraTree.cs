// Stand-in for the absent Infragistics tree control, on the plain WinForms TreeView: nodes are
// TreeNodes, the active/selected node is the TreeView's selected node, check boxes are the
// TreeView's, and the tree's events are raised from the TreeView's own. Own code from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public enum NodeStyle { Default, Standard, CheckBox }

    /// <summary>Settings for the nodes of a tree (or of one node).</summary>
    public class Override
    {
        private readonly Appearance _nodeAppearance = new Appearance();
        private NodeStyle _nodeStyle;
        internal event EventHandler Changed;

        public NodeStyle NodeStyle
        {
            get { return _nodeStyle; }
            set { _nodeStyle = value; if (Changed != null) Changed(this, EventArgs.Empty); }
        }
        public Appearance NodeAppearance { get { return _nodeAppearance; } }
    }

    /// <summary>Column layout of a tree; the tree shows only the node text here.</summary>
    public class UltraTreeColumnSet
    {
    }

    public class UltraTreeColumnSettings
    {
        public UltraTreeColumnSet RootColumnSet { get; set; }
    }

    /// <summary>A node of the tree.</summary>
    public class UltraTreeNode : TreeNode
    {
        private readonly TreeNodesCollection _nodes;
        private Override _override;

        public UltraTreeNode(string key, string text) : base(text)
        {
            Name = key ?? string.Empty;
            _nodes = new TreeNodesCollection(base.Nodes, this);
        }

        public string Key { get { return string.IsNullOrEmpty(Name) ? null : Name; } set { Name = value ?? string.Empty; } }
        public new TreeNodesCollection Nodes { get { return _nodes; } }
        public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }
        public new UltraTreeNode NextVisibleNode { get { return base.NextVisibleNode as UltraTreeNode; } }
        public new UltraTreeNode PrevVisibleNode { get { return base.PrevVisibleNode as UltraTreeNode; } }

        public UltraTreeNode RootNode
        {
            get
            {
                UltraTreeNode node = this;
                while (node.Parent != null) node = node.Parent;
                return node;
            }
        }

        /// <summary>Node settings; an image set on its appearance is shown beside the node.</summary>
        public Override Override
        {
            get
            {
                if (_override == null)
                {
                    _override = new Override();
                    // A node's NodeStyle only re-applies its image here, because check boxes
                    // follow the tree's Override alone, so one node cannot get its own check box
                    // style as it can in Infragistics.
                    _override.Changed += delegate { ApplyOverride(); };
                }
                return _override;
            }
        }

        internal void ApplyOverride()
        {
            if (_override == null) return;
            // Only an image-list index is shown; an Image object and the colours and font of the
            // node appearance change nothing here, while Infragistics draws them on the node.
            if (_override.NodeAppearance.Image is int)
                ImageIndex = SelectedImageIndex = (int)_override.NodeAppearance.Image;
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        public void CollapseAll() { Collapse(false); }

        public CheckState CheckedState
        {
            // Only two states are kept, so Indeterminate reads back as Unchecked and setting it
            // unchecks the node, whereas Infragistics keeps a third state for tri-state check
            // boxes.
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
            set { Checked = value == CheckState.Checked; }
        }

        /// <summary>True when this node is the tree's selected node; setting it selects it.</summary>
        public bool Selected
        {
            get { return TreeView != null && TreeView.SelectedNode == this; }
            set
            {
                if (TreeView == null) return;
                if (value) TreeView.SelectedNode = this;
                else if (TreeView.SelectedNode == this) TreeView.SelectedNode = null;
            }
        }
    }

    /// <summary>Walks the nodes of a collection.</summary>
    public class NodeEnumerator : IEnumerator
    {
        private readonly IEnumerator _inner;
        internal NodeEnumerator(IEnumerator inner) { _inner = inner; }
        public UltraTreeNode Current { get { return (UltraTreeNode)_inner.Current; } }
        object IEnumerator.Current { get { return _inner.Current; } }
        public bool MoveNext() { return _inner.MoveNext(); }
        public void Reset() { _inner.Reset(); }
    }

    /// <summary>The child nodes of a tree or node.</summary>
    public class TreeNodesCollection : IEnumerable
    {
        private readonly TreeNodeCollection _inner;

        internal TreeNodesCollection(TreeNodeCollection inner, UltraTreeNode parent)
        {
            _inner = inner;
        }

        public int Count { get { return _inner.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)_inner[index]; } }

        public UltraTreeNode Add(UltraTreeNode node) { _inner.Add(node); node.ApplyOverride(); return node; }
        public UltraTreeNode Add(string key, string text) { return Add(new UltraTreeNode(key, text)); }
        public void Remove(UltraTreeNode node) { _inner.Remove(node); }
        public void Clear() { _inner.Clear(); }

        public NodeEnumerator GetEnumerator() { return new NodeEnumerator(_inner.GetEnumerator()); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The selected nodes (the tree selects one node at a time).</summary>
    public class SelectedNodesCollection
    {
        private readonly List<UltraTreeNode> _nodes = new List<UltraTreeNode>();
        private readonly UltraTree _tree;

        internal SelectedNodesCollection(UltraTree tree) { _tree = tree; }
        internal SelectedNodesCollection(IEnumerable<UltraTreeNode> nodes) { _nodes.AddRange(nodes); }

        private List<UltraTreeNode> Nodes
        {
            get
            {
                // Selection is just the TreeView's one selected node, so Count is 0 or 1 and
                // equals the active node; Infragistics can select several nodes and keeps the
                // active node apart from them.
                if (_tree == null) return _nodes;
                _nodes.Clear();
                if (_tree.SelectedNode is UltraTreeNode) _nodes.Add((UltraTreeNode)_tree.SelectedNode);
                return _nodes;
            }
        }

        public int Count { get { return Nodes.Count; } }
        public UltraTreeNode this[int index] { get { return Nodes[index]; } }
        public void Clear() { if (_tree != null) _tree.SelectedNode = null; else _nodes.Clear(); }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public class BeforeCheckEventArgs : CancelableNodeEventArgs
    {
        public BeforeCheckEventArgs(UltraTreeNode node) : base(node) { }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void BeforeCheckEventHandler(object sender, BeforeCheckEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

    /// <summary>The tree control.</summary>
    public class UltraTree : TreeView, ISupportInitialize
    {
        private readonly TreeNodesCollection _nodes;
        private readonly SelectedNodesCollection _selectedNodes;
        private readonly UltraTreeColumnSettings _columnSettings = new UltraTreeColumnSettings();
        private Override _override = new Override();

        public UltraTree()
        {
            _nodes = new TreeNodesCollection(base.Nodes, null);
            _selectedNodes = new SelectedNodesCollection(this);
            _override.Changed += OnOverrideChanged;
        }

        public new TreeNodesCollection Nodes { get { return _nodes; } }
        public SelectedNodesCollection SelectedNodes { get { return _selectedNodes; } }
        public UltraTreeColumnSettings ColumnSettings { get { return _columnSettings; } }

        public Override Override
        {
            get { return _override; }
            set
            {
                _override.Changed -= OnOverrideChanged;
                _override = value ?? new Override();
                _override.Changed += OnOverrideChanged;
                OnOverrideChanged(this, EventArgs.Empty);
            }
        }

        private void OnOverrideChanged(object sender, EventArgs e)
        {
            CheckBoxes = _override.NodeStyle == NodeStyle.CheckBox;
        }

        /// <summary>The node that has the focus (the TreeView's selected node).</summary>
        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode as UltraTreeNode; }
            set { SelectedNode = value; }
        }

        public UltraTreeNode GetNodeFromPoint(int x, int y) { return GetNodeAt(x, y) as UltraTreeNode; }
        public UltraTreeNode GetNodeFromPoint(Point point) { return GetNodeAt(point) as UltraTreeNode; }

        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event BeforeNodeSelectEventHandler BeforeSelect;
        public new event AfterNodeChangedEventHandler AfterExpand;
        public new event AfterNodeChangedEventHandler AfterCheck;
        public new event BeforeCheckEventHandler BeforeCheck;

        protected virtual void OnAfterExpand(NodeEventArgs e) { if (AfterExpand != null) AfterExpand(this, e); }
        protected virtual void OnBeforeExpand(CancelableNodeEventArgs e) { }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            UltraTreeNode node = e.Node as UltraTreeNode;
            if (AfterSelect != null) AfterSelect(this, new SelectEventArgs(new SelectedNodesCollection(node == null ? new UltraTreeNode[0] : new[] { node })));
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            UltraTreeNode node = e.Node as UltraTreeNode;
            BeforeSelectEventArgs args = new BeforeSelectEventArgs(new SelectedNodesCollection(node == null ? new UltraTreeNode[0] : new[] { node }));
            args.Cancel = e.Cancel;
            if (BeforeSelect != null) BeforeSelect(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            CancelableNodeEventArgs args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
            args.Cancel = e.Cancel;
            OnBeforeExpand(args);
            e.Cancel = args.Cancel;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            OnAfterExpand(new NodeEventArgs(e.Node as UltraTreeNode));
        }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            BeforeCheckEventArgs args = new BeforeCheckEventArgs(e.Node as UltraTreeNode);
            args.Cancel = e.Cancel;
            if (BeforeCheck != null) BeforeCheck(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (AfterCheck != null) AfterCheck(this, new NodeEventArgs(e.Node as UltraTreeNode));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
