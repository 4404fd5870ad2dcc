/*
 * Turns a TextBox into a segmented date and time editor. A format string, either a one-letter
 * standard specifier or a custom pattern, is expanded against the culture's DateTimeFormatInfo and
 * split by ParseFormatValue into format items. LoadItem then builds a parallel list of per-item
 * editors, so index i in items matches index i in editors. Setting Value pushes its parts into the
 * editors (SetEditorsValue) and redraws Text (UpdateText). Keyboard, wheel and spin input change
 * one editor and then rebuild Value from all editors (UpdateValue). Mouse clicks and navigation
 * keys map the caret to one item and select its text, and Ctrl shortcuts, single keys or two-key
 * chords, are timed by a 500 ms timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Windows.Design;

namespace RalleLio.WPF.Controls
{
    [ToolboxBrowsable(true)]
    [Description("Provides an editable text field that allows the user to enter date, and time.")]
    public class DateTimeEditor : TextBox, INotifyPropertyChanged
    {

        #region Fields

        /// <summary>
        /// Backs Value. The default is 1 January 2000, and OnValuePropertyChanged runs on each
        /// change, including changes from bindings or SetValue that bypass the CLR setter.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime),
            typeof(DateTimeEditor), new PropertyMetadata(new DateTime(2000, 01, 01),
                OnValuePropertyChanged)
            );

        /// <summary>
        /// Stores the lower bound read by Minimum; the default DateTime.MinValue lets every date
        /// through.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(DateTime),
            typeof(DateTimeEditor), new PropertyMetadata(DateTime.MinValue)
            );

        /// <summary>
        /// Stores the upper bound read by Maximum; the default DateTime.MaxValue lets every date
        /// through.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(DateTime),
            typeof(DateTimeEditor), new PropertyMetadata(DateTime.MaxValue)
            );

        /// <summary>
        /// Private mirror written by the Value setter and ParseValue. LastValue is copied from here
        /// rather than from the dependency property, so the first change records DateTime.MinValue
        /// as LastValue.
        /// </summary>
        private DateTime value = DateTime.MinValue;
        /// <summary>
        /// Format specifier or custom pattern; "d" is expanded by GetFormatValue to the culture's
        /// short date pattern.
        /// </summary>
        private string formatValue = "d";
        /// <summary>
        /// Editor of the segment the caret is in. LoadItem resets it to null, and DoKeyDown falls
        /// back to the first editor while it is null.
        /// </summary>
        private IDateTimeEditor currentEditor = null;
        /// <summary>
        /// Parsed format segments; null until LoadItem runs, which is why several paths check it
        /// and call LoadItem first.
        /// </summary>
        private List<DateTimeEditorFormatItem> items = null;
        /// <summary>
        /// Per-segment editors, filled by LoadItem in the same order as items so that both lists
        /// share indexes.
        /// </summary>
        private List<IDateTimeEditor> editors = new List<IDateTimeEditor>();
        /// <summary>
        /// An empty culture name gives the invariant culture, so patterns and names stay
        /// culture-neutral until Culture is set.
        /// </summary>
        private CultureInfo info = new CultureInfo("");

        #region Events

        // Occurs when the value has been changed
        [Category("Action")]

        [Description(" Occurs when the value has been changed")]
        public event EventHandler ValueChanged;


        // Occurs when the value has been changing
        [Category("Action")]
        [Description(" Occurs when the value has been changing")]
        public event EventHandler<CancelEventArgs> ValueChanging;




        // Occurs when the format value has been changed 
        [Category("Action")]
        [Description(" Occurs when the format value has been changed")]
        public event EventHandler FormatValueChanged;

        /// <summary>
        /// Occurs when a value is out of the given Minimum - Maximmum range.
        /// </summary>
        [Category("Action")]
        [Description("Occurs when a value is out of the given Minimum - Maximmum range.")]
        public event EventHandler ValidationFailed;

        #endregion

        /// <summary>
        /// Field copies written by the Minimum and Maximum setters; the getters read the dependency
        /// properties instead.
        /// </summary>
        private DateTime minimum = DateTime.MinValue;
        private DateTime maximum = DateTime.MaxValue;
        /// <summary>
        /// Value before the most recent change made through the Value setter, exposed through
        /// LastValue.
        /// </summary>
        private DateTime lastValue;
        /// <summary>
        /// Delays a lone Ctrl shortcut so that a second key can still turn it into a chord; see
        /// DoKeyDown and timer_Tick.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Cleared while the Value setter writes the dependency property, so that
        /// OnValuePropertyChanged does not run a second refresh.
        /// </summary>
        private bool allowChangeValue = true;
        private long lastValueOfCurrentEditor = 0;
        /// <summary>
        /// Custom maps to an empty FormatValue when SetDefaultDateTimeFormat runs.
        /// </summary>
        private DefaultDateTimePatterns defaultPattern = DefaultDateTimePatterns.Custom;
        /// <summary>
        /// Ctrl keys collected for shortcuts: one entry means a single shortcut is pending, two
        /// entries mean a chord.
        /// </summary>
        private List<Key> pressedKeys = new List<Key>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Sets up the 500 ms chord window and builds the segments from the default format and
        /// invariant culture, so Text is filled before any value is assigned.
        /// </summary>
        public DateTimeEditor()
        {
            this.timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.LoadItem(this.FormatValue, this.Culture.DateTimeFormat);
            this.UpdateText();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Runs on each change of ValueProperty. When the change comes from outside the setter, the
        /// Value setter returns at once because the property already holds the new value. This
        /// callback therefore pushes the date into the editors and redraws the text itself, and
        /// ValueChanging and ValueChanged are not raised on that path.
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimeEditor editor = d as DateTimeEditor;
            if (editor != null)
            {
                // The Value setter is writing the property itself and does its own refresh
                // afterwards.
                if (!editor.allowChangeValue)
                {
                    return;
                }

                DateTime newValue = (DateTime)e.NewValue;
                editor.Value = newValue;
                // Builds the segments on demand if none exist yet, so the refresh below has
                // editors to fill.
                if (editor.items == null)
                {
                    editor.LoadItem(editor.FormatValue, editor.Culture.DateTimeFormat);
                }

                if (editor.items != null)
                {
                    editor.SetEditorsValue(newValue);
                    editor.UpdateText();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Minimum datetime value.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the Minimum datetime value.")]
        public DateTime Minimum
        {
            get { return (DateTime)this.GetValue(MinimumProperty); }
            set
            {
                // A new minimum is accepted only when it is below the current Maximum; otherwise
                // the assignment is ignored without notice. If Value lies below the new minimum,
                // Value is raised to it first. For example, with Value on 1 March and a new
                // minimum of 10 March, Value becomes 10 March.
                if (value < this.Maximum)
                {
                    this.minimum = value;
                    if (this.Value < value)
                    {
                        this.Value = value;
                    }

                    this.SetValue(MinimumProperty, value);
                    this.OnPropertyChanged("Minimum");
                }
            }
        }


        /// <summary>
        /// Gets or sets the Maximum datetime value.
        /// </summary>
        [Description("Gets or sets the Maximum datetime value.")]
        [Category("Behavior")]
        public DateTime Maximum
        {
            get { return (DateTime)this.GetValue(MaximumProperty); }
            set
            {
                // A new maximum is accepted only when it is above the current Minimum. If Value
                // lies above it, Value is lowered to the new maximum before the property is
                // stored.
                if (value > this.Minimum)
                {
                    this.maximum = value;
                    if (this.Value > value)
                    {
                        this.Value = value;
                    }

                    this.SetValue(MaximumProperty, value);
                    this.OnPropertyChanged("Maximum");
                }
            }
        }

        /// <summary>
        /// Raised by the Value setter when a value lies outside Minimum..Maximum; the value is
        /// still stored afterwards.
        /// </summary>
        protected internal virtual void OnValidationFailed()
        {
            if (this.ValidationFailed != null)
            {
                this.ValidationFailed(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Gets or sets the value
        /// </summary>
        [Bindable(true), Category("Behavior")]
        [DefaultValue(typeof(DateTime), "DateTime.Now")]
        [Description("Gets or sets the value")]
        public DateTime Value
        {

            get
            {
                DateTime dvalue = (DateTime)GetValue(ValueProperty);
                return dvalue;
            }
            set
            {
                // Equal values return early. This also ends the call back into this setter from
                // OnValuePropertyChanged.
                if (Value.Equals(value))
                {
                    return;
                }

                // The range checks only raise ValidationFailed; the value is stored either way.
                // For example, 1 Jan 1999 with Minimum 1 Jan 2000 fires the event once and is
                // still assigned.
                if (value < this.Minimum)
                {
                    this.OnValidationFailed();
                }

                if (value > this.Maximum)
                {
                    this.OnValidationFailed();
                }

                // lastValue takes the private mirror before the mirror is overwritten on the next
                // line.
                this.lastValue = this.value;
                this.value = value;
                // allowChangeValue is cleared around SetValue so the property callback returns at
                // once instead of refreshing the editors and text ahead of this setter.
                this.allowChangeValue = false;
                this.SetValue(ValueProperty, value);
                this.allowChangeValue = true;
                // ValueChanging is raised once the property has been written. Setting Cancel
                // returns here and skips the editor and text refresh, ValueChanged and
                // PropertyChanged.
                var e = new CancelEventArgs();

                this.OnValueChanging(e);
                if (e.Cancel)
                {
                    return;
                }

                if (this.items == null)
                {
                    this.LoadItem(this.FormatValue, this.Culture.DateTimeFormat);
                }

                // Pushes the new parts into the segment editors before the text is rebuilt from
                // the items.
                this.SetEditorsValue(value);
                if (this.items != null)
                {
                    this.UpdateText();
                }

                this.OnValueChanged();

                this.OnPropertyChanged("Value");
            }
        }


        /// <summary>
        /// Only changes that pass through the Value setter's body are recorded. Changes that arrive
        /// through the dependency property hit the early return and leave LastValue as it was.
        /// </summary>
        [Category("Behavior")]
        public DateTime LastValue
        {
            get
            {
                return this.lastValue;
            }
        }
        #endregion Properties

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        protected virtual void OnValueChanging(CancelEventArgs args)
        {
            if (this.ValueChanging != null)
            {
                this.ValueChanging(this, args);
            }
        }

        protected virtual void OnValueChanged()
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnFormatValueChanged()
        {
            if (this.FormatValueChanged != null)
            {
                this.FormatValueChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Copies each date part into the editor at the same index as its segment. Literal, AM/PM
        /// and other segment types are left alone. Both 12-hour and 24-hour segments receive the
        /// 0..23 hour, and each matched editor is used as a DateTimeFormatBaseEditor. Nothing
        /// happens while items is null.
        /// </summary>
        private void SetEditorsValue(DateTime value)
        {
            long year = value.Year,
                day = value.Day,
                hour = value.Hour,
                millisecond = value.Millisecond,
                second = value.Second,
                minute = value.Minute,
                month = value.Month;
            if (this.items == null)
            {
                return;
            }

            for (int i = 0; i < this.items.Count; i++)
            {
                switch (this.items[i].ItemType)
                {
                    case DateTimeItemType.Day:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = day;
                        break;
                    case DateTimeItemType.FORMAT_hh:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = hour;
                        break;
                    case DateTimeItemType.FORMAT_HH:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = hour;
                        break;
                    case DateTimeItemType.Millisecond:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = millisecond;
                        break;
                    case DateTimeItemType.Minute:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = minute;
                        break;
                    case DateTimeItemType.Month:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = month;
                        break;
                    case DateTimeItemType.Second:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = second;
                        break;
                    case DateTimeItemType.Year:
                        (this.editors[i] as DateTimeFormatBaseEditor).Value = year;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets a mask expression.
        /// </summary>
        [Description("Gets or sets a mask expression.")]
        [DefaultValue("d")]
        [Category("Behavior")]
        public string FormatValue
        {
            get
            {
                return this.formatValue;
            }
            set
            {
                // Each change re-parses the segments and rebuilds the editors and text. A single
                // letter such as "D" becomes the culture's long date pattern; anything else is
                // treated as a custom pattern.
                this.formatValue = value;
                this.LoadItem(this.formatValue, this.Culture.DateTimeFormat);
                this.OnFormatValueChanged();
                this.OnPropertyChanged("FormatValue");
            }
        }

        [DefaultValue("")]
        [Category("Behavior")]
        public CultureInfo Culture
        {
            get
            {
                return this.info;
            }
            set
            {
                // Rebuilds the segments with the new culture's patterns and names while keeping
                // the current format string.
                this.info = value;
                this.LoadItem(this.formatValue, this.Culture.DateTimeFormat);
                this.OnPropertyChanged("Culture");

            }
        }


        /// <summary>
        /// Gets or sets the default date time format.
        /// </summary>
        [Category("Behavior")]
        [Description(" Gets or sets the default date time format.")]

        public DefaultDateTimePatterns DefaultDateTimeFormat
        {
            get
            {
                return this.defaultPattern;
            }
            set
            {
                // Setting a preset immediately overwrites FormatValue, so a later FormatValue
                // assignment takes precedence over the preset.
                this.defaultPattern = value;
                this.SetDefaultDateTimeFormat();
                OnPropertyChanged("DefaultDateTimePatterns");
            }
        }

        /// <summary>
        /// Maps each preset to its one-letter standard specifier. Custom writes an empty string,
        /// which GetFormatValue then expands like "G" (short date, a space, long time).
        /// </summary>
        public void SetDefaultDateTimeFormat()
        {
            switch (this.DefaultDateTimeFormat)
            {
                case DefaultDateTimePatterns.RFC1123Pattern:
                    this.FormatValue = "R";
                    break;
                case DefaultDateTimePatterns.ShortDatePattern:
                    this.FormatValue = "d";
                    break;
                case DefaultDateTimePatterns.ShortTimePattern:
                    this.FormatValue = "t";
                    break;
                case DefaultDateTimePatterns.FullDateTimePattern:
                    this.FormatValue = "F";
                    break;
                case DefaultDateTimePatterns.SortableDateTimePattern:
                    this.FormatValue = "s";
                    break;
                case DefaultDateTimePatterns.UniversalSortableDateTimePattern:
                    this.FormatValue = "u";
                    break;
                case DefaultDateTimePatterns.YearMonthPattern:
                    this.FormatValue = "Y";
                    break;
                case DefaultDateTimePatterns.MonthDayPattern:
                    this.FormatValue = "M";
                    break;
                case DefaultDateTimePatterns.LongDatePattern:
                    this.FormatValue = "D";
                    break;
                case DefaultDateTimePatterns.LongTimePattern:
                    this.FormatValue = "T";
                    break;
                case DefaultDateTimePatterns.Custom:
                    this.FormatValue = "";
                    break;
            }
        }

        /// <summary>
        /// Expands a one-character standard specifier into the full pattern from the given
        /// DateTimeFormatInfo and returns any other string unchanged. The result is therefore a
        /// custom pattern for ParseFormatValue; unknown single letters pass through as they are.
        /// </summary>
        private string GetFormatValue(string format, DateTimeFormatInfo info)
        {
            // Null or empty falls back to "G".
            if (((format == null) || (format.Length == 0)))
            {
                format = "G";
            }

            // Getstandard format info.
            if ((format.Length == 1))
            {
                char ch1 = format[0];
                switch (ch1)
                {
                    case 'D':
                        {
                            return info.LongDatePattern;
                        }
                    case 'F':
                        {
                            return info.FullDateTimePattern;
                        }
                    case 'G':
                        {
                            // Composite specifiers join two culture patterns with one space. For
                            // example, 'G' gives ShortDatePattern, a space, then LongTimePattern,
                            // and 'f' gives LongDatePattern plus ShortTimePattern.
                            return (info.ShortDatePattern + ' ' + info.LongTimePattern);
                        }
                    case 'M':
                    case 'm':
                        {
                            return info.MonthDayPattern;
                        }
                    case 'R':
                    case 'r':
                        {
                            return info.RFC1123Pattern;
                        }
                    case 'T':
                        {
                            return info.LongTimePattern;
                        }
                    case 'Y':
                    case 'y':
                        {
                            return info.YearMonthPattern;
                        }
                    case 'd':
                        {
                            return info.ShortDatePattern;
                        }
                    case 't':
                        {
                            return info.ShortTimePattern;
                        }
                    case 'f':
                        {
                            return (info.LongDatePattern + ' ' + info.ShortTimePattern);
                        }
                    case 'g':
                        {
                            return (info.ShortDatePattern + ' ' + info.ShortTimePattern);
                        }
                    case 's':
                        {
                            return info.SortableDateTimePattern;
                        }
                    case 'u':
                        {
                            return info.UniversalSortableDateTimePattern;
                        }
                }
            }

            // A leading % marks a one-letter custom specifier. So "%d" returns "d" and is parsed
            // as a single day segment instead of being expanded to the short date pattern.
            if ((format.Length == 2) && (format[0] == '%'))
            {
                format = format.Substring(1);
            }

            return format;
        }

        /// <summary>
        /// Rebuilds both parallel lists from scratch. It expands the mask, parses it into segments,
        /// asks each segment for its editor seeded with the current Value, clears the current
        /// editor and redraws the text. A segment chosen earlier is forgotten, so any format or
        /// culture change resets navigation to the first segment.
        /// </summary>
        private void LoadItem(string mask, DateTimeFormatInfo dateTimeFormatInfo)
        {
            string ItemFormat = this.GetFormatValue(mask, dateTimeFormatInfo);
            this.items = ParseFormatValue(ItemFormat, dateTimeFormatInfo);
            this.editors.Clear();
            this.currentEditor = null;
            for (int i = 0; i < this.items.Count; i++)
            {
                IDateTimeEditor e = items[i].GetDateTimeEditorByItemType(this.Value);
                this.editors.Add(e);
            }

            this.UpdateText();
        }

        #region Mouse & Keyboard Events

        /// <summary>
        /// Each left-button press and release, in both the preview and bubbling passes, re-selects
        /// the segment under the caret unless the box is read-only. The base handler runs first,
        /// then SetSelection reads SelectionStart.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {

            base.OnMouseLeftButtonDown(e);
            if (this.IsReadOnly)
                return;

            this.SetSelection();
        }
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (this.IsReadOnly)
                return;
            this.SetSelection();
        }
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (this.IsReadOnly)
                return;
            this.SetSelection();
        }
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this.IsReadOnly)
                return;
            this.SetSelection();
        }

        void TextBox_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Walks the segments, adding up the text each produces for Value. It picks the first
        /// segment whose end reaches the caret and whose editor is not a DisabledEditor, makes it
        /// current and selects its text. For example, with segments "12", "/", "05", "/", "2000"
        /// and the caret at 4, the running length first reaches 5 at the third segment; if that
        /// editor is enabled, the selection becomes start 3, length 2.
        /// </summary>
        private void SetSelection()
        {
            string T = "", S;
            if (items == null)
            {
                LoadItem(FormatValue, Culture.DateTimeFormat);
            }

            for (int i = 0; i < this.items.Count; i++)
            {
                S = this.items[i].DateParser(Value);
                T = T + S;
                // A disabled segment that reaches the caret still becomes current, but the loop
                // goes on to the next one. If no enabled match follows, currentEditor keeps the
                // last disabled segment and the selection is unchanged.
                if (T.Length >= this.SelectionStart)
                {
                    this.currentEditor = this.editors[i];
                    if (!(currentEditor is DisabledEditor))
                    {
                        this.SelectionStart = T.Length - S.Length;
                        this.SelectionLength = S.Length;
                        return;
                    }

                }

            }
        }

        /// <summary>
        /// Selects the text of the segment at itemIndex by summing the lengths of the segments
        /// before it. It does not change currentEditor or skip disabled segments, and an
        /// out-of-range index selects nothing.
        /// </summary>
        private void SetSelection(int itemIndex)
        {
            string T = "", S;
            for (int i = 0; i < this.items.Count; i++)
            {
                S = this.items[i].DateParser(Value);
                T = T + S;
                if (i == itemIndex)
                {
                    this.SelectionStart = T.Length - S.Length;
                    this.SelectionLength = S.Length;
                    return;
                }

            }
        }

        /// <summary>
        /// Rebuilds the whole text from the segments rather than editing it in place.
        /// </summary>
        protected virtual void UpdateText()
        {
            this.Text = this.Format(Value);
        }


        protected override void OnAccessKey(AccessKeyEventArgs e)
        {
            base.OnAccessKey(e);
        }


        /// <summary>
        /// DoKeyDown sees every key during the preview pass unless the box is read-only.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (!this.IsReadOnly)
                this.DoKeyDown(e);
        }

        /// <summary>
        /// While the box is editable, the TextBox's own key handling is skipped; all editing
        /// happens in DoKeyDown during the preview pass.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.IsReadOnly)
            {
                base.OnKeyDown(e);

            }
        }



        /// <summary>
        /// Keys that take part in Ctrl shortcuts. L, N and X start two-key chords; the others are
        /// either second keys of a chord or single shortcuts run by timer_Tick.
        /// </summary>
        private bool IsValidShortcutKey(Key key)
        {
            switch (key)
            {
                case Key.L:
                case Key.N:
                case Key.Y:
                case Key.W:
                case Key.T:
                case Key.X:
                case Key.E:
                case Key.D:
                case Key.M:
                case Key.H:
                case Key.Home:
                case Key.End:
                case Key.Up:
                case Key.Down:
                case Key.Next:
                case Key.Prior:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Fires 500 ms after a lone Ctrl shortcut key when no second key followed. It runs that
        /// key's single action, reselects the current segment, clears the pending keys and stops
        /// the timer, so it acts once per shortcut. Keys without a single action, such as L or D,
        /// only clear the state.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (this.pressedKeys.Count == 1)
            {
                var dt = this.Value;
                var day = dt.DayOfWeek;
                int d = (int)day;
                switch (this.pressedKeys[0])
                {
                    case Key.N:
                        this.Value = DateTime.Now;
                        break;
                    case Key.T:
                        this.Value = DateTime.Now.Date;
                        break;
                    case Key.Y:
                        this.Value = this.Value.AddDays(-1);
                        break;
                    // Home moves back to Monday. Sunday counts as 7, so the offset is the day
                    // number minus 1; for example, Wednesday (3) goes back 2 days.
                    case Key.Home:
                        if (day == DayOfWeek.Sunday)
                            d = 7;
                        int mondayOffset = d - 1;
                        this.Value = this.Value.AddDays(-mondayOffset);
                        break;
                    // End moves forward to Sunday. For a weekday d the shift is 7 - d days, so
                    // Wednesday (3) moves 4 days ahead; a Sunday stays put.
                    case Key.End:
                        int sundayOffset = d;
                        if (day == DayOfWeek.Sunday)
                            d = 7;
                        if (d != 7)
                        {
                            sundayOffset -= 7;
                            this.Value = this.Value.AddDays(-sundayOffset);
                        }
                        break;
                    // Prior (Page Up) jumps to the last day of the current month and Next (Page
                    // Down) to the first. Only year and month are kept, so the time of day becomes
                    // midnight.
                    case Key.Prior:
                        int daysInMonth = DateTime.DaysInMonth(this.Value.Year, Value.Month);
                        this.Value = new DateTime(Value.Year, Value.Month, daysInMonth);
                        break;
                    case Key.Next:
                        this.Value = new DateTime(Value.Year, Value.Month, 1);
                        break;
                    case Key.Up:
                        this.Value = this.Value.AddDays(7);
                        break;
                    case Key.Down:
                        this.Value = this.Value.AddDays(-7);
                        break;
                    // Ctrl+X alone gives 25 December of the current year at midnight; the chord
                    // Ctrl+X, Ctrl+E in DoKeyDown gives 24 December.
                    case Key.X:
                        this.Value = new DateTime(this.Value.Year, 12, 25);
                        break;
                    default:
                        break;
                }

            }
            // Reselects the current segment because the Value changes above rebuilt the text.
            int index = this.editors.IndexOf(this.currentEditor);
            if (index >= 0)
                this.SetSelection(index);
            this.pressedKeys.Clear();
            this.timer.Stop();
        }

        /// <summary>
        /// Handles every key while the box is editable. Ctrl shortcuts are collected and either run
        /// at once as chords or left to the timer, and plain navigation keys move between segments
        /// or spin. Any other key syncs Value and text and, if a segment is current, feeds it a
        /// digit or clears it on Backspace or Delete. Value and text are then rebuilt and the
        /// segment is reselected.
        /// </summary>
        private void DoKeyDown(KeyEventArgs e)
        {
            Key key = e.Key;

            int selectionStart = this.SelectionStart;
            // The virtual key code is used below to recognise top-row digits.
            int virtualKey = KeyInterop.VirtualKeyFromKey(e.Key);


            // Until the user clicks or navigates, the first segment is taken as current.
            if (this.currentEditor == null && this.editors.Count > 0)
            {
                this.currentEditor = this.editors[0];
            }

            // Only Ctrl with no other modifier counts; Ctrl+Shift and similar combinations take
            // the normal path.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // A finished chord leaves two keys behind; they are dropped before the new key is
                // recorded.
                if (this.pressedKeys.Count >= 2)
                {
                    this.pressedKeys.Clear();
                }

                // Stopping the timer cancels a pending single shortcut while a chord may still be
                // under way.
                this.timer.Stop();

                if (IsValidShortcutKey(e.Key))
                {
                    // A second key is kept only after a chord starter (L, N or X); otherwise the
                    // earlier key is replaced. For example, Ctrl+T then Ctrl+Y leaves only Y
                    // pending.
                    if (this.pressedKeys.Count > 0)
                        if (this.pressedKeys[0] != Key.L && this.pressedKeys[0] != Key.N && this.pressedKeys[0] != Key.X)
                            this.pressedKeys.Clear();

                    this.pressedKeys.Add(e.Key);
                }
                else
                {
                    this.pressedKeys.Clear();
                }
                // Two keys form a chord and run at once. L followed by D, M, Y, W or H steps back
                // one day, month, year, week or hour, and N steps forward by the same unit. For
                // example, Ctrl+N, Ctrl+W on 1 March gives 8 March. Other pairs do nothing, and a
                // single pending key starts the timer instead.
                if (this.pressedKeys.Count == 2)
                {
                    Key key1 = this.pressedKeys[0];
                    Key key2 = this.pressedKeys[1];
                    if (key1 == Key.L)
                    {
                        switch (key2)
                        {
                            case Key.D:
                                this.Value = this.Value.AddDays(-1);
                                break;
                            case Key.M:
                                this.Value = this.Value.AddMonths(-1);
                                break;
                            case Key.Y:
                                this.Value = this.Value.AddYears(-1);
                                break;
                            case Key.W:
                                this.Value = this.Value.AddDays(-7);
                                break;
                            case Key.H:
                                this.Value = this.Value.AddHours(-1);
                                break;
                        }
                    }
                    else if (key1 == Key.N)
                    {
                        switch (key2)
                        {
                            case Key.D:
                                this.Value = this.Value.AddDays(1);
                                break;
                            case Key.M:
                                this.Value = this.Value.AddMonths(1);
                                break;
                            case Key.Y:
                                this.Value = this.Value.AddYears(1);
                                break;
                            case Key.W:
                                this.Value = this.Value.AddDays(7);
                                break;
                            case Key.H:
                                this.Value = this.Value.AddHours(1);
                                break;
                        }
                    }
                    else if (key1 == Key.X)
                    {
                        if (key2 == Key.E)
                        {
                            this.Value = new DateTime(this.Value.Year, 12, 24);
                        }
                    }
                }
                else
                    if (this.pressedKeys.Count == 1)
                        this.timer.Start();
                // Reselects the current segment, since any Value change above rebuilt the text.
                int index = this.editors.IndexOf(this.currentEditor);
                if (index >= 0)
                {
                    this.SetSelection(index);
                }

                return;
            }
            // Navigation keys return here without rebuilding Value from the editors.
            switch (key)
            {
                case Key.Space:
                    this.DoSpaceKey();
                    return;
                case Key.Up:
                    this.DoUpKey();
                    return;
                case Key.Down:
                    this.DoDownKey();
                    return;
                case Key.Left:
                    this.DoLeftKey();
                    return;
                case Key.Right:
                    this.DoRightKey();
                    return;
                case Key.Home:
                    this.DoHomeKey();
                    return;
                case Key.End:
                    DoEndKey();
                    return;
                case Key.F2:
                    DoF2Key();
                    return;
                default:
                    break;
            }

            // Other keys first sync Value from the editors and redraw the text before the key is
            // applied to the current segment.
            this.UpdateValue();
            this.UpdateText();
            if (this.currentEditor != null)
            {
                // Backspace and Delete clear the segment's input and, for numeric segments, reset
                // it to that editor's minimum.
                if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    this.currentEditor.InsertString("");
                    if (this.currentEditor is DateTimeFormatBaseEditor)
                    {
                        (this.currentEditor as DateTimeFormatBaseEditor).Value = (this.currentEditor as DateTimeFormatBaseEditor).MinimumValue;
                    }
                }
                // Top-row digit keys have virtual key codes from 48 upward, so the digit is the
                // code minus 48. For example, '7' has code 55 and inserts "7".
                int i = 48, j = virtualKey;
                bool isHandled = false;
                if (j >= i && j - i <= 10)
                {
                    int num = j - i;
                    this.currentEditor.InsertString(num.ToString());
                    isHandled = true;
                }

                // Numeric keypad digits have other key codes and are mapped one by one; any other
                // key inserts nothing.
                if (!isHandled)
                {
                    int num = -1;
                    switch (e.Key)
                    {
                        case Key.NumPad0:
                            num = 0;
                            break;
                        case Key.NumPad1:
                            num = 1;
                            break;
                        case Key.NumPad2:
                            num = 2;
                            break;
                        case Key.NumPad3:
                            num = 3;
                            break;
                        case Key.NumPad4:
                            num = 4;
                            break;
                        case Key.NumPad5:
                            num = 5;
                            break;
                        case Key.NumPad6:
                            num = 6;
                            break;
                        case Key.NumPad7:
                            num = 7;
                            break;
                        case Key.NumPad8:
                            num = 8;
                            break;
                        case Key.NumPad9:
                            num = 9;
                            break;
                    }
                    if (num >= 0)
                    {
                        this.currentEditor.InsertString(num.ToString());
                    }
                }

                // Finds the current segment again so it stays selected after Value is rebuilt from
                // the editors and the text is redrawn.
                int index = this.editors.IndexOf(this.currentEditor);

                this.UpdateValue();
                this.UpdateText();
                if (index >= 0)
                {
                    this.SetSelection(index);
                }
            }

        }


        protected virtual void DoDownKey()
        {
            this.SpinDown();
        }
        protected virtual void DoUpKey()
        {
            this.SpinUp();
        }

        /// <summary>
        /// F2 resets Value to Minimum, which is DateTime.MinValue unless Minimum has been set.
        /// </summary>
        protected virtual void DoF2Key()
        {
            this.Value = this.Minimum;
        }

        /// <summary>
        /// Space moves to the next segment and, on the last one, wraps to the first enabled
        /// segment. It does nothing while no segment is current.
        /// </summary>
        protected virtual void DoSpaceKey()
        {

            if (this.currentEditor != null && this.editors.Count > 0)
            {
                IDateTimeEditor editor1 = this.editors[this.editors.Count - 1];
                if (editor1.Equals(this.currentEditor))
                {
                    this.DoHomeKey();
                    return;
                }
                DoRightKey();
            }
        }


        /// <summary>
        /// Selects the last segment whose editor is not a DisabledEditor. It does nothing while no
        /// segment is current.
        /// </summary>
        protected virtual void DoEndKey()
        {
            if (this.currentEditor != null)
            {
                for (int i = this.editors.Count - 1; i >= 0; i--)
                {
                    if (!(this.editors[i] is DisabledEditor))
                    {
                        this.currentEditor = this.editors[i];
                        this.SetSelection(i);
                        break;

                    }
                }

            }
        }


        /// <summary>
        /// Selects the first segment whose editor is not a DisabledEditor. It does nothing while no
        /// segment is current.
        /// </summary>
        protected virtual void DoHomeKey()
        {
            if (this.currentEditor != null)
            {
                for (int i = 0; i < this.editors.Count; i++)
                {
                    if (!(this.editors[i] is DisabledEditor))
                    {
                        this.currentEditor = this.editors[i];
                        this.SetSelection(i);
                        break;

                    }
                }

            }
        }


        /// <summary>
        /// Moves left one segment at a time, selecting each, until it finds one that is not a
        /// DisabledEditor. If none is found, the current editor returns to where it started,
        /// although the selection stays on the last segment visited.
        /// </summary>
        protected virtual void DoLeftKey()
        {
            if (this.currentEditor != null)
            {
                bool found = false;
                var index = this.editors.IndexOf(this.currentEditor);
                int tempIndex = index;
                while (index > 0)
                {
                    index = index - 1;
                    this.currentEditor = this.editors[index];
                    this.SetSelection(index);
                    if (!(this.editors[index] is DisabledEditor))
                    {
                        found = true;
                        break;
                    }

                }
                if (!found && tempIndex >= 0)
                {
                    this.currentEditor = this.editors[tempIndex];
                }
            }
        }


        /// <summary>
        /// Moves right in the same way as DoLeftKey, stopping at the second-to-last index so that
        /// index + 1 stays inside the list.
        /// </summary>
        protected virtual void DoRightKey()
        {
            if (this.currentEditor != null)
            {
                bool found = false;
                var index = this.editors.IndexOf(this.currentEditor);
                int tempIndex = index;
                while (index <= this.editors.Count - 2)
                {
                    index = index + 1;
                    currentEditor = this.editors[index];
                    this.SetSelection(index);
                    if (!(currentEditor is DisabledEditor))
                    {
                        found = true;
                        break;
                    }

                }
                if (!found && tempIndex >= 0)
                {
                    this.currentEditor = this.editors[tempIndex];
                }

            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            this.DoMouseWheel(e);
        }


        /// <summary>
        /// A negative wheel delta spins the current segment down; a positive or zero delta spins it
        /// up.
        /// </summary>
        protected virtual void DoMouseWheel(MouseWheelEventArgs e)
        {
            if (e.Delta < 0)
            {
                SpinDown();
            }
            else
                SpinUp();
        }

        /// <summary>
        /// Public entry point for stepping the current segment up or down, using the same path as
        /// the arrow keys.
        /// </summary>
        public virtual void PerformSpin(bool spinUp)
        {
            if (spinUp)
                this.SpinUp();
            else
                this.SpinDown();
        }
        /// <summary>
        /// Steps the current segment down one unit, then rebuilds Value from all editors, redraws
        /// the text and reselects it. Before a day segment steps, its MaximumValue is set to the
        /// length of the current month, for example 29 for February 2024. A day segment's editor is
        /// used as a DateTimeFormatDayMonthYearEditor.
        /// </summary>
        protected virtual void SpinDown()
        {
            if (currentEditor != null)
            {
                int index = this.editors.IndexOf(currentEditor);
                if (items[index].ItemType == DateTimeItemType.Day)
                {
                    (currentEditor as DateTimeFormatDayMonthYearEditor).MaximumValue = DateTime.DaysInMonth(Value.Year, Value.Month);
                }
                this.currentEditor.Down();



            }
            this.UpdateValue();
            this.UpdateText();
            int i = this.editors.IndexOf(currentEditor);
            this.SetSelection(i);
        }

        /// <summary>
        /// Follows the same steps as SpinDown in the other direction; the selection is restored
        /// only when a segment is current.
        /// </summary>
        protected virtual void SpinUp()
        {
            if (this.currentEditor != null)
            {
                int index = this.editors.IndexOf(currentEditor);
                if (items[index].ItemType == DateTimeItemType.Day)
                {
                    (currentEditor as DateTimeFormatDayMonthYearEditor).MaximumValue = DateTime.DaysInMonth(Value.Year, Value.Month);
                }
                this.currentEditor.Up();
            }
            this.UpdateValue();
            this.UpdateText();
            int i = this.editors.IndexOf(currentEditor);
            if (i >= 0)
                this.SetSelection(i);
        }

        /// <summary>
        /// Rebuilds Value from the editors' numbers. Parts missing from the format keep their
        /// defaults (year, month and day 1, time parts 0), so with a date-only format the time of
        /// day becomes midnight. A zero year, month or day is raised to 1.
        /// </summary>
        private void UpdateValue()
        {
            DateTime newValue = DateTime.MinValue;
            long year = 1, day = 1, hour = 0, millisecond = 0, second = 0, minute = 0, month = 1, ampm = 0;
            List<IDateTimeEditor> limitedEditors = new List<IDateTimeEditor>();
            for (int i = 0; i < this.items.Count; i++)
            {
                switch (items[i].ItemType)
                {
                    case DateTimeItemType.Character:
                        continue;
                    case DateTimeItemType.Day:
                        // Day editors are remembered so they can be clamped to the month length
                        // below.
                        day = editors[i].GetTextValue();
                        limitedEditors.Add(editors[i]);
                        if (day == 0)
                        {
                            day = 1;
                        }
                        break;
                    case DateTimeItemType.DefaultValue:
                        continue;
                    case DateTimeItemType.FORMAT_AMPM:
                        ampm = editors[i].GetTextValue();
                        break;
                    case DateTimeItemType.FORMAT_hh:
                        hour = editors[i].GetTextValue();
                        break;
                    case DateTimeItemType.FORMAT_HH:
                        hour = editors[i].GetTextValue();
                        break;
                    case DateTimeItemType.Millisecond:
                        millisecond = editors[i].GetTextValue();
                        break;
                    case DateTimeItemType.Minute:
                        minute = editors[i].GetTextValue();
                        break;
                    case DateTimeItemType.Month:
                        month = editors[i].GetTextValue();

                        if (month == 0)
                        {
                            month = 1;
                        }
                        break;
                    case DateTimeItemType.Second:
                        second = editors[i].GetTextValue();
                        break;
                    case DateTimeItemType.Year:
                        year = editors[i].GetTextValue();
                        if (year == 0)
                        {
                            year = 1;
                        }
                        break;
                    case DateTimeItemType.ReadOnly:
                        break;
                }
            }
            if (year > 0 && month > 0 && day > 0 && minute >= 0 && hour >= 0 && second >= 0 && millisecond >= 0)
            {
                DateTime dateTime = Value;
                try
                {
                    // A day at or past the month's end is set to the month's last day and written
                    // back to the day editors. For example, 31 with February 2023 becomes 28.
                    if (DateTime.DaysInMonth((int)year, (int)month) <= day)
                    {
                        day = DateTime.DaysInMonth((int)year, (int)month);
                        if (limitedEditors.Count > 0)
                        {
                            foreach (DateTimeFormatDayMonthYearEditor item in limitedEditors)
                            {
                                item.Value = day;
                            }
                        }

                    }
                    // Out-of-range parts, such as hour 25, make the constructor throw, and the
                    // catch puts back the Value held before.
                    this.Value = new DateTime((int)year, (int)month, (int)day, (int)hour, (int)minute, (int)second, (int)millisecond);
                }
                catch (Exception)
                {
                    this.Value = dateTime;
                }
            }
            // The AM/PM segment's offset is applied on top of the rebuilt value, but only while
            // that segment is current.
            if (currentEditor != null)
            {
                if (currentEditor is EditorAmPmItem)
                {
                    var index = this.editors.IndexOf(currentEditor);
                    var item = items[index];
                    this.Value = item.GetDateTimeWithOffset((int)ampm, Value);
                }
            }
        }


        /// <summary>
        /// While the box is editable, each key release redraws the text, reselects the current
        /// segment and marks the event handled so the TextBox does not process it.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (this.IsReadOnly)
            {
                base.OnKeyUp(e);
                return;
            }
            if (this.currentEditor != null)
            {
                UpdateText();
                int index = editors.IndexOf(this.currentEditor);
                SetSelection(index);
            }
            e.Handled = true;

        }


        /// <summary>
        /// Parses with the current culture and stores a result only in the private mirror that
        /// feeds LastValue. Value, the editors and Text are not changed, and text that fails to
        /// parse is ignored.
        /// </summary>
        public void ParseValue(string text)
        {
            DateTime result;
            bool success = DateTime.TryParse(text, out result);
            if (success)
                this.value = result;
        }

        /// <summary>
        /// Joins the text of all segments for the given date; with no segments the result is empty.
        /// </summary>
        public string Format(DateTime formatted)
        {
            if (items.Count >= 1)
                return Format(formatted, 0, items.Count - 1);
            return "";
        }
        /// <summary>
        /// Both indexes are inclusive. For example, 0 and 2 over "12", "/", "05" give "12/05".
        /// </summary>
        public string Format(DateTime formatted, int startFormatIndex, int endFormatIndex)
        {
            string text = string.Empty;
            for (int i = startFormatIndex; i <= endFormatIndex; i++)
            {
                text = text + items[i].DateParser(formatted);
            }
            return text;
        }

        /// <summary>
        /// Returns the length of the run of the first character. For example, "yyyy/MM" gives 4 and
        /// "d" gives 1.
        /// </summary>
        static int GetFormatValueGroupLength(string item)
        {
            for (int i = 1; i < item.Length; i++)
            {
                if (item[i] != item[0])
                    return i;
            }
            return item.Length;
        }

        /// <summary>
        /// Splits a custom pattern into segments from left to right. Each step takes a run of one
        /// repeated letter, or a quote, escape or single literal, turns it into a segment of the
        /// matching type and cuts it off. For example, "MM/dd/yyyy" gives Month "MM", literal "/",
        /// Day "dd", literal "/" and Year "yyyy".
        /// </summary>
        private List<DateTimeEditorFormatItem> ParseFormatValue(string value, DateTimeFormatInfo dateTimeFormatInfo)
        {
            List<DateTimeEditorFormatItem> items = new List<DateTimeEditorFormatItem>();
            string itemFormat = value;
            while (itemFormat.Length > 0)
            {
                DateTimeEditorFormatItem item = null;

                int length = GetFormatValueGroupLength(itemFormat);
                switch (itemFormat[0])
                {
                    // Separators become single read-only literals even when repeated.
                    case '/':
                    case ':':
                        length = 1;
                        item = new DateTimeEditorFormatItem(itemFormat.Substring(0, 1), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                        break;
                    case '"':
                    case '\'':
                        {
                            // Quoted text up to the matching quote becomes one literal. For
                            // example, 'at' has its closing quote at 3, yields "at" and consumes 4
                            // characters.
                            int quoteLen = itemFormat.IndexOf(itemFormat[0], 1);
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(1, System.Math.Max(1, quoteLen - 1)), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                            length = System.Math.Max(1, quoteLen + 1);
                        }
                        break;
                    case 'd':
                    case 'D':
                        {
                            // Three or more d's are day names, shown but not edited; d and dd are
                            // editable days.
                            if (length > 2)
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                            else
                            {
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.Day);
                            }
                        }
                        break;
                    case 'f':
                    case 'F':
                        {
                            // Fraction runs longer than 7 are cut to 7. Runs of one to three edit
                            // milliseconds, and longer runs are read-only.
                            if (length > 7)
                                length = 7;
                            if (length > 3)
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                            else
                            {
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.Millisecond);
                            }
                        }
                        break;
                    // The era specifier is shown but not edited.
                    case 'g':
                        {
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                        }
                        break;
                    case 'h':
                        {
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.FORMAT_hh);
                        }
                        break;
                    case 'H':
                        {
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.FORMAT_HH);
                        }
                        break;
                    case 'm':
                        {
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.Minute);
                        }
                        break;
                    case 'M':
                        {
                            // Runs of M longer than 4 are cut to 4, and the rest of the run is
                            // parsed again as a new segment. For example, "MMMMM" gives "MMMM" and
                            // then "M".
                            if (length > 4)
                            {
                                length = 4;
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.Month);
                            }
                            else
                            {
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.Month);
                            }
                        }

                        break;
                    case 's':
                    case 'S':
                        {
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.Second);
                        }

                        break;
                    case 't':
                    case 'T':
                        {
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.FORMAT_AMPM);
                        }

                        break;

                    case 'y':
                    case 'Y':
                        {
                            // A single y is read-only; yy and longer runs are editable years.
                            if (length > 1)
                            {
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.Year);
                            }
                            else
                            {
                                length = 1;
                                item = new DateTimeEditorFormatItem(itemFormat.Substring(0, 1), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                            }
                        }
                        break;
                    case 'z':
                        {
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, length), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                        }
                        break;
                    // A backslash makes the next character a literal and consumes both characters.
                    case '\\':
                        {
                            if (itemFormat.Length < 2)
                                break;
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(1, 1), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                            length = 2;
                        }
                        break;


                    // Any other character becomes a one-character literal.
                    default:
                        {
                            length = 1;
                            item = new DateTimeEditorFormatItem(itemFormat.Substring(0, 1), dateTimeFormatInfo, DateTimeItemType.ReadOnly);
                        }
                        break;
                }
                items.Add(item);
                // Consumes the characters used by this segment. The length is at least 1 in every
                // branch, so the loop always ends.
                itemFormat = itemFormat.Substring(length);
            }
            return items;
        }

        #endregion



        #endregion Methods
        #region INotifyProperty Changed

        [Category("Action")]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name; the property setters call it after their own
        /// events.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
