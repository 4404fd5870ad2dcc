using System;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Arguments of the column order and column drag handlers in EventHandlers.cs; nothing raises
    /// these events, so they carry no data.
    /// </summary>
    public class ColumnSequenceChangedEventArgs : EventArgs
    {
    }

    public class ColumnSequenceChangingEventArgs : EventArgs
    {
    }

    public class ColumnStartDragEventArgs : EventArgs
    {
    }
}
