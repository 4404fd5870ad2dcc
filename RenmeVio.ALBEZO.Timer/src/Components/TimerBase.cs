/*
 * Tracks time spent on a task and turns each counting session into a Timelog record passed to
 * ITimerDataProvider. TimerBase owns a TimeCounter whose TimeChanged ticks drive idle checks, and
 * an IdleTimeCounter whose long idle spans are reported through IdleTimeElapsed; if a handler sets
 * IsDiscard, the subclass removes the idle seconds. SaveTimelog fills Timelog from the timer state
 * via InitTimelog. When the session spans two calendar dates, it asks the subclass to split it
 * into a before-midnight and an after-midnight record. TimerDuration stores durations only, while
 * TimerFromTo stores explicit From/To ranges and needs both bounds set before saving.
 */
using System;
using System.Collections.Generic;
using RenmeVio.ALBEZO.Timer.DataProvider;
using RenmeVio.ALBEZO.Timer.Model;

namespace RenmeVio.ALBEZO.Timer.Components
{
    public abstract class TimerBase
    {
        #region Events

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check.
        /// </summary>
        public event EventHandler<EventArgs> NewTimelogStarted = (param0, param1) => { };

        public event EventHandler<IdleTimeElapsedEventArgs> IdleTimeElapsed = (param0, param1) => { };

        #endregion
        
        
        #region Fields
        
        private Model.Task _task;

        #endregion
        
        #region Ctors
        protected TimerBase(ITimerDataProvider dataProvider, ITimerSettingsProvider timerSettings)
        {
            DataProvider = dataProvider;
            TimerSettingsProvider = timerSettings;
            
            // TimeChanged ticks from this counter feed the idle check in TimeCounter_TimeChanged.
            TimeCounter = new TimeCounter();
            TimeCounter.TimeChanged += TimeCounter_TimeChanged;

            IdleTimeCounter = new IdleTimeCounter(); 
            
            Description = String.Empty;
            // NewTimelogStarted raised here reaches only the empty default handler, since no
            // caller can subscribe before construction finishes.
            BeginNewTimelog();
        }

        #endregion

        #region Public interface

        public TimeCounter TimeCounter { get; private set; }

        public ITimerDataProvider DataProvider { get; set; }

        public ITimerSettingsProvider TimerSettingsProvider { get; set; }

        /// <summary>
        /// Current task
        /// <value>If task is null user can not continue to use this timer</value>
        /// </summary>
        public Model.Task Task
        {
            get
            {
                return _task;
            }
            // Assigning null, or assigning when no task is set yet, just replaces the task; the
            // same Id only refreshes the reference; a different task closes out the current log
            // first.
            set
            {
                // If some of tasks is not wealthy (null) user can not use it for time counting, sorry
                if (_task == null || value == null) _task = value;
                else
                {
                    // If user try to set current task as task which already has been set
                    // only need set value,noting is happened
                    if (_task.Id == value.Id) _task = value;
                    // Need to save current task timelog and then change task
                    else
                    {
                        // Save currently timeLog
                        if (TimeCounter.IsStarted)
                        {
                            // Order matters: the log is saved while _task still holds the old
                            // task, because SaveTimelog and InitTimelog read Task; only then is
                            // the count zeroed, the task switched, a new log started and counting
                            // resumed.
                            TimeCounter.StopCount();
                            To = DateTime.Now;
                            SaveTimelog();
                            TimeCounter.Duration = 0;
                            _task = value;
                            BeginNewTimelog();
                            TimeCounter.StartCount();
                        }
                        else
                        {
                            // When not counting, the unsaved log is dropped and a fresh one
                            // started for the new task.
                            BeginNewTimelog();
                            _task = value;
                        }
                    }
                }
            }
        }

        public void ImmediatelyStartTask(Model.Task task)
        {
            // If timer start it must save timelog and stop counting
            if (TimeCounter.IsStarted)
            {
                // Stop saves the running log under the old task, so the Task setter then sees a
                // stopped counter and takes its non-counting branch.
                Stop();
            }
            Task = task;
        }

