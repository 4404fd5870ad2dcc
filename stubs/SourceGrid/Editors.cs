// Stand-in for the absent SourceGrid3 grid library: cell editors. An editor converts and checks
// values (it is a validator) and shows its control over the cell while editing.
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using DevAge.ComponentModel.Validator;
using DevAge.Windows.Forms;

namespace SourceGrid3.Cells.Editors
{
    public class EditorBase : ValidatorTypeConverter
    {
        public EditorBase(Type type) : base(type)
        {
            EnableEdit = true;
            EditableMode = EditableMode.Default;
        }

        public event ValidatingCellEventHandler Validating;

        public bool EnableEdit { get; set; }
        public EditableMode EditableMode { get; set; }
        public ICellVirtual EditCell { get; private set; }
        public CellContext EditCellContext { get; private set; }
        internal bool IsEditing { get; private set; }

        internal static EditorBase Create(Type type)
        {
            if (type == typeof(DateTime))
                return new DateTimePicker();
            if (type == typeof(bool))
                return new EditorBase(type);
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float) || type == typeof(int) || type == typeof(long) || type == typeof(short))
                return new TextBoxNumeric(type);
            return new TextBox(type);
        }

        /// <summary>The value being edited; an editor without a control edits in place.</summary>
        public virtual object GetEditedValue() { return null; }
        public virtual void SetEditValue(object editValue) { }
        public virtual void UndoEditValue() { SetEditValue(EditCell.Model.ValueModel.GetValue(EditCellContext)); }

        internal virtual bool BeginEdit(CellContext context)
        {
            EditCell = context.Cell;
            EditCellContext = context;
            IsEditing = true;
            return true;
        }

        /// <summary>Checks the value with Validating and stores it through the cell's value model.</summary>
        internal bool SetCellValue(CellContext context, object editedValue)
        {
            object value;
            if (!IsValidObject(editedValue, out value))
                return false;
            ValidatingCellEventArgs e = new ValidatingCellEventArgs(context, value);
            if (Validating != null)
                Validating(this, e);
            if (e.Cancel)
                return false;
            context.Cell.Model.ValueModel.SetValue(context, e.NewValue);
            return true;
        }

        internal virtual bool FinishEdit(bool cancel)
        {
            if (!IsEditing)
                return true;
            if (!cancel)
            {
                object edited;
                try
                {
                    edited = GetEditedValue();
                }
                catch (Exception)
                {
                    return false;
                }
                if (!SetCellValue(EditCellContext, edited))
                    return false;
            }
            IsEditing = false;
            return true;
        }
    }

    /// <summary>An editor that shows a control over the cell while editing.</summary>
    public class EditorControlBase : EditorBase
    {
        protected bool m_IsAddNewAllowed;
        private Control _control;

        public EditorControlBase(Type type) : base(type) { }

        public EditorControlBase(Type type, bool isAddNewAllowed) : base(type)
        {
            m_IsAddNewAllowed = isAddNewAllowed;
        }

        public Control Control
        {
            get
            {
                if (_control == null || _control.IsDisposed)
                    _control = CreateControl();
                return _control;
            }
        }

        protected virtual Control CreateControl()
        {
            return new TextBoxTyped { Validator = this, BorderStyle = System.Windows.Forms.BorderStyle.None };
        }

        public override object GetEditedValue()
        {
            return ((TextBoxTyped)Control).Value;
        }

        public override void SetEditValue(object editValue)
        {
            ((TextBoxTyped)Control).Value = editValue;
        }

        internal override bool BeginEdit(CellContext context)
        {
            base.BeginEdit(context);
            GridVirtual grid = context.Grid;
            Control control = Control;
            if (control.Parent != grid.Surface)
            {
                grid.Surface.Controls.Add(control);
                control.Leave += delegate { grid.OnEditorLeave(this, control); };
            }
            control.Bounds = grid.GetCellRectangle(context.Position);
            control.Font = grid.Font;
            SetEditValue(context.Value);
            control.Visible = true;
            control.BringToFront();
            control.Focus();
            return true;
        }

        internal override bool FinishEdit(bool cancel)
        {
            if (!base.FinishEdit(cancel))
                return false;
            if (_control != null)
                _control.Visible = false;
            return true;
        }
    }

    public class TextBox : EditorControlBase
    {
        public TextBox(Type type) : base(type) { }

        public new TextBoxTyped Control
        {
            get { return (TextBoxTyped)base.Control; }
        }
    }

    public class TextBoxNumeric : TextBox
    {
        public TextBoxNumeric(Type type) : base(type) { }
    }

    /// <summary>A numeric text box that also takes values written with the currency symbol.</summary>
    public class TextBoxCurrency : TextBoxNumeric
    {
        public TextBoxCurrency(Type type) : base(type) { }

        public override object ObjectToValue(object obj)
        {
            string text = obj as string;
            if (text != null)
                obj = text.Replace(NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty).Trim();
            return base.ObjectToValue(obj);
        }
    }

    public class ComboBox : EditorControlBase
    {
        public ComboBox(Type type) : base(type) { }

        public ComboBox(Type type, ICollection standardValues, bool standardValuesExclusive, bool isAddNewAllowed)
            : base(type, isAddNewAllowed)
        {
            // standardValuesExclusive is ignored in this stub, unlike SourceGrid, whose ComboBox
            // stores it as StandardValuesExclusive.
            StandardValues = standardValues;
        }

        public string AddNewString { get; set; } = "<Add new...>";

        public new ComboBoxTyped Control
        {
            get { return (ComboBoxTyped)base.Control; }
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            ComboBoxTyped control = new ComboBoxTyped(m_IsAddNewAllowed, AddNewString) { Validator = this, BorderStyle = DevAge.Windows.Forms.BorderStyle.None };
            return control;
        }

        public override object GetEditedValue()
        {
            return Control.Value;
        }

        public override void SetEditValue(object editValue)
        {
            Control.AddNewString = AddNewString;
            Control.Value = editValue;
        }
    }

    public class GetDefaultValueEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    /// <summary>Edits a date; an empty cell starts from GetDefaultValue's answer, else today.</summary>
    public class DateTimePicker : EditorControlBase
    {
        public delegate void GetDefaultValueEventHandler(object sender, GetDefaultValueEventArgs e);

        public event GetDefaultValueEventHandler GetDefaultValue;

        private readonly string _format;

        public DateTimePicker() : this(null) { }

        protected DateTimePicker(string format) : base(typeof(DateTime))
        {
            _format = format;
        }

        public new System.Windows.Forms.DateTimePicker Control
        {
            get { return (System.Windows.Forms.DateTimePicker)base.Control; }
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            System.Windows.Forms.DateTimePicker picker = new System.Windows.Forms.DateTimePicker();
            if (_format != null)
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = _format;
                picker.ShowUpDown = true;
            }
            else
                picker.Format = DateTimePickerFormat.Short;
            return picker;
        }

        public override object GetEditedValue()
        {
            return Control.Value;
        }

        public override void SetEditValue(object editValue)
        {
            if (!(editValue is DateTime))
            {
                GetDefaultValueEventArgs e = new GetDefaultValueEventArgs { Value = DateTime.Now };
                if (GetDefaultValue != null)
                    GetDefaultValue(this, e);
                editValue = e.Value is DateTime ? e.Value : DateTime.Now;
            }
            Control.Value = (DateTime)editValue;
        }

        public override object ObjectToValue(object obj)
        {
            string text = obj as string;
            if (text != null && _format != null && text.Length > 0)
                return DateTime.ParseExact(text, _format, CultureInfo.CurrentCulture);
            return base.ObjectToValue(obj);
        }

        public override string ValueToDisplayString(object value)
        {
            if (value is DateTime && _format != null)
                return ((DateTime)value).ToString(_format);
            return base.ValueToDisplayString(value);
        }
    }

    /// <summary>Edits the time of day in the given pattern.</summary>
    public class TimePicker : DateTimePicker
    {
        public TimePicker(string format, string[] parseFormats, string displayFormat) : base(format) { }
    }
}
