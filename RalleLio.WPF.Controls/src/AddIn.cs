/*
 * Declares the library's shared types: two event-handler delegate signatures, public enums for
 * editor state, insertion, spinning, date-time patterns and error-icon placement and blinking, one
 * internal enum of date-time item kinds, and two internal interfaces. The interfaces link up: a
 * format item turns a DateTime into an editor, or into a new DateTime at an offset.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Controls;
using System.Windows;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Both delegates follow the usual .NET handler shape of sender first, event data second.
    /// </summary>
    public delegate void ValueChangedEditorEventHandler(object sender, ValueChangedEditorEventArgs args);
    public delegate void ValueChangingEditorEventHandler(object sender, ValueChangingEditorEventArgs args);

    public enum EditorStateType
    {
        Insert,
        Delete,
        Selection
    }

    public enum InsertType
    {
        BeforeSeparator,
        AfterSeparator
    }

    public enum SpinType
    {
        /// <summary>
        /// With no explicit values the members count from zero, so None is 0 and a SpinType field
        /// left at its default means None.
        /// </summary>
        None,
        SpinDigit,
        SpinValueBeforeDigit,
        SpinDigitWithWrap,
    }

    internal enum DateTimeItemType
    {
        Year,
        Month,
        Day,
        Minute,
        Second,
        Millisecond,
        FORMAT_hh,
        FORMAT_HH,
        FORMAT_AMPM,
        Character,
        ReadOnly,
        DefaultValue
    }

    public enum DefaultDateTimePatterns
    {
        RFC1123Pattern,
        SortableDateTimePattern,
        UniversalSortableDateTimePattern,
        YearMonthPattern,
        ShortDatePattern,
        LongDatePattern,
        ShortTimePattern,
        LongTimePattern,
        FullDateTimePattern,
        MonthDayPattern,
        Custom
    }

    /// <summary>
    /// With no access modifier, this interface and IFormatEditItem are internal, so only this
    /// assembly can implement them.
    /// </summary>
    interface IDateTimeEditor
    {
        DateTimeEditorFormatItem GetDateTimeItem();
        string TextValue { get; }
        bool InsertString(string inserted );
        long GetTextValue ();
        bool Up();
        bool Down();
    }

    interface IFormatEditItem
    {
        IDateTimeEditor SetItemEditor( DateTime editedDateTime );
        /// <summary>
        /// DateTime is an immutable value type, so the edited result comes back as a return value
        /// instead of changing the argument.
        /// </summary>
        DateTime SetItem( int offset, DateTime editedDateTime );
    }

    public enum ErrorProviderIconAlignment
    {
        TopLeft,
        TopRight,
        MiddleLeft,
        MiddleRight,
        BottomLeft,
        BottomRight
    }

    public enum ErrorProviderBlinkStyle
    {
        /// <summary>
        /// Being first, this member is 0 and so is the default style.
        /// </summary>
        BlinkIfDifferentError,
        AlwaysBlink,
        NeverBlink
    }
}
