using System;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessObjects;
using ALBEZO.Common;
using ALBEZO.Common.Properties;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// Builds the month, week and day models of the daily logger's calendar with the hours the
    /// current user logged, and stores the time logs the logger's grid adds, edits and deletes.
    /// Weeks start on the day of week of the settings (DayOfWeekStart); week 1 of a year is the
    /// week holding the 1st of January.
    /// </summary>
    public class DailyTimeLoggerController
    {
        #region Calendar models

        /// <summary>
        /// The calendar at a date: its year's months, its month's weeks, its week's days, the date
        /// selected.
        /// </summary>
        public MonthlyModel BuildMonthlyModel(DateTime selectedDate)
        {
            DateTime date = selectedDate.Date;
            return BuildMonthlyModel(date.Year, date.Month, GetWeekNumber(StartOfWeek(date), date.Year), date.DayOfWeek);
        }

        /// <summary>
        /// The calendar at a month. Without a week the week of today (if in the month) or of the
        /// 1st is selected; without a day, today (if in the week) or the week's first day in the
        /// month.
        /// </summary>
        public MonthlyModel BuildMonthlyModel(int year, int month, int? weekNumber, DayOfWeek? day)
        {
            MonthlyModel model = new MonthlyModel { Year = year, ThisYearMonths = new List<Month>() };
            List<TimeLogInfo> yearLogs = GetTimeLogs(new DateTime(year, 1, 1), new DateTime(year, 12, 31));
            for (int monthNumber = 1; monthNumber <= 12; monthNumber++)
            {
                int number = monthNumber;
                model.ThisYearMonths.Add(new Month
                {
                    Year = year,
                    MonthNumber = number,
                    MonthHours = SumHours(yearLogs.FindAll(log => log.TimeLog.EntryDate.Month == number))
                });
            }
            model.SelectedMonth = model.ThisYearMonths[month - 1];

            if (weekNumber == null)
            {
                DateTime today = DateTime.Today;
                DateTime inMonth = today.Year == year && today.Month == month ? today : new DateTime(year, month, 1);
                weekNumber = GetWeekNumber(StartOfWeek(inMonth), year);
            }
            model.WeeklyModel = BuildWeeklyModel(year, month, weekNumber.Value, day);
            return model;
        }

        /// <summary>
        /// The weeks of a month with the one of the given number selected (the first when the
        /// month has no such week).
        /// </summary>
        public WeeklyModel BuildWeeklyModel(int year, int month, int weekNumber, DayOfWeek? day)
        {
            WeeklyModel model = new WeeklyModel { ThisMonthWeeks = new List<Week>() };
            DateTime first = new DateTime(year, month, 1);
            DateTime last = first.AddMonths(1).AddDays(-1);
            for (DateTime start = StartOfWeek(first); start <= last; start = start.AddDays(7))
            {
                Week week = CreateWeek(year, month, start);
                week.WeekHours = CalculateWeeklyHours(week);
                model.ThisMonthWeeks.Add(week);
            }
            model.SelectedWeek = model.ThisMonthWeeks.Find(w => w.WeekNumber == weekNumber) ?? model.ThisMonthWeeks[0];
            model.DailyTimeLogsModel = BuildDailyTimeLogsModel(model.SelectedWeek, day ?? GetDefaultDay(model.SelectedWeek).DayOfWeek);
            return model;
        }

        /// <summary>
        /// The days of a week of the month with the given day of week selected. The week number is
        /// counted in the given year, so a week crossing the year is found as any other.
        /// </summary>
        public DailyTimeLogsModel BuildDailyTimeLogsModel(int year, int month, int weekNumber, DayOfWeek day, bool isCrossingYear)
        {
            DateTime start = StartOfWeek(new DateTime(year, 1, 1)).AddDays(7 * (weekNumber - 1));
            return BuildDailyTimeLogsModel(CreateWeek(year, month, start), day);
        }

        private DailyTimeLogsModel BuildDailyTimeLogsModel(Week week, DayOfWeek day)
        {
            DailyTimeLogsModel model = new DailyTimeLogsModel { ThisWeekDays = new List<Day>() };
            List<TimeLogInfo> weekLogs = GetTimeLogs(week.StartDate, week.StartDate.AddDays(6));
            for (int i = 0; i < 7; i++)
            {
                DateTime date = week.StartDate.AddDays(i);
                model.ThisWeekDays.Add(new Day
                {
                    Date = date,
                    WeekNumber = week.WeekNumber,
                    DayHours = SumHours(weekLogs.FindAll(log => log.TimeLog.EntryDate.Date == date))
                });
            }
            model.SelectedDay = model.ThisWeekDays.Find(d => d.Date.DayOfWeek == day);
            return model;
        }

        public TimeStorage CalculateMonthlyHours(Month month)
        {
            DateTime first = new DateTime(month.Year, month.MonthNumber, 1);
            return SumHours(GetTimeLogs(first, first.AddMonths(1).AddDays(-1)));
        }

        public TimeStorage CalculateWeeklyHours(Week week)
        {
            return SumHours(GetTimeLogs(week.StartDate, week.StartDate.AddDays(6)));
        }

        public TimeStorage CalculateDailyHours(Day day)
        {
            return SumHours(GetTimeLogs(day.Date, day.Date));
        }

        /// <summary>
        /// The current user's time logs of a day, as the logger's grid shows them.
        /// </summary>
        public List<TimeLogInfo> GetDailyTimeLogs(DateTime date)
        {
            return GetTimeLogs(date.Date, date.Date);
        }

        private static Week CreateWeek(int year, int month, DateTime start)
        {
            return new Week
            {
                Year = year,
                Month = month,
                StartDate = start,
                WeekNumber = GetWeekNumber(start, year),
                IsCrossingYear = start.Year != start.AddDays(6).Year
            };
        }

        /// <summary>
        /// Today when it is in the week, else the week's first day in its month.
        /// </summary>
        private static DateTime GetDefaultDay(Week week)
        {
            DateTime today = DateTime.Today;
            if (today >= week.StartDate && today <= week.StartDate.AddDays(6))
                return today;
            DateTime first = new DateTime(week.Year, week.Month, 1);
            return week.StartDate < first ? first : week.StartDate;
        }

        private static DateTime StartOfWeek(DateTime date)
        {
            int offset = ((int)date.DayOfWeek - (int)MainSettings.Default.DayOfWeekStart + 7) % 7;
            return date.Date.AddDays(-offset);
        }

        /// <summary>
        /// The number in the year of the week starting at the date, e.g. 1 for the week holding
        /// the 1st of January, 2 for the next.
        /// </summary>
        private static int GetWeekNumber(DateTime weekStart, int year)
        {
            return (int)(weekStart - StartOfWeek(new DateTime(year, 1, 1))).TotalDays / 7 + 1;
        }

        private static List<TimeLogInfo> GetTimeLogs(DateTime from, DateTime to)
        {
            return TimeEntryService.GetTimeLogsInfo(new DatePeriod(from, to), NavigationHelper.CurrentUser.UserId, MainSettings.Default.IsCompletedShown);
        }

        private static TimeStorage SumHours(List<TimeLogInfo> timeLogs)
        {
            TimeStorage hours = new TimeStorage();
            foreach (TimeLogInfo timeLog in timeLogs)
            {
                hours.AddHours(timeLog.TimeLog.Duration.Hour);
                hours.AddMinutes(timeLog.TimeLog.Duration.Minute);
            }
            return hours;
        }

        #endregion

        #region Time logs

        /// <summary>
        /// Stores a new time log; returns it with its id, or null when it was not stored.
        /// </summary>
        public TimeEntry AddTimeLog(TimeEntry timeLog)
        {
            return TimeEntryService.AddNewTimeEntry(timeLog);
        }

        /// <summary>
        /// Stores the changes of a time log; an approved one throws
        /// AttemptOfEditApprovedObjectException.
        /// </summary>
        public bool UpdateTimeLog(TimeEntry timeLog)
        {
            return TimeEntryService.UpdateTimeEntryInfo(timeLog);
        }

        public TimeEntry FindTimeEntry(int timeLogId)
        {
            return (TimeEntry)TimeEntryService.Mapper.Find(timeLogId);
        }

        /// <summary>
        /// Deletes a time log as the group delete does (flagged deleted); an approved one throws
        /// CannotDeleteObjWithApprovedDataException.
        /// </summary>
        public bool DeleteTimeLog(TimeEntry timeLog)
        {
            return TimeEntryService.SetIsDeleted(timeLog.EntryLogID, true);
        }

        #endregion
    }
}