        /// <summary>
        /// If timer is running all progress will be losted by calling this method
        /// </summary>
        public void ResetTimer()
        {
            // Clearing Task first makes the setter a plain assignment, so nothing is saved and the
            // progress is discarded; the counter is then stopped and zeroed.
            Task = null;
            BeginNewTimelog();
            To = DateTime.Now;
            TimeCounter.StopCount();
            TimeCounter.Duration = 0;
        }

        public void RestartTimerWithCurrentTask()
        {
            // If timer is running this function is stop it
            Stop();
            // Stop has already saved the previous run; the log is replaced directly rather than
            // through BeginNewTimelog, so the base class raises no NewTimelogStarted here.
            TimeCounter.Duration = 0;
            Timelog = new Model.Timelog();
            Start();
        }

        public string Description { get; set; }

        /// <summary>
        /// Property for TimerFromTo type
        /// </summary>
        public DateTime? From { get; set; }
        
        /// <summary>
        /// Property for TimerFromTo type
        /// </summary>
        public DateTime? To { get; set; }

        #endregion

        #region Abstracts

        public abstract void Start();

        public abstract void Stop();

        #endregion
         
        #region Protected members/fields
        protected IdleTimeCounter IdleTimeCounter { get; set; }

        protected Model.Timelog Timelog { get; set; }

        /// <summary>
        /// Every new log also notifies subscribers through NewTimelogStarted.
        /// </summary>
        protected void BeginNewTimelog()
        {
            Timelog = new Model.Timelog();
            NewTimelogStarted(this, EventArgs.Empty);
        }

        protected virtual void OnIdleTimeElapsed(IdleTimeElapsedEventArgs e)
        {
            IdleTimeElapsed(this, e);
        }
        
        /// <summary>
        /// This method is need to fill Timelog proportions
        /// </summary>
        protected virtual void InitTimelog()
        {
            // Date is the date at save time; the midnight split gives each split part its own date
            // afterwards.
            Timelog.Date = DateTime.Today;
            Timelog.Description = Description;
            Timelog.Duration = TimeCounter.Duration;
            Timelog.From = From;
            Timelog.To = To;
            Timelog.Task = Task;
        }

        /// <summary>
        /// Without a task nothing is saved. InitTimelog runs before the midnight check so the
        /// record already holds the current duration and bounds.
        /// </summary>
        protected virtual void SaveTimelog()
        {
            // Save if only any task has been set
            if (Task != null)
            {
                InitTimelog();
                
                // Save log depending on this log is crossing boundary of midnight or no
                if (!IsCrossingMidnight)
                {
                    DataProvider.SaveTimelog(Timelog);
                }
                else
                {
                    // The before-midnight part is at index 0 and the after-midnight part at index
                    // 1. After both are saved, the timer's current log and counted duration become
                    // the after-midnight part only.
                    List<Model.Timelog> splittedTimelogs = SplitTimelogByMidnightTime(Timelog);
                    // 1st log - the log with yesterday date but splited by midnight
                    // 2nd - the log with day corresponding to the last part of initial interval(time between TimeStart and TimeStop)
                    DataProvider.SaveSplittedByMidnightTimelogs(splittedTimelogs[0], splittedTimelogs[1]);
                
                    // Change currently counting time after saving of timelog was done
                    TimeCounter.Duration = splittedTimelogs[1].Duration;
                    // Change Timelog value with value of last parto of initial interval
                    Timelog = splittedTimelogs[1];
                }
            }
        }

        /// <summary>
        /// Splits a range at the end of its start day. Example: 22:00 on day 1 to 01:30 on day 2
        /// gives 22:00–23:59:59 and 00:00:00–01:30. Exactly two intervals are returned, whatever
        /// the range.
        /// </summary>
        protected List<KeyValuePair<DateTime, DateTime>> GetSplitIntervals(DateTime yesterdayStartTime, DateTime todayEndTime)
        {
            DateTime yesterdayEndOfDay = new DateTime(yesterdayStartTime.Year, yesterdayStartTime.Month, yesterdayStartTime.Day, 23, 59, 59);

            List<KeyValuePair<DateTime, DateTime>> splitIntervals = new List<KeyValuePair<DateTime, DateTime>>
                {
                    new KeyValuePair<DateTime, DateTime>(yesterdayStartTime, yesterdayEndOfDay),
                    new KeyValuePair<DateTime, DateTime>(yesterdayEndOfDay.AddSeconds(1), todayEndTime)
                };
            return splitIntervals;
        }

