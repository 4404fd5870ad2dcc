// Stand-in for the absent Infragistics editor controls, on plain WinForms: the combo editor is a
// ComboBox holding value-list items (Value is the selected item's data value), the numeric and
// currency editors are NumericUpDowns, the check editor is a CheckBox. Own code from the callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>Holds the delegate type the check editor's BeforeCheckStateChanged event uses.</summary>
    public class CheckEditor
    {
        public delegate void BeforeCheckStateChangedHandler(object sender, CancelEventArgs e);
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A drop-down list of value-list items.</summary>
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private readonly ValueListItemsCollection _items = new ValueListItemsCollection();
        private Infragistics.Win.DropDownStyle _dropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
        private readonly Appearance _appearance = new Appearance();
        private bool _syncing;

        public UltraComboEditor()
        {
            _items.Changed += delegate { SyncItems(); };
        }

        public new ValueListItemsCollection Items { get { return _items; } }
        public Appearance Appearance { get { return _appearance; } set { if (value != null) value.ApplyTo(this); } }
        /// <summary>
        /// NullText and Nullable are only stored: nothing shows NullText when no item is selected,
        /// unlike the Infragistics combo editor.
        /// </summary>
        public string NullText { get; set; }
        public bool Nullable { get; set; }
        public int DropDownListWidth { get { return DropDownWidth; } set { if (value > 0) DropDownWidth = value; } }

        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set
            {
                _dropDownStyle = value;
                base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public ValueListSortStyle SortStyle
        {
            get { return _items.SortStyle; }
            set { _items.SortStyle = value; }
        }

        public new ValueListItem SelectedItem
        {
            get { return base.SelectedItem as ValueListItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>The data value of the selected item (the typed text when none matches).</summary>
        public object Value
        {
            get
            {
                ValueListItem item = SelectedItem;
                if (item != null) return item.DataValue;
                if (_dropDownStyle != Infragistics.Win.DropDownStyle.DropDownList && !string.IsNullOrEmpty(Text)) return Text;
                return null;
            }
            set
            {
                foreach (ValueListItem item in _items)
                {
                    if (Equals(item.DataValue, value))
                    {
                        SelectedItem = item;
                        return;
                    }
                }
                SelectedIndex = -1;
                if (_dropDownStyle != Infragistics.Win.DropDownStyle.DropDownList)
                    Text = value == null ? string.Empty : value.ToString();
            }
        }

        public event EventHandler ValueChanged;
        public event EventHandler SelectionChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_syncing) return;
            if (SelectionChanged != null) SelectionChanged(this, e);
            if (ValueChanged != null) ValueChanged(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_syncing || SelectedIndex >= 0 || _dropDownStyle == Infragistics.Win.DropDownStyle.DropDownList) return;
            if (ValueChanged != null) ValueChanged(this, e);
        }

        private void SyncItems()
        {
            object selected = base.SelectedItem;
            _syncing = true;
            try
            {
                BeginUpdate();
                base.Items.Clear();
                foreach (ValueListItem item in _items) base.Items.Add(item);
                EndUpdate();
                if (selected != null && base.Items.Contains(selected)) base.SelectedItem = selected;
            }
            finally { _syncing = false; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A whole-number (or decimal) editor with spin buttons.</summary>
    public class UltraNumericEditor : NumericUpDown, ISupportInitialize
    {
        public UltraNumericEditor()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public object MinValue { get { return Minimum; } set { Minimum = Convert.ToDecimal(value); } }
        public object MaxValue { get { return Maximum; } set { Maximum = Convert.ToDecimal(value); } }
        public string NullText { get; set; }
        public char PromptChar { get; set; }

        /// <summary>Digits after the point come from the mask ("nnn" has none, "nnn.nn" two).</summary>
        public string MaskInput
        {
            get { return _maskInput; }
            // Only the decimal places are taken from the mask; the digits before the point put no
            // limit on input here, as they do in Infragistics.
            set
            {
                _maskInput = value;
                int dot = value == null ? -1 : value.IndexOf('.');
                DecimalPlaces = dot < 0 ? 0 : value.Length - dot - 1;
            }
        }
        private string _maskInput;

        /// <summary>The number: an Int32 when the mask has no decimals, else a Decimal.</summary>
        public new object Value
        {
            get { return DecimalPlaces == 0 ? (object)(int)base.Value : base.Value; }
            set
            {
                // Null or DBNull gives zero brought into the range (Minimum 5 gives 5), so this
                // editor never holds null, unlike the Infragistics one, which can hold it and show
                // NullText.
                decimal v = value == null || value == DBNull.Value ? System.Math.Max(0, Minimum) : Convert.ToDecimal(value);
                base.Value = System.Math.Min(Maximum, System.Math.Max(Minimum, v));
            }
        }
    }

    /// <summary>A money amount editor with spin buttons.</summary>
    public class UltraCurrencyEditor : NumericUpDown, ISupportInitialize
    {
        public UltraCurrencyEditor()
        {
            DecimalPlaces = 2;
            ThousandsSeparator = true;
            Minimum = -999999999999m;
            Maximum = 999999999999m;
        }

        public decimal MinValue { get { return Minimum; } set { Minimum = value; } }
        public decimal MaxValue { get { return Maximum; } set { Maximum = value; } }
        public char PromptChar { get; set; }
        public Appearance Appearance { get; set; }

        /// <summary>Digits after the point come from the mask, e.g. "{currency:9.2}" or "nnn.nn".</summary>
        public string MaskInput
        {
            get { return _maskInput; }
            set
            {
                _maskInput = value;
                int dot = value == null ? -1 : value.LastIndexOf('.');
                if (dot < 0) return;
                // For "{currency:9.2}" the digit after the last point is read as the count (2);
                // for "nnn.nn" each n adds one (2); the rest of the mask is ignored here.
                int digits = 0;
                for (int i = dot + 1; i < value.Length && (char.IsDigit(value[i]) || value[i] == 'n'); i++)
                    digits = value[i] == 'n' ? digits + 1 : int.Parse(value[i].ToString());
                DecimalPlaces = digits;
            }
        }
        private string _maskInput;

        public new decimal Value
        {
            get { return base.Value; }
            set { base.Value = System.Math.Min(Maximum, System.Math.Max(Minimum, value)); }
        }
    }

    /// <summary>A check box that asks BeforeCheckStateChanged before its state changes.</summary>
    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public event CheckEditor.BeforeCheckStateChangedHandler BeforeCheckStateChanged;

        protected override void OnClick(EventArgs e)
        {
            if (BeforeCheckStateChanged != null)
            {
                CancelEventArgs args = new CancelEventArgs();
                BeforeCheckStateChanged(this, args);
                if (args.Cancel) return;
            }
            base.OnClick(e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
