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
        public ValueListItem(object dataValue) : this(dataValue, dataValue == null ? string.Empty : dataValue.ToString()) { }
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; }

        public override string ToString()
        {
            if (DisplayText != null) return DisplayText;
            return DataValue == null ? string.Empty : DataValue.ToString();
        }
    }

    /// <summary>The items of a value list; tells its owner when it changes.</summary>
    public class ValueListItemsCollection : IEnumerable<ValueListItem>, IList
    {
        private readonly List<ValueListItem> _items = new List<ValueListItem>();
        internal event EventHandler Changed;

        public int Count { get { return _items.Count; } }
        public ValueListItem this[int index] { get { return _items[index]; } }

        public ValueListItem Add(object dataValue) { return Add(new ValueListItem(dataValue)); }
        public ValueListItem Add(object dataValue, string displayText) { return Add(new ValueListItem(dataValue, displayText)); }
        public ValueListItem Add(ValueListItem item) { _items.Add(item); OnChanged(); return item; }
        public void AddRange(ValueListItem[] items) { _items.AddRange(items); OnChanged(); }
        public void Insert(int index, ValueListItem item) { _items.Insert(index, item); OnChanged(); }
        public void Remove(ValueListItem item) { _items.Remove(item); OnChanged(); }
        public void RemoveAt(int index) { _items.RemoveAt(index); OnChanged(); }
        public void Clear() { _items.Clear(); OnChanged(); }
        public int IndexOf(ValueListItem item) { return _items.IndexOf(item); }
        public bool Contains(ValueListItem item) { return _items.Contains(item); }

        internal void Sort(ValueListSortStyle style)
        {
            if (style == ValueListSortStyle.None) return;
            _items.Sort((a, b) => string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase)
                                  * (style == ValueListSortStyle.Descending ? -1 : 1));
            OnChanged();
        }

        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

        // Walks a copy, so a caller may remove items while it walks them.
        public IEnumerator<ValueListItem> GetEnumerator() { return ((IEnumerable<ValueListItem>)_items.ToArray()).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        object IList.this[int index] { get { return _items[index]; } set { _items[index] = (ValueListItem)value; OnChanged(); } }
        int IList.Add(object value) { Add((ValueListItem)value); return _items.Count - 1; }
        bool IList.Contains(object value) { return _items.Contains(value as ValueListItem); }
        int IList.IndexOf(object value) { return _items.IndexOf(value as ValueListItem); }
        void IList.Insert(int index, object value) { Insert(index, (ValueListItem)value); }
        void IList.Remove(object value) { Remove(value as ValueListItem); }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
    }

    /// <summary>A list of choices a grid column or editor offers.</summary>
    public class ValueList
    {
        private readonly ValueListItemsCollection _items = new ValueListItemsCollection();
        private ValueListSortStyle _sortStyle;

        public ValueList() { }
        public ValueList(int key) { Key = key.ToString(); }

        public string Key { get; set; }
        public ValueListItemsCollection ValueListItems { get { return _items; } }

        public ValueListSortStyle SortStyle
        {
            get { return _sortStyle; }
            set { _sortStyle = value; _items.Sort(value); }
        }

        /// <summary>The text shown for a data value, or null when no item holds it.</summary>
        public string GetText(object dataValue)
        {
            ValueListItem item = FindByDataValue(dataValue);
            return item == null ? null : item.DisplayText;
        }

        public ValueListItem FindByDataValue(object dataValue)
        {
            foreach (ValueListItem item in _items)
                if (Equals(item.DataValue, dataValue)) return item;
            return null;
        }
    }
}
