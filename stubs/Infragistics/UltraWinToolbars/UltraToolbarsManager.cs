// Stand-in for the absent Infragistics toolbars manager: toolbars and menus of a form, shown as
// plain MenuStrip/ToolStrip strips in dock-area panels; clicks raise the tool's and the
// manager's ToolClick. Own code written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>How a toolbar shows its tools.</summary>
    public class ToolbarSettings
    {
        public TextPlacement CaptionPlacement { get; set; }
    }

    /// <summary>A toolbar (or the main menu bar) of a manager.</summary>
    public class UltraToolbar
    {
        private readonly ToolsCollection _tools;
        private readonly ToolbarSettings _settings = new ToolbarSettings();

        public UltraToolbar(string key)
        {
            Key = key;
            Text = key;
            _tools = new ToolsCollection(this);
        }

        internal string Key { get; private set; }
        public string Text { get; set; }
        public ToolsCollection Tools { get { return _tools; } }
        public ToolbarSettings Settings { get { return _settings; } }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        /// <summary>
        /// Floating location and size are only stored; in this stub a toolbar is always shown
        /// docked, while Infragistics can also show a toolbar floating in its own window.
        /// </summary>
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool IsMainMenuBar { get; set; }
        internal UltraToolbarsManager ToolbarsManager { get; set; }

        internal void Changed()
        {
            if (ToolbarsManager != null) ToolbarsManager.Rebuild();
        }
    }

    /// <summary>The toolbars of a manager.</summary>
    public class UltraToolbarsCollection : IEnumerable
    {
        private readonly List<UltraToolbar> _toolbars = new List<UltraToolbar>();
        private readonly UltraToolbarsManager _manager;

        internal UltraToolbarsCollection(UltraToolbarsManager manager) { _manager = manager; }

        internal int Count { get { return _toolbars.Count; } }
        public void AddRange(UltraToolbar[] toolbars) { foreach (UltraToolbar t in toolbars) AddOne(t); _manager.Rebuild(); }
        public IEnumerator GetEnumerator() { return _toolbars.ToArray().GetEnumerator(); }

        private void AddOne(UltraToolbar toolbar)
        {
            toolbar.ToolbarsManager = _manager;
            toolbar.Tools.AttachAll();
            _toolbars.Add(toolbar);
        }
    }

    /// <summary>The manager of a form's toolbars and menus.</summary>
    public class UltraToolbarsManager : Component, ISupportInitialize, IPopupItemProvider
    {
        private readonly ToolsCollection _tools;
        private readonly UltraToolbarsCollection _toolbars;
        private readonly List<UltraToolbarsDockArea> _dockAreas = new List<UltraToolbarsDockArea>();
        private UltraToolbarsDockArea _ownTopArea;
        private int _initializing;

        private UltraToolbarsManager()
        {
            _tools = new ToolsCollection(this);
            _toolbars = new UltraToolbarsCollection(this);
        }

        public UltraToolbarsManager(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public ToolsCollection Tools { get { return _tools; } }
        public UltraToolbarsCollection Toolbars { get { return _toolbars; } }
        public ContainerControl DockWithinContainer { get; set; }
        public ImageList ImageListSmall { get; set; }
        public ImageList ImageListLarge { get; set; }
        public bool UseLargeImagesOnToolbar { get; set; }
        /// <summary>
        /// These settings are only stored and change nothing shown here, unlike Infragistics, where
        /// Style, for example, sets the look of the toolbars and menus.
        /// </summary>
        public int DesignerFlags { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public ToolbarStyle Style { get; set; }

        /// <summary>Raised after any tool of this manager is clicked.</summary>
        public event ToolClickEventHandler ToolClick;

        public void BeginInit() { _initializing++; }

        public void EndInit()
        {
            if (_initializing > 0) _initializing--;
            Rebuild();
        }

        internal void Register(UltraToolbarsDockArea area)
        {
            if (!_dockAreas.Contains(area)) _dockAreas.Add(area);
            if (_ownTopArea != null && area != _ownTopArea && area.DockedPosition == DockedPosition.Top)
            {
                _dockAreas.Remove(_ownTopArea);
                if (_ownTopArea.Parent != null) _ownTopArea.Parent.Controls.Remove(_ownTopArea);
                _ownTopArea.Dispose();
                _ownTopArea = null;
            }
            Rebuild();
        }

        internal void Unregister(UltraToolbarsDockArea area) { _dockAreas.Remove(area); }

        /// <summary>Shows every toolbar again in the dock area of its position.</summary>
        internal void Rebuild()
        {
            if (_initializing > 0) return;
            if (_toolbars.Count > 0 && DockWithinContainer != null && !HasArea(DockedPosition.Top))
            {
                // No dock area was placed on the form: the manager adds the top one itself.
                _ownTopArea = new UltraToolbarsDockArea();
                _ownTopArea.DockedPosition = DockedPosition.Top;
                DockWithinContainer.Controls.Add(_ownTopArea);
                _ownTopArea.ToolbarsManager = this;
                return;
            }
            foreach (UltraToolbarsDockArea area in _dockAreas.ToArray())
                area.Fill(this);
        }

        private bool HasArea(DockedPosition position)
        {
            foreach (UltraToolbarsDockArea a in _dockAreas) if (a.DockedPosition == position) return true;
            return false;
        }

        /// <summary>The strips for the toolbars docked at a position, top row first.</summary>
        internal List<ToolStrip> CreateStrips(DockedPosition position)
        {
            List<UltraToolbar> bars = new List<UltraToolbar>();
            // Every toolbar goes to the top area, and the left, right and bottom areas stay empty;
            // Infragistics shows each toolbar in the dock area of its own docked position.
            foreach (UltraToolbar bar in _toolbars)
                if (position == DockedPosition.Top) bars.Add(bar);
            bars.Sort((a, b) => a.DockedRow != b.DockedRow ? a.DockedRow.CompareTo(b.DockedRow) : a.DockedColumn.CompareTo(b.DockedColumn));

            List<ToolStrip> strips = new List<ToolStrip>();
            foreach (UltraToolbar bar in bars)
            {
                ToolStrip strip = bar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
                strip.Name = bar.Key;
                strip.Text = bar.Text;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                if (position == DockedPosition.Left || position == DockedPosition.Right)
                    strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                bool first = true;
                foreach (ToolBase tool in bar.Tools)
                {
                    if (tool.InstanceProps.IsFirstInGroup && !first) strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(tool.CreateItem(this, bar.IsMainMenuBar, UseLargeImagesOnToolbar && !bar.IsMainMenuBar));
                    first = false;
                }
                strips.Add(strip);
            }
            return strips;
        }

        internal void FillDropDown(ToolStripItemCollection items, ToolsCollection tools)
        {
            bool first = true;
            foreach (ToolBase tool in tools)
            {
                tool.ToolbarsManager = this;
                if (tool.InstanceProps.IsFirstInGroup && !first) items.Add(new ToolStripSeparator());
                items.Add(tool.CreateItem(this, true, false));
                first = false;
            }
        }

        /// <summary>The image of a tool: instance appearance first, then the shared one.</summary>
        internal Image ResolveImage(ToolBase tool, bool onMenu, bool large)
        {
            object image = null;
            foreach (AppearancePropsHolder holder in new[]
            {
                large ? tool.InstanceProps.AppearancesLarge : tool.InstanceProps.AppearancesSmall,
                large ? tool.SharedProps.AppearancesLarge : tool.SharedProps.AppearancesSmall,
                tool.InstanceProps.AppearancesSmall, tool.SharedProps.AppearancesSmall,
                tool.InstanceProps.AppearancesLarge, tool.SharedProps.AppearancesLarge,
            })
            {
                if (onMenu && holder.AppearanceOnMenu != null && holder.AppearanceOnMenu.Image != null) { image = holder.AppearanceOnMenu.Image; break; }
                if (holder.Appearance != null && holder.Appearance.Image != null) { image = holder.Appearance.Image; break; }
            }
            if (image is Image) return (Image)image;
            if (image is int)
            {
                ImageList list = large ? (ImageListLarge ?? ImageListSmall) : (ImageListSmall ?? ImageListLarge);
                int index = (int)image;
                if (list != null && index >= 0 && index < list.Images.Count) return list.Images[index];
            }
            return null;
        }

        /// <summary>A tool was clicked: its own handlers, those of the tool of the same key, then the manager's.</summary>
        internal void OnToolClicked(ToolBase tool)
        {
            ToolBase root = tool.Root;
            ToolClickEventArgs e = new ToolClickEventArgs(root);
            tool.RaiseToolClick(e);
            if (root != tool) root.RaiseToolClick(e);
            if (ToolClick != null) ToolClick(this, e);
        }

        /// <summary>Shows the popup menu tool of the key under a control.</summary>
        public void ShowPopupItem(string key, Control owner)
        {
            PopupMenuTool popup = _tools.Find(key) as PopupMenuTool;
            if (popup == null || owner == null) return;
            ContextMenuStrip menu = new ContextMenuStrip();
            FillDropDown(menu.Items, popup.Tools);
            menu.Closed += delegate { owner.BeginInvoke((MethodInvoker)menu.Dispose); };
            menu.Show(owner, new Point(0, owner.Height));
        }
    }

    /// <summary>The strip of form edge where toolbars of one position are shown.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        private UltraToolbarsManager _manager;
        private DockedPosition _dockedPosition = DockedPosition.Top;

        public UltraToolbarsDockArea()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Dock = DockStyle.Top;
        }

        public DockedPosition DockedPosition
        {
            get { return _dockedPosition; }
            set
            {
                _dockedPosition = value;
                switch (value)
                {
                    case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
                    case DockedPosition.Left: Dock = DockStyle.Left; break;
                    case DockedPosition.Right: Dock = DockStyle.Right; break;
                    default: Dock = DockStyle.Top; break;
                }
                if (_manager != null) Fill(_manager);
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return _manager; }
            set
            {
                if (_manager != null) _manager.Unregister(this);
                _manager = value;
                if (_manager != null) _manager.Register(this);
            }
        }

        internal void Fill(UltraToolbarsManager manager)
        {
            SuspendLayout();
            foreach (Control c in new ArrayList(Controls)) { Controls.Remove(c); c.Dispose(); }
            List<ToolStrip> strips = manager.CreateStrips(_dockedPosition);
            // Docked controls are laid out last-added first: add the bottom row first.
            for (int i = strips.Count - 1; i >= 0; i--)
            {
                ToolStrip strip = strips[i];
                strip.Dock = Dock == DockStyle.Left || Dock == DockStyle.Right ? DockStyle.Left : DockStyle.Top;
                Controls.Add(strip);
            }
            ResumeLayout(true);
        }
    }
}
