using System;
using System.Globalization;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// One piece of the editor's format, as ParseFormatValue cuts it: an editable date or time part
    /// ("dd", "MMM", "HH", "tt"...) or read-only text ("/", "dddd", a quoted literal).
    /// </summary>
    internal class DateTimeEditorFormatItem
    {
        private string format;
        private DateTimeFormatInfo info;
        private DateTimeItemType itemType;

        public DateTimeEditorFormatItem(string format, DateTimeFormatInfo info, DateTimeItemType itemType)
        {
            this.format = format;
            this.info = info;
            this.itemType = itemType;
        }

        public DateTimeItemType ItemType
        {
            get { return this.itemType; }
        }

        /// <summary>
        /// The text of this item for the given date. "/" and ":" give the culture's separators,
        /// other read-only text stands as it is unless it is a run of a format letter ("dddd",
        /// "ffff", "g", "z"). Format letters are read as DateTime custom format, with D, S, Y and T
        /// taken as d, s, y and t, as ParseFormatValue takes them.
        /// </summary>
        public string DateParser(DateTime value)
        {
            if (this.itemType == DateTimeItemType.ReadOnly || this.itemType == DateTimeItemType.Character)
            {
                if (this.format == "/")
                    return this.info.DateSeparator;
                if (this.format == ":")
                    return this.info.TimeSeparator;
                if (!IsFormatLetterRun(this.format))
                    return this.format;
            }

            string pattern = this.format.Replace('D', 'd').Replace('S', 's').Replace('Y', 'y').Replace('T', 't');
            // A single letter alone would be read as a standard format.
            if (pattern.Length == 1)
                pattern = "%" + pattern;
            return value.ToString(pattern, this.info);
        }

        private static bool IsFormatLetterRun(string text)
        {
            if ("dDfFgz".IndexOf(text[0]) < 0)
                return false;
            foreach (char c in text)
            {
                if (c != text[0])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A new editor for this item, holding the matching part of value. Day, month and year
        /// get a DateTimeFormatDayMonthYearEditor, hours (held as 0-23 also for "hh"), minutes,
        /// seconds and milliseconds a DateTimeFormatBaseEditor, and read-only items a
        /// DisabledEditor.
        /// </summary>
        public IDateTimeEditor GetDateTimeEditorByItemType(DateTime value)
        {
            switch (this.itemType)
            {
                case DateTimeItemType.Day:
                    return new DateTimeFormatDayMonthYearEditor(this, value.Day, 31);
                case DateTimeItemType.Month:
                    return new DateTimeFormatDayMonthYearEditor(this, value.Month, 12);
                case DateTimeItemType.Year:
                    return new DateTimeFormatDayMonthYearEditor(this, value.Year, 9999);
                case DateTimeItemType.FORMAT_hh:
                case DateTimeItemType.FORMAT_HH:
                    return new DateTimeFormatBaseEditor(this, value.Hour, 0, 23);
                case DateTimeItemType.Minute:
                    return new DateTimeFormatBaseEditor(this, value.Minute, 0, 59);
                case DateTimeItemType.Second:
                    return new DateTimeFormatBaseEditor(this, value.Second, 0, 59);
                case DateTimeItemType.Millisecond:
                    return new DateTimeFormatBaseEditor(this, value.Millisecond, 0, 999);
                case DateTimeItemType.FORMAT_AMPM:
                    return new EditorAmPmItem(this, value);
                default:
                    return new DisabledEditor(this);
            }
        }

        /// <summary>
        /// Puts value into the half of the day that the AM/PM item's offset names: 0 for AM and 12
        /// for PM are the hours added to the 12-hour clock. 14:30 with offset 0 gives 02:30.
        /// </summary>
        public DateTime GetDateTimeWithOffset(int offset, DateTime value)
        {
            return value.AddHours(value.Hour % 12 + offset - value.Hour);
        }
    }
}
