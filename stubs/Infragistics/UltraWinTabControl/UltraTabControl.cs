// Stand-in for the absent Infragistics tab control, on plain WinForms: a ToolStrip of tab buttons
// above the pages; selecting a tab shows its page (or the shared page) and raises the
// SelectedTabChanging/Changed events. Own code written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle { Default, Standard, Office2003, Office2007, VisualStudio2005 }
    public enum UltraTabControlStyle { Default, Wizard, Flat, PropertyPage, PropertyPage2003, Excel, VisualStudio, Office2007Ribbon }

    /// <summary>The page of controls a tab shows.</summary>
    public class UltraTabPageControl : Panel
    {
        public UltraTabPageControl() { Dock = DockStyle.Fill; }
    }

    /// <summary>The page whose controls every tab without a page of its own shows.</summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl { }

    /// <summary>One tab.</summary>
    public class UltraTab
    {
        private string _text = string.Empty;
        private UltraTabPageControl _tabPage;
        internal UltraTabControl Owner;
        internal ToolStripButton Button;

        public UltraTab() { }
        internal UltraTab(string key, string text) { Key = key; _text = text ?? string.Empty; }

        internal string Key { get; set; }
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        /// <summary>
        /// Read only once, in TabAdded, and only for its image; a later change to Appearance or
        /// ToolTipText never reaches the button (only Text does), whereas the real tab redraws with
        /// the new settings.
        /// </summary>
        public Appearance Appearance { get; set; }
        public Appearance SelectedAppearance { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; if (Button != null) Button.Text = _text; }
        }

        public UltraTabPageControl TabPage
        {
            get { return _tabPage; }
            set { _tabPage = value; }
        }

        public int Index { get { return Owner == null ? -1 : Owner.Tabs.IndexOf(this); } }
    }

    /// <summary>The tabs of a tab control.</summary>
    public class UltraTabsCollection : IEnumerable
    {
        private readonly List<UltraTab> _tabs = new List<UltraTab>();
        private readonly UltraTabControl _owner;

        internal UltraTabsCollection(UltraTabControl owner) { _owner = owner; }

        public int Count { get { return _tabs.Count; } }
        public UltraTab this[int index] { get { return _tabs[index]; } }
        public UltraTab this[string key]
        {
            get
            {
                foreach (UltraTab t in _tabs) if (t.Key == key) return t;
                throw new KeyNotFoundException("No tab with key '" + key + "'.");
            }
        }

        internal int IndexOf(UltraTab tab) { return _tabs.IndexOf(tab); }
        public UltraTab Add(string key, string text) { return Add(new UltraTab(key, text)); }
        public UltraTab Add(UltraTab tab) { _tabs.Add(tab); _owner.TabAdded(tab); return tab; }
        public void AddRange(UltraTab[] tabs) { foreach (UltraTab t in tabs) Add(t); }
        private void Remove(UltraTab tab) { _tabs.Remove(tab); _owner.TabRemoved(tab); }
        public void Clear() { foreach (UltraTab t in _tabs.ToArray()) Remove(t); }
        public IEnumerator GetEnumerator() { return _tabs.ToArray().GetEnumerator(); }
    }

    public class SelectedTabChangingEventArgs : CancelEventArgs
    {
        public SelectedTabChangingEventArgs(UltraTab tab) { Tab = tab; }
        public UltraTab Tab { get; private set; }
    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab tab) { Tab = tab; }
        public UltraTab Tab { get; private set; }
    }

    public delegate void SelectedTabChangingEventHandler(object sender, SelectedTabChangingEventArgs e);
    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    /// <summary>The tab control.</summary>
    public class UltraTabControl : Panel, ISupportInitialize
    {
        private readonly UltraTabsCollection _tabs;
        private readonly ToolStrip _strip = new ToolStrip();
        private UltraTab _selectedTab;
        private UltraTabSharedControlsPage _sharedPage;

        public UltraTabControl()
        {
            _tabs = new UltraTabsCollection(this);
            _strip.Dock = DockStyle.Top;
            _strip.GripStyle = ToolStripGripStyle.Hidden;
            _strip.CanOverflow = true;
            Controls.Add(_strip);
        }

        public UltraTabsCollection Tabs { get { return _tabs; } }
        /// <summary>
        /// Appearance, SelectedTabAppearance, Style, ViewStyle, TabButtonStyle, DrawFilter and
        /// ImageList are only stored here and nothing in this stub reads them, so the tab strip
        /// keeps the plain ToolStrip look, whereas in the real control these settings decide how
        /// the tabs are drawn.
        /// </summary>
        public Appearance Appearance { get; set; }
        public Appearance SelectedTabAppearance { get; set; }
        public UltraTabControlStyle Style { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public UIElementButtonStyle TabButtonStyle { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public ImageList ImageList { get; set; }

        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return _sharedPage; }
            set { _sharedPage = value; ShowPage(); }
        }

        public event SelectedTabChangingEventHandler SelectedTabChanging;
        public event SelectedTabChangedEventHandler SelectedTabChanged;

        /// <summary>The selected tab; setting it asks SelectedTabChanging first, which may cancel.</summary>
        public UltraTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value == _selectedTab) return;
                if (value != null)
                {
                    SelectedTabChangingEventArgs changing = new SelectedTabChangingEventArgs(value);
                    if (SelectedTabChanging != null) SelectedTabChanging(this, changing);
                    if (changing.Cancel) { MarkButtons(); return; }
                }
                _selectedTab = value;
                MarkButtons();
                ShowPage();
                if (SelectedTabChanged != null) SelectedTabChanged(this, new SelectedTabChangedEventArgs(value));
            }
        }

        internal void TabAdded(UltraTab tab)
        {
            tab.Owner = this;
            ToolStripButton button = new ToolStripButton(tab.Text);
            button.ToolTipText = tab.ToolTipText;
            if (tab.Appearance != null && tab.Appearance.ImageValue != null) button.Image = tab.Appearance.ImageValue;
            button.Click += delegate { SelectedTab = tab; };
            tab.Button = button;
            _strip.Items.Add(button);
            if (tab.TabPage != null && !Controls.Contains(tab.TabPage)) Controls.Add(tab.TabPage);
            if (_selectedTab == null) SelectedTab = tab;
            else ShowPage();
        }

        internal void TabRemoved(UltraTab tab)
        {
            if (tab.Button != null) { _strip.Items.Remove(tab.Button); tab.Button.Dispose(); tab.Button = null; }
            tab.Owner = null;
            if (_selectedTab == tab)
            {
                _selectedTab = null;
                if (_tabs.Count > 0) SelectedTab = _tabs[0];
            }
        }

        private void MarkButtons()
        {
            foreach (UltraTab t in _tabs)
                if (t.Button != null)
                {
                    bool selected = t == _selectedTab;
                    t.Button.Checked = selected;
                    t.Button.Font = new Font(_strip.Font, selected ? FontStyle.Bold : FontStyle.Regular);
                }
        }

        /// <summary>Shows the selected tab's page, or the shared page for a tab without one.</summary>
        private void ShowPage()
        {
            UltraTabPageControl page = _selectedTab == null ? null : (_selectedTab.TabPage ?? (UltraTabPageControl)_sharedPage);
            foreach (Control c in Controls)
            {
                if (!(c is UltraTabPageControl)) continue;
                c.Visible = c == page;
                if (c == page) c.BringToFront();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is UltraTabPageControl) { e.Control.Dock = DockStyle.Fill; ShowPage(); }
        }

        public void BeginInit() { }
        public void EndInit() { MarkButtons(); ShowPage(); }
    }
}
