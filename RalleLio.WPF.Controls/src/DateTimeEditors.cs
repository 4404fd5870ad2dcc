using System.Globalization;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Editor of one numeric part of the date. It holds the part as the digits typed into it;
    /// DateTimeEditor reads them back with GetTextValue, and an empty part reads as 0.
    /// </summary>
    internal class DateTimeFormatBaseEditor : IDateTimeEditor
    {
        private DateTimeEditorFormatItem item;
        private string text;

        public DateTimeFormatBaseEditor(DateTimeEditorFormatItem item, long value, long minimumValue, long maximumValue)
        {
            this.item = item;
            this.MinimumValue = minimumValue;
            this.MaximumValue = maximumValue;
            this.Value = value;
        }

        public long MinimumValue { get; set; }

        public long MaximumValue { get; set; }

        /// <summary>
        /// Setting the value replaces the digits typed so far.
        /// </summary>
        public long Value
        {
            get { return this.GetTextValue(); }
            set { this.text = value.ToString(CultureInfo.InvariantCulture); }
        }

        public DateTimeEditorFormatItem GetDateTimeItem()
        {
            return this.item;
        }

        public string TextValue
        {
            get { return this.text; }
        }

        /// <summary>
        /// An empty string clears the part. A digit is added after the digits the part holds,
        /// keeping as many of the last digits as MaximumValue has; a number above MaximumValue
        /// starts the part anew with the digit. On a day holding 1, "1" then "5" gives 11 and 15,
        /// and "3" after that gives 3.
        /// </summary>
        public bool InsertString(string inserted)
        {
            if (inserted.Length == 0)
            {
                this.text = string.Empty;
                return true;
            }

            string newText = this.text + inserted;
            int digits = this.MaximumValue.ToString(CultureInfo.InvariantCulture).Length;
            if (newText.Length > digits)
                newText = newText.Substring(newText.Length - digits);
            if (long.Parse(newText, CultureInfo.InvariantCulture) > this.MaximumValue)
                newText = inserted;
            this.text = newText;
            return true;
        }

        public long GetTextValue()
        {
            if (this.text.Length == 0)
                return 0;
            return long.Parse(this.text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Spins one up; past MaximumValue it wraps to MinimumValue.
        /// </summary>
        public bool Up()
        {
            long value = this.Value;
            this.Value = value >= this.MaximumValue ? this.MinimumValue : value + 1;
            return true;
        }

        /// <summary>
        /// Spins one down; below MinimumValue it wraps to MaximumValue.
        /// </summary>
        public bool Down()
        {
            long value = this.Value;
            this.Value = value <= this.MinimumValue ? this.MaximumValue : value - 1;
            return true;
        }
    }

    /// <summary>
    /// Editor of a day, month or year, which start from 1. DateTimeEditor sets a day's
    /// MaximumValue to the length of the month before it spins.
    /// </summary>
    internal class DateTimeFormatDayMonthYearEditor : DateTimeFormatBaseEditor
    {
        public DateTimeFormatDayMonthYearEditor(DateTimeEditorFormatItem item, long value, long maximumValue)
            : base(item, value, 1, maximumValue)
        {
        }
    }

    /// <summary>
    /// Editor of the AM/PM designator. Its text value is the offset of its half of the day, 0 for
    /// AM and 12 for PM, which DateTimeEditorFormatItem.GetDateTimeWithOffset applies; a spin
    /// either way switches the half. It takes no digits.
    /// </summary>
    internal class EditorAmPmItem : IDateTimeEditor
    {
        private DateTimeEditorFormatItem item;
        private long offset;

        public EditorAmPmItem(DateTimeEditorFormatItem item, System.DateTime value)
        {
            this.item = item;
            this.offset = value.Hour < 12 ? 0 : 12;
        }

        public DateTimeEditorFormatItem GetDateTimeItem()
        {
            return this.item;
        }

        public string TextValue
        {
            get { return this.item.DateParser(new System.DateTime(1, 1, 1, (int)this.offset, 0, 0)); }
        }

        public bool InsertString(string inserted)
        {
            return false;
        }

        public long GetTextValue()
        {
            return this.offset;
        }

        public bool Up()
        {
            this.offset = 12 - this.offset;
            return true;
        }

        public bool Down()
        {
            return this.Up();
        }
    }

    /// <summary>
    /// Stands for a read-only item: it takes no input, does not spin, and the caret skips it.
    /// </summary>
    internal class DisabledEditor : IDateTimeEditor
    {
        private DateTimeEditorFormatItem item;

        public DisabledEditor(DateTimeEditorFormatItem item)
        {
            this.item = item;
        }

        public DateTimeEditorFormatItem GetDateTimeItem()
        {
            return this.item;
        }

        public string TextValue
        {
            get { return string.Empty; }
        }

        public bool InsertString(string inserted)
        {
            return false;
        }

        public long GetTextValue()
        {
            return 0;
        }

        public bool Up()
        {
            return false;
        }

        public bool Down()
        {
            return false;
        }
    }
}
