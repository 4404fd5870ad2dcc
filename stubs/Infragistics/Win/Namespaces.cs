// Stand-in for the absent Infragistics WinForms controls: a namespace the callers import
// but whose types none of them uses.
namespace Infragistics.Win.UltraWinExplorerBar
{
    internal static class NamespaceMarker { }
}
