// Stand-in for the absent Infragistics misc controls, on plain WinForms: group box on GroupBox,
// buttons on Button (a drop-down button opens its provider's popup menu). Own code from callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, None, Rectangular3D, RectangularInset, RectangularInsetSolid, RectangularSolid, Office2007RibbonGroup, Office }
    public enum GroupBoxViewStyle { Default, Office2003, Office2007, XP, VisualStudio2005, Office }

    /// <summary>A captioned group of controls.</summary>
    public class UltraGroupBox : GroupBox, ISupportInitialize
    {

        public GroupBoxBorderStyle BorderStyle { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public bool SupportThemes { get; set; }
        public GroupBoxContentPadding ContentPadding { get { return _contentPadding ?? (_contentPadding = new GroupBoxContentPadding(this)); } }
        private GroupBoxContentPadding _contentPadding;

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Inner margins of a group box; each side set alone.</summary>
    public class GroupBoxContentPadding
    {
        private readonly Control _owner;
        internal GroupBoxContentPadding(Control owner) { _owner = owner; }
        public int Left { get { return _owner.Padding.Left; } set { Padding p = _owner.Padding; p.Left = value; _owner.Padding = p; } }
        public int Top { get { return _owner.Padding.Top; } set { Padding p = _owner.Padding; p.Top = value; _owner.Padding = p; } }
        public int Right { get { return _owner.Padding.Right; } set { Padding p = _owner.Padding; p.Right = value; _owner.Padding = p; } }
        public int Bottom { get { return _owner.Padding.Bottom; } set { Padding p = _owner.Padding; p.Bottom = value; _owner.Padding = p; } }
    }

    /// <summary>A push button whose appearance may carry its image.</summary>
    public class UltraButton : Button, ISupportInitialize
    {
        private Appearance _appearance;

        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool HotTracking { get; set; }
        public Appearance HotTrackAppearance { get; set; }
        public Size ImageSize { get; set; }

        public Appearance Appearance
        {
            get { return _appearance ?? (_appearance = new Appearance()); }
            set
            {
                _appearance = value;
                if (value == null) return;
                value.ApplyTo(this);
                if (value.ImageValue != null)
                {
                    Image = value.ImageValue;
                    ImageAlign = ContentAlignment.MiddleLeft;
                    TextImageRelation = TextImageRelation.ImageBeforeText;
                }
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A button that opens a popup (menu) from its provider when clicked.</summary>
    public class UltraDropDownButton : UltraButton
    {
        public string PopupItemKey { get; set; }
        public IPopupItemProvider PopupItemProvider { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (PopupItemProvider != null) PopupItemProvider.ShowPopupItem(PopupItemKey, this);
        }
    }
}
