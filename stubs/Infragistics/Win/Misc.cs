// Stand-in for the absent Infragistics WinForms controls: small shared types (draw filters,
// popup providers, tool tips). Own code written from the callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DrawPhase { None = 0, BeforeDrawFocus = 1 }

    /// <summary>Drawing parameters handed to a draw filter.</summary>
    public struct UIElementDrawParams
    {
    }

    /// <summary>Lets a caller take over drawing phases of a control.</summary>
    public interface IUIElementDrawFilter
    {
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
    }

    /// <summary>Something that can show a popup (menu) below a drop-down button.</summary>
    public interface IPopupItemProvider
    {
        void ShowPopupItem(string key, Control owner);
    }
}

// The callers name Infragistics.Win.ToolTip only in an unused alias, while other files use the
// plain WinForms ToolTip with Infragistics.Win imported: a namespace keeps both compiling.
namespace Infragistics.Win.ToolTip
{
    internal static class NamespaceMarker { }
}
