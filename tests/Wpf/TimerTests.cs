/*
 * Runs the timer view model with in-memory fakes for its data provider and settings, with no
 * window, and checks the timelogs each Stop hands on. Provider keeps every timelog it receives in
 * Saved, in order, so tests read saves by index. Tests set the counter's duration or start time,
 * or ActualFrom, between Start and Stop to place the entry.
 */
#pragma warning disable CS0067 // the fakes raise no events
using System;
using System.Collections.Generic;
using RenmeVio.ALBEZO.Timer;
using RenmeVio.ALBEZO.Timer.DataProvider;
using RenmeVio.ALBEZO.Timer.Model;
using RenmeVio.ALBEZO.Timer.ViewModel;
using Xunit;

namespace ALBEZO.Tests.Wpf
{
    // The WPF timer's view model and its timers, without a window (Mono has no WPF, so no
    // dialog or XAML is reached): what each Stop hands to the data provider.
    public class TimerTests
    {
        private class Provider : ITimerDataProvider
        {
            public readonly List<Timelog> Saved = new List<Timelog>();
            public event EventHandler<OperationFailedEventArgs> OperationFailed;
            public event EventHandler<TimelogEventArgs> SaveTimelogComplete;
            public event EventHandler<EventArgs> UpdateFavoriteTaskComplete;
            public List<Task> GetTasks() { return new List<Task>(); }
            public void SaveTimelog(Timelog timelog)
            {
                // Only a timelog without an id gets one, the next count, so a timelog saved again
                // keeps its first id; the duration test relies on this to see the same entry, id
                // 1, saved twice.
                if (!timelog.Id.HasValue) timelog.Id = Saved.Count + 1;
                Saved.Add(timelog);
            }
            /// <summary>
            /// Yesterday's part goes in first, so tests read it at index 0 and today's at 1.
            /// </summary>
            public void SaveSplittedByMidnightTimelogs(Timelog yesterday, Timelog today) { Saved.Add(yesterday); Saved.Add(today); }
            public void UpdateFavoriteTask(Task task, bool newFavoriteValue) { }
        }

        /// <summary>
        /// Plain settings left at their defaults, so the timer mode is the enum's default value;
        /// internal so the database test can build the model with it too.
        /// </summary>
        internal class Settings : ITimerSettingsProvider
        {
            public bool Topmost { get; set; }
            public event EventHandler TopMostChanged;
            public bool ExpandTimerWindowOnClick { get; set; }
            public event EventHandler ExpandTimerWindowOnClickChanged;
            public TimerMode TimerMode { get; set; }
            public event EventHandler TimerModeChanged;
            public bool EnableIdleTimeReminding { get; set; }
            public int IdleTimeReminding { get; set; }
        }

        private readonly Provider provider = new Provider();
        private readonly MultiTimerViewModel model;
        private readonly Task task = new Task { Id = 5, Name = "Design" };

        /// <summary>
        /// xUnit builds a new instance per test, so each test starts with an empty Saved list and a
        /// fresh model.
        /// </summary>
        public TimerTests()
        {
            model = new MultiTimerViewModel(provider, new Settings(), null);
        }

        [Fact]
        public void DurationModeKeepsCountingIntoTheSameEntryWithoutTimes()
        {
            model.SelectedTask = task;
            model.Timer.Start();
            model.Timer.TimeCounter.Duration = 5;
            model.Timer.Stop();
            model.Timer.Start();
            model.Timer.Stop();

            Assert.Equal(2, provider.Saved.Count);
            Timelog entry = provider.Saved[1];
            Assert.Same(provider.Saved[0], entry);
            Assert.Equal(1, entry.Id);
            // The counter resumes from the 5 seconds set, so a little real time may add to it by
            // the second stop.
            Assert.InRange(entry.Duration, 5, 7);
            Assert.Null(entry.From);
            Assert.Null(entry.To);
            Assert.Same(task, entry.Task);
            Assert.Equal(DateTime.Today, entry.Date);
        }

        [Fact]
        public void DurationModeSplitsAnEntryCrossingMidnightByTheCountedTime()
        {
            model.SelectedTask = task;
            model.Timer.Start();
            // A start 30 minutes before midnight gives yesterday's part 1800 seconds; today's runs
            // from midnight to the stop time.
            model.Timer.TimeCounter.TimeStart = DateTime.Today.AddMinutes(-30);
            model.Timer.Stop();

            Timelog yesterday = provider.Saved[0], today = provider.Saved[1];
            Assert.Equal(DateTime.Today.AddDays(-1), yesterday.Date);
            Assert.Equal(1800, yesterday.Duration);
            Assert.Equal(DateTime.Today, today.Date);
            Assert.Equal((int)(model.Timer.TimeCounter.TimeStop - DateTime.Today).TotalSeconds, today.Duration);
            // Counting goes on from the part after midnight only.
            Assert.Equal(today.Duration, model.Timer.TimeCounter.Duration);
        }

        [Fact]
        public void FromToModeSplitsAnEntryCrossingMidnightByItsTimes()
        {
            model.IsFromToMode = true;
            model.SelectedTask = task;
            // In from-to mode yesterday's part ends at 23:59:59, so it counts 1799 seconds, one
            // fewer than in duration mode, and today's part starts at midnight.
            model.ActualFrom = DateTime.Today.AddMinutes(-30);
            model.Timer.Start();
            model.Timer.Stop();

            Timelog yesterday = provider.Saved[0], today = provider.Saved[1];
            Assert.Equal(DateTime.Today.AddDays(-1), yesterday.Date);
            Assert.Equal(DateTime.Today.AddMinutes(-30), yesterday.From);
            Assert.Equal(DateTime.Today.AddSeconds(-1), yesterday.To);
            Assert.Equal(1799, yesterday.Duration);
            Assert.Equal(DateTime.Today, today.From);
            Assert.Equal((int)(today.To.Value - DateTime.Today).TotalSeconds, today.Duration);
            Assert.Equal(DateTime.Today, today.Date);
        }
    }
}
