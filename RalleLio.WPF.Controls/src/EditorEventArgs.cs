using System;
using System.ComponentModel;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Arguments of ValueChangedEditorEventHandler.
    /// </summary>
    public class ValueChangedEditorEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Arguments of ValueChangingEditorEventHandler; a handler may cancel the change.
    /// </summary>
    public class ValueChangingEditorEventArgs : CancelEventArgs
    {
    }
}
