// Stand-in for the absent Infragistics status bar, progress bar and list bar, on plain WinForms
// (StatusStrip, ProgressBar, a panel of buttons). Own code written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum ViewStyle { Default, Standard, Office2003, Office2007, VisualStudio2005 }

    /// <summary>A status bar showing its Text.</summary>
    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        private readonly ToolStripStatusLabel _label = new ToolStripStatusLabel();

        public UltraStatusBar()
        {
            _label.Spring = true;
            _label.TextAlign = ContentAlignment.MiddleLeft;
            Items.Add(_label);
        }

        public ViewStyle ViewStyle { get; set; }

        public override string Text
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle { Default, Segmented, Continuous, SegmentedPartial }

    /// <summary>A progress bar.</summary>
    public class UltraProgressBar : ProgressBar, ISupportInitialize
    {
        public Appearance Appearance { get; set; }
        public Appearance FillAppearance { get; set; }
        /// <summary>
        /// Stored only: this stub draws no text on the bar, while the Infragistics progress bar
        /// shows its progress text when this is set.
        /// </summary>
        public bool TextVisible { get; set; }

        public new ProgressBarStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                base.Style = value == ProgressBarStyle.Continuous ? System.Windows.Forms.ProgressBarStyle.Continuous : System.Windows.Forms.ProgressBarStyle.Blocks;
            }
        }
        private ProgressBarStyle _style;

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinListBar
{
    /// <summary>An entry of a list bar group, shown as a button.</summary>
    public class Item
    {
        private string _text = string.Empty;
        internal Button Button;

        public object Tag { get; set; }
        public Appearance Appearance { get; set; }
        public string Text { get { return _text; } set { _text = value ?? string.Empty; if (Button != null) Button.Text = _text; } }
    }

    /// <summary>The entries of a group.</summary>
    public class ItemsCollection
    {
        private readonly List<Item> _items = new List<Item>();
        internal event EventHandler Changed;

        public int Count { get { return _items.Count; } }
        public Item this[int index] { get { return _items[index]; } }
        public Item Add(Item item) { _items.Add(item); OnChanged(); return item; }
        public void AddRange(Item[] items) { _items.AddRange(items); OnChanged(); }
        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    /// <summary>A group of entries.</summary>
    public class Group
    {
        private readonly ItemsCollection _items = new ItemsCollection();

        public Group(bool initialize) { }

        public ItemsCollection Items { get { return _items; } }
    }

    public class GroupsCollection
    {
        private readonly List<Group> _groups = new List<Group>();
        internal event EventHandler Changed;

        internal int Count { get { return _groups.Count; } }
        public Group this[int index] { get { return _groups[index]; } }
        public Group Add(Group group) { _groups.Add(group); group.Items.Changed += OnChanged; OnChanged(this, EventArgs.Empty); return group; }
        public void AddRange(Group[] groups) { foreach (Group g in groups) Add(g); }
        private void OnChanged(object sender, EventArgs e) { if (Changed != null) Changed(this, e); }
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(Item item) { Item = item; }
        public Item Item { get; private set; }
    }

    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    /// <summary>A vertical bar of large buttons, one per item of the selected group.</summary>
    public class UltraListBar : Panel, ISupportInitialize
    {
        private readonly GroupsCollection _groups = new GroupsCollection();

        public UltraListBar()
        {
            AutoScroll = true;
            _groups.Changed += delegate { Rebuild(); };
        }

        public GroupsCollection Groups { get { return _groups; } }
        public Appearance Appearance { get; set; }
        public Appearance ItemAppearance { get; set; }
        /// <summary>
        /// GroupHeadersVisible and ShowContextMenus are stored but change nothing here, since no
        /// group headers or context menus are ever drawn.
        /// </summary>
        public bool GroupHeadersVisible { get; set; }
        public bool ShowContextMenus { get; set; }
        /// <summary>
        /// Always the first group, so only its items are ever shown as buttons, whereas the
        /// Infragistics list bar shows whichever group the user selects.
        /// </summary>
        public Group SelectedGroup { get { return _groups.Count > 0 ? _groups[0] : null; } }

        public event ItemEventHandler ItemSelected;

        private void Rebuild()
        {
            SuspendLayout();
            foreach (Control c in new ArrayList(Controls)) { Controls.Remove(c); c.Dispose(); }
            Group group = SelectedGroup;
            if (group != null)
            {
                // Docked controls lay out last-added first: add the last item first.
                for (int i = group.Items.Count - 1; i >= 0; i--)
                {
                    Item item = group.Items[i];
                    Button button = new Button();
                    button.Text = item.Text;
                    button.Dock = DockStyle.Top;
                    button.Height = 64;
                    button.FlatStyle = FlatStyle.Flat;
                    button.TextImageRelation = TextImageRelation.ImageAboveText;
                    if (item.Appearance != null && item.Appearance.ImageValue != null) button.Image = item.Appearance.ImageValue;
                    button.Click += delegate { if (ItemSelected != null) ItemSelected(this, new ItemEventArgs(item)); };
                    item.Button = button;
                    Controls.Add(button);
                }
            }
            ResumeLayout(true);
        }

        public void BeginInit() { }
        public void EndInit() { Rebuild(); }
    }
}
