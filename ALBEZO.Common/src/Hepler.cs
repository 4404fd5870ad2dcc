/*
 * Static utilities: a time-only format for date pickers, conversions between hours and minutes,
 * decimal hours and text, a shared user table, and opening a URL through the shell.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using ALBEZO.Math;
using ALBEZO.Math.Interfaces;

namespace ALBEZO.Common
{
    public class Hepler
    {
        public static void SetFormat(DateTimePicker picker)
        {
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern;
        }

        public class DurationMeasureConvert
        {
            private static IDurationRoundService DurationRoundeService = new DurationRoundService();
            public static decimal ToFractionsOfHour(DateTime duration)
            {                
                // Only the hour and minute of the DateTime are used; the date and seconds are
                // ignored.
                return ToFractionsOfHour(duration.Hour, duration.Minute);
            }

            public static string ToFractionsOfHour(decimal duration)
            {
                // F2 keeps two decimals in the current culture, for example 1.5 becomes "1.50".
                return duration.ToString("F2");
            }

            public static string ToFractionsOfHourString(int hours, int minutes)
            {
                return Hepler.DurationMeasureConvert.ToFractionsOfHour(Hepler.DurationMeasureConvert.ToFractionsOfHour(hours, minutes));
            }

            public static DateTime ToMinutes(decimal duration)
            {
                return DateUtilities.TimeSpanToDateTime(TimeSpan.FromHours(Convert.ToDouble(duration)));
            }

            public static string ToMinutes(TimeSpan duration)
            {
                // Hours is only the hours component, so whole days in a longer span are dropped.
                return String.Format("{0:D2}:{1:D2}:{2:D2}", duration.Hours, duration.Minutes, duration.Seconds); 
            }

            public static string ToMinutes(int hours, int minutes)
            {
                // The ##00 pattern pads to at least two digits, so 5 and 7 give "05:07", while
                // hours above 99 keep all their digits.
                return hours.ToString("##00") + ":" + minutes.ToString("##00");
            }

            public static decimal ToFractionsOfHour(int hours, int minutes)
            {
                // Minutes become a fraction of an hour before rounding: 1 h 30 min gives 1.5, and
                // then DurationRoundService.RoundHours applies its rule.
                return  DurationRoundeService.RoundHours(  Convert.ToDecimal( (decimal)hours + (decimal)minutes / 60m ));
            }

        }

        private static Hashtable _users = null;
        public static Hashtable Users
        {
            get { return Hepler._users; }
            set { Hepler._users = value; }
        }

        public static void GoToWebPage(string url)
		{
			try
			{
				// Any exception from starting the process is swallowed, so a failed open is
				// silent.
				Process.Start(url);
			}
			catch (Exception)
			{
			}
		}
	}
}
