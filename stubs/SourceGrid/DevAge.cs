// Stand-in for the absent DevAge library (used by the SourceGrid3 stand-in): value conversion,
// validators and the small typed editing controls the callers name, on plain WinForms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevAge.ComponentModel
{
    public class ConvertingObjectEventArgs : EventArgs
    {
        public ConvertingObjectEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    public delegate void ConvertingObjectEventHandler(object sender, ConvertingObjectEventArgs e);

    public class ValueEventArgs : EventArgs
    {
        public ValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
}

namespace DevAge.ComponentModel.Validator
{
    using DevAge.ComponentModel;

    public interface IValidator
    {
        ICollection StandardValues { get; set; }
        bool AllowNull { get; set; }
        string NullDisplayString { get; set; }
        object DefaultValue { get; set; }
        object ObjectToValue(object obj);
        object ValueToObject(object value);
        string ValueToDisplayString(object value);
        bool IsValidObject(object obj, out object value);
        bool IsStringConversionSupported();
    }

    /// <summary>Converts between the edited object, the stored value and the displayed text.</summary>
    public class ValidatorBase : IValidator
    {
        private ICollection _standardValues;

        public event ConvertingObjectEventHandler ConvertingObjectToValue;
        public event ConvertingObjectEventHandler ConvertingValueToObject;
        public event ConvertingObjectEventHandler ConvertingValueToDisplayString;

        public virtual ICollection StandardValues
        {
            get { return _standardValues; }
            set { _standardValues = value; }
        }

        public bool AllowNull { get; set; } = true;
        public string NullDisplayString { get; set; } = string.Empty;
        public object DefaultValue { get; set; }
        public Type ValueType { get; set; }

        public virtual bool IsStringConversionSupported()
        {
            return ValueType == null || ValueType == typeof(string) || TypeDescriptor.GetConverter(ValueType).CanConvertFrom(typeof(string));
        }

        public virtual object ObjectToValue(object obj)
        {
            ConvertingObjectEventArgs e = new ConvertingObjectEventArgs(obj);
            if (ConvertingObjectToValue != null)
                ConvertingObjectToValue(this, e);
            object value = e.Value;
            if (value == null || value == DBNull.Value || (value is string && ((string)value).Length == 0 && ValueType != typeof(string)))
            {
                if (!AllowNull)
                    throw new FormatException("Value required");
                return null;
            }
            if (ValueType == null || ValueType.IsInstanceOfType(value))
                return value;
            if (value is string)
                return TypeDescriptor.GetConverter(ValueType).ConvertFromString((string)value);
            if (ValueType.IsEnum)
                return Enum.ToObject(ValueType, value);
            return Convert.ChangeType(value, ValueType);
        }

        /// <summary>The entry of the standard values that a stored value stands for.</summary>
        public virtual object ValueToObject(object value)
        {
            ConvertingObjectEventArgs e = new ConvertingObjectEventArgs(value);
            if (ConvertingValueToObject != null)
                ConvertingValueToObject(this, e);
            return e.Value;
        }

        public virtual string ValueToDisplayString(object value)
        {
            ConvertingObjectEventArgs e = new ConvertingObjectEventArgs(value);
            if (ConvertingValueToDisplayString != null)
                ConvertingValueToDisplayString(this, e);
            // A value the display handlers leave as it is shows as its object (ConvertingValueToObject
            // turns an id into its name).
            if (Equals(e.Value, value))
                e.Value = ValueToObject(value);
            if (e.Value == null || e.Value == DBNull.Value)
                return NullDisplayString;
            return e.Value.ToString();
        }

        public virtual bool IsValidObject(object obj, out object value)
        {
            try
            {
                value = ObjectToValue(obj);
                return true;
            }
            catch (Exception)
            {
                value = null;
                return false;
            }
        }
    }

    public class ValidatorTypeConverter : ValidatorBase
    {
        public ValidatorTypeConverter() { }
        public ValidatorTypeConverter(Type type) { ValueType = type; }
    }
}

namespace DevAge.Drawing
{
    public enum ContentAlignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
    }

    public static class Border
    {
        /// <summary>The inner area of a cell: one pixel of border off each side.</summary>
        public static Rectangle RemoveBorderFromRectanlge(Rectangle rectangle)
        {
            return new Rectangle(rectangle.X + 1, rectangle.Y + 1, Math.Max(0, rectangle.Width - 2), Math.Max(0, rectangle.Height - 2));
        }
    }
}

namespace DevAge.Windows.Forms
{
    using DevAge.ComponentModel.Validator;

    public enum BorderStyle { None, System }

    [Flags]
    public enum DropDownFlags { None = 0, CloseOnEscape = 1 }

    /// <summary>A control of a text part and a button; the base of the typed editors.</summary>
    public class EditableControlBase : UserControl
    {
        private BorderStyle _borderStyle = BorderStyle.System;

        public new BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        protected void SetContentAndButtonLocation(Control content, Control button)
        {
            button.Dock = DockStyle.Right;
            content.Dock = DockStyle.Fill;
        }
    }

    /// <summary>A TextBox holding a typed value converted by its Validator.</summary>
    public class TextBoxTyped : System.Windows.Forms.TextBox
    {
        private IValidator _validator;

        public IValidator Validator
        {
            get { return _validator; }
            set { _validator = value; }
        }

        public ErrorProvider ErrorProvider { get; set; }
        public string ErrorProviderMessage { get; set; }
        public bool ForceFormatText { get; set; }
        public string ValidCharacters { get; set; }
        public string InvalidCharacters { get; set; }

        public object Value
        {
            get
            {
                if (_validator == null)
                    return Text;
                return _validator.ObjectToValue(Text);
            }
            set
            {
                Text = _validator == null ? (value == null ? string.Empty : value.ToString()) : _validator.ValueToDisplayString(value);
            }
        }

        public static string ValidateCharactersString(string text, string validCharacters, string invalidCharacters)
        {
            if (text == null)
                return null;
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            foreach (char c in text)
            {
                if (!string.IsNullOrEmpty(validCharacters) && validCharacters.IndexOf(c) < 0)
                    continue;
                if (!string.IsNullOrEmpty(invalidCharacters) && invalidCharacters.IndexOf(c) >= 0)
                    continue;
                result.Append(c);
            }
            return result.ToString();
        }
    }

    public class DropDownButton : System.Windows.Forms.Button
    {
        public DropDownButton()
        {
            Text = "\u25BC";
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            Font = new Font(FontFamily.GenericSansSerif, 6f);
        }
    }

    /// <summary>A borderless window that shows a control under its owner.</summary>
    public class DropDown : Form
    {
        private readonly Control _owner;

        public event EventHandler DropDownOpen;

        public DropDown(Control dropDownControl, Control owner, Form parentForm)
        {
            _owner = owner;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            Size = dropDownControl.MinimumSize.IsEmpty ? dropDownControl.Size : dropDownControl.MinimumSize;
            dropDownControl.Dock = DockStyle.Fill;
            Controls.Add(dropDownControl);
            if (parentForm != null)
                Owner = parentForm;
            Deactivate += delegate { CloseDropDown(); };
            CreateHandle();
        }

        public DropDownFlags DropDownFlags { get; set; }

        public void ShowDropDown()
        {
            if (DropDownOpen != null)
                DropDownOpen(this, EventArgs.Empty);
            Location = _owner.PointToScreen(new Point(0, _owner.Height));
            Show();
            BringToFront();
        }

        public void CloseDropDown()
        {
            Hide();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && (DropDownFlags & DropDownFlags.CloseOnEscape) != 0)
                CloseDropDown();
            base.OnKeyDown(e);
        }
    }

    /// <summary>A typed combo box: a TextBoxTyped with a list of the validator's standard values.</summary>
    public class ComboBoxTyped : EditableControlBase
    {
        private readonly TextBoxTyped _textBox = new TextBoxTyped();
        private readonly DropDownButton _button = new DropDownButton();
        private readonly ListBox _list = new ListBox();
        private readonly ToolStripDropDown _dropDown = new ToolStripDropDown();
        private readonly bool _isAddNewAllowed;
        private string _addNewString;
        private object _value;

        public event EventHandler DropDownOpen;
        public event EventHandler AddNewSelected;
        public event EventHandler ValueChanged;

        public ComboBoxTyped(bool isAddNewAllowed, string addNewString)
        {
            _isAddNewAllowed = isAddNewAllowed;
            _addNewString = addNewString;
            _textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _button.Width = 18;
            Controls.Add(_textBox);
            Controls.Add(_button);
            SetContentAndButtonLocation(_textBox, _button);
            Size = new Size(160, 20);
            _list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _list.IntegralHeight = false;
            _list.FormattingEnabled = true;
            _list.Format += delegate(object sender, ListControlConvertEventArgs e)
            {
                e.Value = e.ListItem is AddNewItem ? _addNewString : (Validator == null ? Convert.ToString(e.ListItem) : Validator.ValueToDisplayString(Validator.ObjectToValue(e.ListItem)));
            };
            _list.MouseClick += delegate { SelectFromList(); };
            _list.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) SelectFromList(); };
            ToolStripControlHost host = new ToolStripControlHost(_list) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
            _dropDown.Padding = Padding.Empty;
            _dropDown.Items.Add(host);
            _button.MouseDown += delegate { ShowDropDown(); };
            _textBox.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Down) ShowDropDown(); };
        }

        private sealed class AddNewItem { }

        public IValidator Validator
        {
            get { return _textBox.Validator; }
            set { _textBox.Validator = value; }
        }

        public TextBoxTyped TextBox
        {
            get { return _textBox; }
        }

        public bool ReadOnlyTextBox
        {
            get { return _textBox.ReadOnly; }
            set { _textBox.ReadOnly = value; }
        }

        public string AddNewString
        {
            get { return _addNewString; }
            set { _addNewString = value; }
        }

        /// <summary>The entries of the list; filled from the validator's standard values when it opens.</summary>
        public ListBox.ObjectCollection Items
        {
            get { return _list.Items; }
        }

        public object Value
        {
            get
            {
                if (_textBox.ReadOnly || Validator == null)
                    return _value;
                object value;
                // A typed text takes over from the chosen item when it converts.
                if (_textBox.Text != Validator.ValueToDisplayString(_value) && Validator.IsValidObject(_textBox.Text, out value))
                    return value;
                return _value;
            }
            set
            {
                _value = value;
                _textBox.Text = Validator == null ? Convert.ToString(value) : Validator.ValueToDisplayString(value);
            }
        }

        /// <summary>The list entry last picked (before ValueChanged tells of it).</summary>
        public object SelectedListItem { get; private set; }

        internal bool IsDroppedDown
        {
            get { return _dropDown.Visible; }
        }

        public void ShowDropDown()
        {
            if (DropDownOpen != null)
                DropDownOpen(this, EventArgs.Empty);
            _list.Items.Clear();
            if (Validator != null && Validator.StandardValues != null)
                foreach (object item in Validator.StandardValues)
                    _list.Items.Add(item);
            if (_isAddNewAllowed && !string.IsNullOrEmpty(_addNewString))
                _list.Items.Add(new AddNewItem());
            // The entry of the current value is the one selected.
            object current = Validator == null ? _value : Validator.ValueToObject(_value);
            if (current != null && _list.Items.Contains(current))
                _list.SelectedItem = current;
            ToolStripControlHost host = (ToolStripControlHost)_dropDown.Items[0];
            host.Size = new Size(Math.Max(Width, 120), Math.Min(200, Math.Max(1, _list.Items.Count) * _list.ItemHeight + 4));
            _dropDown.Show(this, new Point(0, Height));
            // Mono's drop-down places its hosted control below its top; the list goes back to it.
            _list.Location = Point.Empty;
            _list.Focus();
        }

        private void SelectFromList()
        {
            object item = _list.SelectedItem;
            _dropDown.Close();
            if (item == null)
                return;
            if (item is AddNewItem)
            {
                if (AddNewSelected != null)
                    AddNewSelected(this, EventArgs.Empty);
                return;
            }
            SelectedListItem = item;
            Value = Validator == null ? item : Validator.ObjectToValue(item);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }
}
