// Stand-in for the absent Infragistics WinForms controls: appearance objects and shared enums.
// Own code written from the callers; styling values are stored, the colours and images the
// controls can show are applied to the plain WinForms controls underneath.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum DropDownStyle { Default, DropDown, DropDownList }
    public enum GradientStyle { Default, None, Vertical, Horizontal, ForwardDiagonal, BackwardDiagonal }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }
    public enum TextPlacement { Default, BelowImage, RightOfImage }
    public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised }
    public enum UIElementButtonStyle { Default, Button, Flat, ButtonSoft }
    public enum ValueListSortStyle { None, Ascending, Descending }

    /// <summary>Font settings of an appearance, kept as the callers set them.</summary>
    public class FontData
    {
        public string BoldAsString { get; set; }
        public string UnderlineAsString { get; set; }

        internal Font Apply(Font baseFont)
        {
            if (baseFont == null) return null;
            FontStyle style = baseFont.Style;
            style = Flag(style, FontStyle.Bold, BoldAsString);
            style = Flag(style, FontStyle.Underline, UnderlineAsString);
            if (style == baseFont.Style) return baseFont;
            return new Font(baseFont, style);
        }

        private static FontStyle Flag(FontStyle style, FontStyle flag, string value)
        {
            if (string.Equals(value, "True", StringComparison.OrdinalIgnoreCase)) return style | flag;
            if (string.Equals(value, "False", StringComparison.OrdinalIgnoreCase)) return style & ~flag;
            return style;
        }
    }

    /// <summary>Colours, image and alignment given to a control or one of its parts.</summary>
    public class Appearance
    {
        private readonly FontData _fontData = new FontData();

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor3DBase { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Alpha ThemedElementAlpha { get; set; }
        public Alpha BorderAlpha { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        /// <summary>An <see cref="System.Drawing.Image"/> (or an image-list index).</summary>
        public object Image { get; set; }
        public FontData FontData { get { return _fontData; } }

        /// <summary>The image as a picture, when one was given.</summary>
        internal Image ImageValue { get { return Image as Image; } }

        /// <summary>Gives the colours and font that were set to a plain control.</summary>
        internal void ApplyTo(System.Windows.Forms.Control control)
        {
            if (control == null) return;
            if (!ForeColor.IsEmpty) control.ForeColor = ForeColor;
            if (!BackColor.IsEmpty && BackColor != Color.Transparent) control.BackColor = BackColor;
            Font f = _fontData.Apply(control.Font);
            if (f != null && f != control.Font) control.Font = f;
        }
    }
}