        protected virtual bool IsCrossingMidnight
        {
            get
            {
                // Uses the counter's start and stop moments; the result is true whenever the two
                // calendar dates differ, e.g. 23:50 and 00:10 the next day.
                DateTime startTimeDate = TimeCounter.TimeStart;
                DateTime stopTimeDate = TimeCounter.TimeStop;

                return !(startTimeDate.Year == stopTimeDate.Year && startTimeDate.Month == stopTimeDate.Month) || !(startTimeDate.Day == stopTimeDate.Day);
            }
        }

        protected abstract List<Model.Timelog> SplitTimelogByMidnightTime(Model.Timelog timelog);
        #endregion
        
        /// <summary>
        /// Set while the idle prompt is being handled, so TimeChanged raises no second prompt until
        /// the first has been dealt with.
        /// </summary>
        private bool WaitIdleTimeAction { get; set; }

        private void TimeCounter_TimeChanged(object sender, EventArgs e)
        {
            if (!WaitIdleTimeAction)
            {
                // The setting is in minutes and is turned into milliseconds, e.g. 5 gives 300000;
                // CheckIdleTime is evaluated on each tick before the enable flag is read.
                if (IdleTimeCounter.CheckIdleTime(TimerSettingsProvider.IdleTimeReminding * 60 * 1000) && TimerSettingsProvider.EnableIdleTimeReminding)
                {
                    WaitIdleTimeAction = true;
                    // IdleTime is reported in whole minutes: the cast applies first and the
                    // divisions are integer, so 330000 ms becomes 5.
                    IdleTimeElapsedEventArgs args = new IdleTimeElapsedEventArgs
                        {
                            IsDiscard = false,
                            IdleTime = (int)IdleTimeCounter.LastSignificantIdleTime/1000/60
                        };

                    OnIdleTimeElapsed(args);

                    if (args.IsDiscard)
                    {
                        // The subclass receives seconds here, e.g. 330000 ms becomes 330.
                        IdleTimeDiscardAction((int)IdleTimeCounter.LastSignificantIdleTime/1000);
                    }
                    WaitIdleTimeAction = false;
                }
            }
        }

        protected abstract void IdleTimeDiscardAction(int idleTime);
    }


    /// <summary>
    /// Saves duration-only logs; its Stop saves but keeps the same Timelog object rather than
    /// beginning a new one.
    /// </summary>
    class TimerDuration : TimerBase
    {
        public TimerDuration(ITimerDataProvider dataProvider, ITimerSettingsProvider timerSettings) : base(dataProvider, timerSettings)
        {
        }

        public override void Start()
        {
            TimeCounter.StartCount();
            IdleTimeCounter.StartIdleMonitoring();
        }

        public override void Stop()
        {
            TimeCounter.StopCount();
            To = DateTime.Now;
            SaveTimelog();
            IdleTimeCounter.StopIdleMonitoring();
        }

        protected override List<Model.Timelog> SplitTimelogByMidnightTime(Model.Timelog timelog)
        {
            List<KeyValuePair<DateTime, DateTime>> intervals = GetSplitIntervals(TimeCounter.TimeStart, TimeCounter.TimeStop);

            List<Model.Timelog> splittedTimelogs = new List<Model.Timelog>();

            Model.Timelog yesterdayTimelog = (Model.Timelog)timelog.Clone();
            // Example: start 22:00 on day 1, stop 01:30 on day 2, Duration 12600. The
            // after-midnight span is 5400 seconds, so the first part gets 7200 and the day before
            // intervals[1]'s date. The second part takes the remaining 5400, so the two parts
            // always sum to the original.
            yesterdayTimelog.Date = intervals[1].Key.Date.AddDays(-1);
            yesterdayTimelog.Duration = timelog.Duration - (int)(intervals[1].Value - intervals[1].Key).TotalSeconds;

            Model.Timelog todayTimelog = (Model.Timelog)timelog.Clone();
            todayTimelog.Date = intervals[1].Key.Date;
            todayTimelog.Duration = timelog.Duration - yesterdayTimelog.Duration;

            splittedTimelogs.Add(yesterdayTimelog);
            splittedTimelogs.Add(todayTimelog);
            
            return splittedTimelogs;
        }

