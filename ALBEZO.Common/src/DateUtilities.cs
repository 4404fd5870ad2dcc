using System;

namespace ALBEZO.Common
{
    /// <summary>
    /// Date and time helpers. A duration is carried as a DateTime: today at midnight plus the
    /// span, so today at midnight is a zero duration. Weeks run Sunday to Saturday; callers move
    /// them a day for a Monday week start. Period ends are the last day at midnight.
    /// </summary>
    public class DateUtilities
    {
        private DateUtilities()
        {
        }

        public static DateTime TimeSpanToDateTime(TimeSpan span)
        {
            return DateTime.Today.Add(span);
        }

        /// <summary>
        /// Minutes of a duration: its hours and minutes.
        /// </summary>
        public static int ConvertToMinutesFormat(DateTime duration)
        {
            return duration.Hour * 60 + duration.Minute;
        }

        /// <summary>
        /// Compares the times of day to the minute; the dates are not compared.
        /// </summary>
        public static TimeComparer CompareTimes(DateTime first, DateTime second)
        {
            int result = (first.Hour * 60 + first.Minute).CompareTo(second.Hour * 60 + second.Minute);
            if (result > 0)
                return TimeComparer.Greater;
            if (result < 0)
                return TimeComparer.Less;
            return TimeComparer.Equals;
        }

        /// <summary>
        /// The time now, to the minute.
        /// </summary>
        public static DateTime GetDefaultTime()
        {
            DateTime now = DateTime.Now;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
        }

        public static bool IsDatesEqual(DateTime first, DateTime second)
        {
            return first.Date == second.Date;
        }

        public static bool IsDateToday(DateTime date)
        {
            return date.Date == DateTime.Today;
        }

        public static DateTime GetStartOfDay(DateTime date)
        {
            return date.Date;
        }

        public static DateTime GetEndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        public static DateTime GetStartOfCurrentWeek()
        {
            return DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
        }

        public static DateTime GetEndOfCurrentWeek()
        {
            return GetStartOfCurrentWeek().AddDays(6);
        }

        public static DateTime GetStartOfLastWeek()
        {
            return GetStartOfCurrentWeek().AddDays(-7);
        }

        public static DateTime GetEndOfLastWeek()
        {
            return GetStartOfCurrentWeek().AddDays(-1);
        }

        public static DateTime GetStartOfCurrentMonth()
        {
            return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        }

        public static DateTime GetEndOfCurrentMonth()
        {
            return GetStartOfCurrentMonth().AddMonths(1).AddDays(-1);
        }

        public static DateTime GetStartOfLastMonth()
        {
            return GetStartOfCurrentMonth().AddMonths(-1);
        }

        public static DateTime GetEndOfLastMonth()
        {
            return GetStartOfCurrentMonth().AddDays(-1);
        }

        public static DateTime GetStartOfCurrentYear()
        {
            return new DateTime(DateTime.Today.Year, 1, 1);
        }

        public static DateTime GetEndOfCurrentYear()
        {
            return new DateTime(DateTime.Today.Year, 12, 31);
        }

        public static DateTime GetStartOfLastYear()
        {
            return new DateTime(DateTime.Today.Year - 1, 1, 1);
        }

        public static DateTime GetEndOfLastYear()
        {
            return new DateTime(DateTime.Today.Year - 1, 12, 31);
        }
    }
}
