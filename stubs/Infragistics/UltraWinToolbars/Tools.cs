// Stand-in for the absent Infragistics toolbars: tools (buttons, labels, popup menus), their
// shared/instance settings and collections. Shown through plain ToolStrip/MenuStrip items by
// UltraToolbarsManager. Own code written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolDisplayStyle { Default, ImageAndText, ImageOnlyOnLeft, TextOnlyAlways, TextOnlyInMenus, DefaultForToolType }
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }
    public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, Office2007, VisualStudio2005 }

    /// <summary>The small or large appearance of a tool, and the one used on menus.</summary>
    public class AppearancePropsHolder
    {
        internal event EventHandler Changed;
        private Appearance _appearance;
        private Appearance _appearanceOnMenu;

        /// <summary>Made when first read, so an image can be given through it.</summary>
        public Appearance Appearance { get { if (_appearance == null) _appearance = new Appearance(); return _appearance; } set { _appearance = value; OnChanged(); } }
        public Appearance AppearanceOnMenu { get { return _appearanceOnMenu; } set { _appearanceOnMenu = value; OnChanged(); } }
        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    /// <summary>Settings every instance of a tool shares (caption, enabled, visible, images...).</summary>
    public class SharedProps
    {
        internal event EventHandler Changed;
        private string _caption = string.Empty;
        private string _toolTipText;
        private bool _enabled = true;
        private bool _visible = true;
        private ToolDisplayStyle _displayStyle;
        private readonly AppearancePropsHolder _small = new AppearancePropsHolder();
        private readonly AppearancePropsHolder _large = new AppearancePropsHolder();

        public SharedProps()
        {
            _small.Changed += delegate { OnChanged(); };
            _large.Changed += delegate { OnChanged(); };
        }

        public string Caption { get { return _caption; } set { _caption = value; OnChanged(); } }
        public string ToolTipText { get { return _toolTipText; } set { _toolTipText = value; OnChanged(); } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; OnChanged(); } }
        public bool Visible { get { return _visible; } set { _visible = value; OnChanged(); } }
        public ToolDisplayStyle DisplayStyle { get { return _displayStyle; } set { _displayStyle = value; OnChanged(); } }
        public string CustomizerCaption { get; set; }
        public AppearancePropsHolder AppearancesSmall { get { return _small; } }
        public AppearancePropsHolder AppearancesLarge { get { return _large; } }

        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    /// <summary>Settings of one placement of a tool on a toolbar or menu.</summary>
    public class InstanceProps
    {
        internal event EventHandler Changed;
        private bool _isFirstInGroup;
        private readonly AppearancePropsHolder _small = new AppearancePropsHolder();
        private readonly AppearancePropsHolder _large = new AppearancePropsHolder();

        public InstanceProps()
        {
            _small.Changed += delegate { OnChanged(); };
            _large.Changed += delegate { OnChanged(); };
        }

        public bool IsFirstInGroup { get { return _isFirstInGroup; } set { _isFirstInGroup = value; OnChanged(); } }
        /// <summary>
        /// This DisplayStyle raises no Changed and is never read by ToolItemBinding, where only
        /// SharedProps.DisplayStyle counts, whereas in the real toolbars an instance setting other
        /// than Default overrides the shared one.
        /// </summary>
        public ToolDisplayStyle DisplayStyle { get; set; }
        public AppearancePropsHolder AppearancesSmall { get { return _small; } }
        public AppearancePropsHolder AppearancesLarge { get { return _large; } }

        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; private set; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    /// <summary>A tool: a keyed command shown as a button, label or menu.</summary>
    public abstract class ToolBase
    {
        private SharedProps _sharedProps = new SharedProps();
        private readonly InstanceProps _instanceProps = new InstanceProps();
        private UltraToolbarsManager _manager;

        protected ToolBase(string key) { Key = key; }

        public string Key { get; private set; }
        public object Tag { get; set; }
        public InstanceProps InstanceProps { get { return _instanceProps; } }

        /// <summary>The settings shared with the tool of the same key in the manager's Tools.</summary>
        public SharedProps SharedProps
        {
            get
            {
                ToolBase root = Root;
                return root == this ? _sharedProps : root.SharedProps;
            }
        }

        /// <summary>Position of this tool in the collection it was added to last.</summary>
        public int Index { get; internal set; }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return _manager; }
            internal set { _manager = value; }
        }

        /// <summary>The tool of the same key in the manager's own Tools, else this tool.</summary>
        internal ToolBase Root
        {
            get
            {
                if (_manager == null) return this;
                ToolBase root = _manager.Tools.Find(Key);
                return root ?? this;
            }
        }

        /// <summary>Raised when this tool (or any placement of it) is clicked.</summary>
        public event ToolClickEventHandler ToolClick;

        internal void RaiseToolClick(ToolClickEventArgs e)
        {
            if (ToolClick != null) ToolClick(this, e);
        }

        /// <summary>Builds the item that shows this tool on a strip or menu.</summary>
        internal abstract ToolStripItem CreateItem(UltraToolbarsManager manager, bool onMenu, bool large);
    }

    /// <summary>A clickable button or menu item.</summary>
    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }

        internal override ToolStripItem CreateItem(UltraToolbarsManager manager, bool onMenu, bool large)
        {
            ToolStripItem item = onMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            ToolItemBinding.Bind(this, item, manager, onMenu, large);
            item.Click += delegate { manager.OnToolClicked(this); };
            return item;
        }
    }

    /// <summary>A caption only.</summary>
    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }

        internal override ToolStripItem CreateItem(UltraToolbarsManager manager, bool onMenu, bool large)
        {
            ToolStripItem item = new ToolStripLabel();
            ToolItemBinding.Bind(this, item, manager, onMenu, large);
            return item;
        }
    }

    /// <summary>A menu holding other tools.</summary>
    public class PopupMenuTool : ToolBase
    {
        private readonly ToolsCollection _tools;

        public PopupMenuTool(string key) : base(key)
        {
            _tools = new ToolsCollection(this);
        }

        public ToolsCollection Tools { get { return _tools; } }

        internal override ToolStripItem CreateItem(UltraToolbarsManager manager, bool onMenu, bool large)
        {
            ToolStripDropDownItem item = onMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            ToolItemBinding.Bind(this, item, manager, onMenu, large);
            manager.FillDropDown(item.DropDownItems, _tools);
            return item;
        }

        internal void Changed()
        {
            if (ToolbarsManager != null) ToolbarsManager.Rebuild();
        }
    }

    /// <summary>Keeps a shown item in step with its tool's settings.</summary>
    internal static class ToolItemBinding
    {
        public static void Bind(ToolBase tool, ToolStripItem item, UltraToolbarsManager manager, bool onMenu, bool large)
        {
            item.Name = tool.Key;
            item.Tag = tool;
            SharedProps shared = tool.SharedProps;
            InstanceProps instance = tool.InstanceProps;
            EventHandler apply = delegate
            {
                item.Text = shared.Caption;
                item.ToolTipText = shared.ToolTipText;
                item.Enabled = shared.Enabled;
                item.Visible = shared.Visible;
                item.Image = manager.ResolveImage(tool, onMenu, large);
                // Only ImageOnlyOnLeft changes the layout here: every other style, TextOnlyAlways
                // included, gives image and text when an image resolves and text alone otherwise,
                // and menu items and labels keep the ToolStrip default, whereas the real toolbars
                // honour each style.
                ToolDisplayStyle style = shared.DisplayStyle;
                if (!onMenu && !(item is ToolStripLabel))
                    item.DisplayStyle = style == ToolDisplayStyle.ImageOnlyOnLeft && item.Image != null
                        ? ToolStripItemDisplayStyle.Image
                        : (item.Image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text);
            };
            apply(null, EventArgs.Empty);
            shared.Changed += apply;
            instance.Changed += apply;
            item.Disposed += delegate
            {
                shared.Changed -= apply;
                instance.Changed -= apply;
            };
        }
    }

    /// <summary>The tools of a manager, toolbar or popup menu.</summary>
    public class ToolsCollection : IEnumerable
    {
        private readonly List<ToolBase> _tools = new List<ToolBase>();
        private readonly object _owner;

        internal ToolsCollection(object owner) { _owner = owner; }

        /// <summary>The tool with the key; throws when there is none.</summary>
        public ToolBase this[string key]
        {
            get
            {
                ToolBase tool = Find(key);
                if (tool == null) throw new KeyNotFoundException("No tool with key '" + key + "'.");
                return tool;
            }
        }

        internal ToolBase Find(string key)
        {
            foreach (ToolBase t in _tools) if (t.Key == key) return t;
            return null;
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
            {
                Attach(tool);
                _tools.Add(tool);
                tool.Index = _tools.Count - 1;
            }
            OnChanged();
        }

        public IEnumerator GetEnumerator() { return _tools.ToArray().GetEnumerator(); }

        private UltraToolbarsManager Manager
        {
            get
            {
                if (_owner is UltraToolbarsManager) return (UltraToolbarsManager)_owner;
                if (_owner is UltraToolbar) return ((UltraToolbar)_owner).ToolbarsManager;
                if (_owner is ToolBase) return ((ToolBase)_owner).ToolbarsManager;
                return null;
            }
        }

        internal void Attach(ToolBase tool)
        {
            UltraToolbarsManager manager = Manager;
            if (manager == null) return;
            tool.ToolbarsManager = manager;
            if (tool is PopupMenuTool)
                foreach (ToolBase child in ((PopupMenuTool)tool).Tools)
                    ((PopupMenuTool)tool).Tools.Attach(child);
        }

        internal void AttachAll() { foreach (ToolBase t in _tools) Attach(t); }

        private void OnChanged()
        {
            if (_owner is UltraToolbarsManager) ((UltraToolbarsManager)_owner).Rebuild();
            else if (_owner is UltraToolbar) ((UltraToolbar)_owner).Changed();
            else if (_owner is PopupMenuTool) ((PopupMenuTool)_owner).Changed();
        }
    }
}
