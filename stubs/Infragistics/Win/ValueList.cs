// Stand-in for the absent Infragistics WinForms controls: value lists (items with a data value
// and a shown text) as the combo editors and grid columns use them. Own code from the callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
    /// <summary>One choice: the value kept and the text shown.</summary>
    public class ValueListItem
    {
        public ValueListItem() { }
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }
        public string DisplayText { get; set; }

        public override string ToString()
        {
            if (DisplayText != null) return DisplayText;
            return DataValue == null ? string.Empty : DataValue.ToString();
        }
    }

    /// <summary>The items of a value list; tells its owner when it changes.</summary>
    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly List<ValueListItem> _items = new List<ValueListItem>();
        private ValueListSortStyle _sortStyle;
        internal event EventHandler Changed;

        public int Count { get { return _items.Count; } }
        public ValueListItem this[int index] { get { return _items[index]; } }

        public ValueListItem Add(object dataValue) { return Add(new ValueListItem(dataValue, dataValue == null ? string.Empty : dataValue.ToString())); }
        public ValueListItem Add(object dataValue, string displayText) { return Add(new ValueListItem(dataValue, displayText)); }
        public ValueListItem Add(ValueListItem item) { _items.Add(item); OnChanged(); return item; }
        public void AddRange(ValueListItem[] items) { _items.AddRange(items); OnChanged(); }
        public ValueListItem Insert(int index, object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            _items.Insert(index, item);
            OnChanged();
            return item;
        }
        public void Remove(ValueListItem item) { _items.Remove(item); OnChanged(); }
        public void Clear() { _items.Clear(); OnChanged(); }

        /// <summary>Keeps the items in text order from now on (None leaves the order as added).</summary>
        internal ValueListSortStyle SortStyle
        {
            get { return _sortStyle; }
            set { _sortStyle = value; OnChanged(); }
        }

        private void OnChanged()
        {
            if (_sortStyle != ValueListSortStyle.None)
                _items.Sort((a, b) => string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase)
                                      * (_sortStyle == ValueListSortStyle.Descending ? -1 : 1));
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        // Walks a copy, so a caller may remove items while it walks them.
        public IEnumerator<ValueListItem> GetEnumerator() { return ((IEnumerable<ValueListItem>)_items.ToArray()).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A list of choices a grid column or cell offers.</summary>
    public class ValueList
    {
        private readonly ValueListItemsCollection _items = new ValueListItemsCollection();

        public ValueListItemsCollection ValueListItems { get { return _items; } }

        /// <summary>The text shown for a data value, or null when no item holds it.</summary>
        internal string GetText(object dataValue)
        {
            foreach (ValueListItem item in _items)
                if (Equals(item.DataValue, dataValue)) return item.DisplayText;
            return null;
        }
    }
}
