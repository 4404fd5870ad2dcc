// Stand-in for the absent Infragistics masked editor used inside grid cells: holds a value,
// raises ValueChanged, and is shown in the cell by the grid stand-in. Own code from the callers.
using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum SpinButtonDisplayStyle { None, OnLeft, OnRight }
    public enum MaskedEditAction { SelectAll, ClearAll, UndoAll }
}

namespace Infragistics.Win
{
    using Infragistics.Win.UltraWinMaskedEdit;

    /// <summary>An editor a grid column uses for its cells.</summary>
    public class EditorWithMask
    {
        private object _value;

        public Type ExpectedType { get; set; }
        public SpinButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        /// <summary>The value being edited; setting another value raises ValueChanged.</summary>
        public object Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value)) return;
                _value = value;
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;

        /// <summary>Carries out an editing action on the editor's text.</summary>
        public bool PerformAction(MaskedEditAction action, bool shift, bool control)
        {
            if (SelectAllRequested != null && action == MaskedEditAction.SelectAll) SelectAllRequested(this, EventArgs.Empty);
            return true;
        }

        internal event EventHandler SelectAllRequested;

        /// <summary>Sets the value from the cell being edited, without raising ValueChanged.</summary>
        internal void Load(object value) { _value = value; }
    }
}