        protected override void IdleTimeDiscardAction(int idleTime)
        {
            // Removes the idle seconds from the running count without stopping it.
            TimeCounter.Duration -= idleTime;
        }

        protected override void InitTimelog()
        {
            base.InitTimelog();
            // Duration-only records carry no time range, whatever From and To hold.
            Timelog.From = null;
            Timelog.To = null;
        }
    }

    /// <summary>
    /// Saves logs with explicit From/To bounds; each Stop saves the range and then begins a new
    /// log.
    /// </summary>
    class TimerFromTo : TimerBase
    {
        public TimerFromTo(ITimerDataProvider dataProvider, ITimerSettingsProvider timerSettings) : base(dataProvider, timerSettings)
        {
        }

        public override void Start()
        {
            TimeCounter.StartCount();
            IdleTimeCounter.StartIdleMonitoring();
        }

        public override void Stop()
        {
            TimeCounter.StopCount();
            To = DateTime.Now;
            SaveTimelog();
            IdleTimeCounter.StopIdleMonitoring();
            BeginNewTimelog();
        }

        protected override bool IsCrossingMidnight
        {
            get
            {
                // This compares From and To rather than the counter, so SaveTimelog throws here
                // whenever a task is set but either bound is missing.
                if (From.HasValue&&To.HasValue)
                {
                    DateTime startTimeDate = From.Value;
                    DateTime stopTimeDate = To.Value;

                    return !(startTimeDate.Year == stopTimeDate.Year && startTimeDate.Month == stopTimeDate.Month) || !(startTimeDate.Day == stopTimeDate.Day);
                }
                else
                {
                    throw new Exception("Value From and To must specified");
                }
            }
        }

        protected override List<Model.Timelog> SplitTimelogByMidnightTime(Model.Timelog timelog)
        {
            if (From.HasValue&&To.HasValue)
            {
                // Each part's Duration is the length of its own interval rather than counted time.
                // Example: 22:00 to 01:30 the next day gives 7199 seconds for 22:00–23:59:59 and
                // 5400 for 00:00:00–01:30.
                List<KeyValuePair<DateTime, DateTime>> intervals = GetSplitIntervals(From.Value, To.Value);

                List<Model.Timelog> splittedTimelogs = new List<Model.Timelog>();

                Model.Timelog yesterdayTimelog = (Model.Timelog)timelog.Clone();
                yesterdayTimelog.Date = intervals[0].Key.Date;
                yesterdayTimelog.From = intervals[0].Key;
                yesterdayTimelog.To = intervals[0].Value;
                yesterdayTimelog.Duration = (int) (intervals[0].Value - intervals[0].Key).TotalSeconds;

                Model.Timelog todayTimelog = (Model.Timelog)timelog.Clone();
                todayTimelog.Date = intervals[1].Key.Date;
                todayTimelog.From = intervals[1].Key;
                todayTimelog.To = intervals[1].Value;
                todayTimelog.Duration = (int) (intervals[1].Value - intervals[1].Key).TotalSeconds;

                splittedTimelogs.Add(yesterdayTimelog);
                splittedTimelogs.Add(todayTimelog);

                return splittedTimelogs;
            }
            else
            {
                throw new Exception("Value From and To must specified");
            }
        }

        protected override void IdleTimeDiscardAction(int idleTime)
        {
            if (From.HasValue)
            {
                // Cuts the current log back to the start of the idle span, saves it and resumes
                // counting in a new log. Example: a stop at 10:30:00 with 600 idle seconds saves a
                // log ending at 10:20:00 with 600 seconds less Duration.
                TimeCounter.StopCount();
                To = DateTime.Now;
                // Save the log without idle time which was gathered up to dialog with user    
                To = To.Value.AddSeconds(-idleTime);
                TimeCounter.Duration -= idleTime;
                SaveTimelog();
                TimeCounter.Duration = 0;
                BeginNewTimelog();
                TimeCounter.StartCount();
            }
            else
            {
                throw new InvalidOperationException("Initialize From propertie befaore using this operation");
            }
        }
    }
}
