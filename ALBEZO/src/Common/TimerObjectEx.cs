/*
 * Tracks one work timer for the whole application through a lazily created shared instance,
 * counting elapsed seconds from a one-second System.Timers.Timer tick. Start, Pause, Resume,
 * BeforeStoped and Stop move the timer between TimerStates, enable or disable the start, pause and
 * stop GUI commands, and raise TimerStateChanged; every tick raises DurationChanged with the
 * running total. The counted duration and the captured start and end times are written into the
 * held TimeEntry when WorkingTimeEntry is read. SaveCurrentTimeEntry passes that entry on to
 * TimeEntryService. DurationEventArgs formats a duration according to the configured measure.
 */
using System;
using System.Timers;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using static ALBEZO.Common.Hepler;
using ALBEZO.Common.GUI;

namespace ALBEZO.Common
{
	public class TimerObjectEx
	{
		#region Private fields
		
		/// <summary>
		/// Backing field for Instance; null until the first read, and null again after Clear.
		/// </summary>
		private static TimerObjectEx _timerObjectEx = null;

		private Timer _timer = null;
		/// <summary>
		/// _startTime and _endTime become From and To of the entry in FromTo mode; _endTime is
		/// captured by Pause and BeforeStoped.
		/// </summary>
		private DateTime _startTime;
        private DateTime _endTime;
        private DateTime _startPauseTime;
		private TimeEntry _timeEntry = null;

		private EntryMode _entryMode = EntryMode.Duration;
		private TimerStates _timerState = TimerStates.Stoped;
		private TimeSpan _pauseTime = new TimeSpan(0, 0, 0, 0, 0);

		/// <summary>
		/// Counts ticks rather than measuring the clock: it grows by one second per Elapsed event,
		/// so it only advances while the timer runs, and EraseDuration resets it.
		/// </summary>
		private TimeSpan _duration = new TimeSpan(0, 0, 0);
		private bool _isFavoriteTask = false;
		
		#endregion

		#region Ctors

		/// <summary>
		/// Private, so objects are only obtained through Instance. The interval is in milliseconds,
		/// so Elapsed fires about once a second.
		/// </summary>
		private TimerObjectEx()
		{
			_timer = new Timer();
			_timer.Interval = 1000;
			_timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
		}

		#endregion

		#region Delegate to define event

		public delegate void DurationChangedEventHandler(object sender, DurationEventArgs e);
		public delegate void TimerStartedEventHandler(object sender, TimerStartedEventArgs e);
		public delegate void TimerStateChangedEventHandler(object sender, TimerStateChanged e);
		public delegate void TimerStopedEventHandler(object sender, DurationEventArgs e);
		
		#endregion

		#region Events
		
		public event DurationChangedEventHandler DurationChanged;
		public event TimerStartedEventHandler TimerStarted;
		public event TimerStateChangedEventHandler TimerStateChanged;
		public event TimerStopedEventHandler TimerStoped;

		#endregion
		
		#region Properties

		public static TimerObjectEx Instance
		{
			get
			{
				// Built on the first access, or on the first access after Clear.
				if (_timerObjectEx == null)
					_timerObjectEx = new TimerObjectEx();
				return _timerObjectEx;
			}
		}

		public DateTime DateFrom { get { return _startTime; } }
		public DateTime DateTo { get { return _endTime; } }

		public bool IsFavoriteTask
		{ get { return _isFavoriteTask; } set { _isFavoriteTask = value; } }

		/// <summary>
		/// Gets/sets the working timeEntry. (with property setting for convenience)
		/// </summary>
		public TimeEntry WorkingTimeEntry
		{
			// Reading this property rewrites the held entry. Duration takes the current tick
			// count, Duration mode sets From and To to null, and FromTo mode fills them from the
			// captured start and end times. Any other mode leaves them as they were.
			get
			{
				if (_timeEntry == null)
					return null;
				_timeEntry.Duration = DateUtilities.TimeSpanToDateTime(_duration);
                
				if (_entryMode == EntryMode.Duration)
					_timeEntry.From = _timeEntry.To = null;
				if (_entryMode == EntryMode.FromTo)
				{
					_timeEntry.From = _startTime;
					_timeEntry.To = _endTime;
				}

				return _timeEntry;
			}
			set { _timeEntry = value; }
		}

		public Task JobTask
		{
			get { return _task; }
			set { _task = value; }
		}
		public Project JobProject
		{
			get { return _project; }
			set { _project = value; }
		}
		public Customer JobCustomer
		{
			get { return _customer; }
			set { _customer = value; }
		}

		/// <summary> Gets and sets the entry mode for this timer.
		/// </summary>
		public EntryMode EntryMode
		{
			get { return _entryMode; }
			set { _entryMode = value; }
		}

		/// <summary> Gets the timer state.
		/// </summary>
		public TimerStates TimerState { get { return _timerState; } }

		/// <summary> Start timer.
		/// </summary>
		public void Start()
		{
			// Start becomes disabled while pause and stop become available.
			SetEnabledTimerCommands(false, true, true);

			// In FromTo mode the tick keeps running through a pause, so starting again from
			// PausedFormTo discards the counted seconds and begins a new period from now.
			if (_timerState == TimerStates.PausedFormTo)
			{
				EraseDuration();
                _startTime = DateTime.Now;
			}
			// When leaving Stoped, the start time is taken together with raising TimerStarted,
			// which carries the current customer, project and task; both happen inside the handler
			// check.
			if (TimerStarted != null && _timerState == TimerStates.Stoped)
			{
                _startTime = DateTime.Now;
				this.TimerStarted(this, new TimerStartedEventArgs(_startTime, _customer, _project, _task));
			}
			
			// The state changes before the tick starts, so handlers see Started before the first
			// DurationChanged.
			onTimerStateChanged(TimerStates.Started);
			_timer.Start();
		}

		/// <summary> Pause timer.
		/// </summary>
		public void Pause()
		{
			SetEnabledTimerCommands(true, false, true);

			// Only Duration mode halts the tick; in FromTo mode seconds keep counting, and a later
			// Resume continues the same period.
			if (_entryMode == EntryMode.Duration)
			{
				_timer.Stop();
				onTimerStateChanged(TimerStates.Paused);
			}
			else if (_entryMode == EntryMode.FromTo)
			{
				onTimerStateChanged(TimerStates.PausedFormTo);
			}
			else throw new NotImplementedException(_entryMode.ToString() + " for timer's state pause not implement");

			// Captured for both supported modes and used as To of the entry in FromTo mode; an
			// unsupported mode throws before reaching here.
			_endTime = DateTime.Now;
		}

		/// <summary> Stop timer.
		/// </summary>
		public void Stop()
		{
			// Counted seconds are cleared first, and TimerStoped reports a zero duration rather
			// than the last total.
			EraseDuration();
			SetEnabledTimerCommands(true, false, false);

			onTimerStateChanged(TimerStates.Stoped); //last and most important change
			_timer.Stop();
			onTimerStoped();
		}

		/// <summary> Resume timer after pause
		/// </summary>
		public void Resume()
		{
			SetEnabledTimerCommands(false, true, true);
			
			// After a FromTo pause or pre-stop the tick was never halted, so only the state
			// changes; from Started, Stoped or any other state the call throws.
			if (_timerState == TimerStates.BeforeStopedFromTo || _timerState == TimerStates.PausedFormTo)
				{ /*do nothing*/ }
			else if (_timerState == TimerStates.BeforeStopedDuration || _timerState == TimerStates.Paused)
				_timer.Start();
			else throw new NotImplementedException(_timerState.ToString() + " timer's state not implement");
			
			onTimerStateChanged(TimerStates.Started);
		}

		/// <summary> Called when user should set the timer infos
		/// (Per: The timer of both Duration Mode and Per Period Mode are best stop) 
		/// </summary>
		/// <remarks> Used in Not Idle State</remarks>
		public void BeforeStoped()
		{
			// Leaves only Start enabled and, like Pause, halts ticking only in Duration mode; the
			// end time taken here becomes To in FromTo mode.
			SetEnabledTimerCommands(true, false, false);
			if (_entryMode == EntryMode.Duration)
			{
				_timer.Stop();
				onTimerStateChanged(TimerStates.BeforeStopedDuration);
			}
			else if (_entryMode == EntryMode.FromTo)
			{
				onTimerStateChanged(TimerStates.BeforeStopedFromTo);
			}
			else throw new NotImplementedException(_entryMode.ToString() + " for timer's state BeforeStoped not implement");

			_endTime = DateTime.Now;
		}
		
		/// <summary> Save current timeEntry to database
		/// </summary> 
		public TimeEntry SaveCurrentTimeEntry()
		{
			// Reading the property first brings Duration, From and To up to date.
			TimeEntry timeEntry = WorkingTimeEntry;
			
			if (timeEntry != null)
			{
				// Duration mode turns the null From and To set by WorkingTimeEntry into
				// DateTime.MinValue before saving.
				if (_entryMode == EntryMode.FromTo)
                {/*nothing to be done.*/}
				else
					timeEntry.From = timeEntry.To = DateTime.MinValue;
				
				// Drops the time of day and keeps the date: 14:35:20.500 minus 14 h, 35 min, 20 s
				// and 500 ms gives 00:00:00.000 on the same day.
				DateTime entryDate = timeEntry.EntryDate;
				timeEntry.EntryDate = entryDate.AddHours(-entryDate.Hour).AddMinutes(-entryDate.Minute).
					AddSeconds(-entryDate.Second).AddMilliseconds(-entryDate.Millisecond);

				// The service result is returned as is; no entry held means null is returned
				// without a call.
				return TimeEntryService.AddNewTimeEntry(0, timeEntry.UserID, 
										timeEntry.ProjectID, timeEntry.CategoryID,  
										timeEntry.TaskID, timeEntry.Description, 
										timeEntry.Duration, timeEntry.EntryDate,
										timeEntry.From, timeEntry.To, timeEntry.IsBillable, false);
			}
			else return null;
		}

        private Customer _customer  = null;
        private Project _project = null;
        private Task _task = null;

		public void Clear()
		{
            // Only drops the shared reference, so the next Instance read builds a new object; this
            // object's timer and event subscribers are left untouched.
            TimerObjectEx._timerObjectEx = null;
        }
		
		#endregion

		#region Private methods
		
		private void onTimerStoped()
		{
			if (TimerStoped != null)
				TimerStoped(this, new DurationEventArgs(new TimeSpan(0), TimerStates.Stoped));
		}

		// is also a observerable in observer pattern
		private void onTimerStateChanged(TimerStates state)
		{
			// Stores the state before notifying, so handlers that read TimerState already see the
			// new value.
			_timerState = state;
			if (TimerStateChanged != null)
				TimerStateChanged(this, new TimerStateChanged(state));
		}

		private TimeSpan CalculateDuration(DateTime now)
		{
			TimeSpan ts = now - _startTime;
			if (_entryMode == EntryMode.Duration)
			{
				ts -= _pauseTime;
			}
			return ts;
		}

		private void SetEnabledTimerCommands(bool startCommand, bool pauseCommand, bool stopCommand)
		{
			// Each command is looked up by its Actions name, so the three names must exist in the
			// manager's command collection.
			GUIHelper.Manager.Commands[Actions.TimerStart.ToString()].Enabled = startCommand;
			GUIHelper.Manager.Commands[Actions.TimerPause.ToString()].Enabled = pauseCommand;
			GUIHelper.Manager.Commands[Actions.TimerStop.ToString()].Enabled = stopCommand;
		}

		private void EraseDuration()
		{
			_duration = new TimeSpan(0, 0, 0);
		}
		
		#endregion

		#region Event call methods

		/// <summary>
		/// Raised on a thread-pool thread, since no SynchronizingObject is set, so DurationChanged
		/// handlers run off the UI thread.
		/// </summary>
		private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			_duration = _duration + new TimeSpan(0, 0, 1);
			if (this.DurationChanged != null)
				DurationChanged(this, new DurationEventArgs(_duration, _timerState));
		}

		#endregion
	}

	#region TimerEvent Class and Delegates

	/// <summary>
	/// Event data for TimerStateChanged, carrying only the state just entered.
	/// </summary>
	public class TimerStateChanged : System.EventArgs
	{
		public TimerStateChanged(TimerStates timerState)
		{ _timerState = timerState; }

		private TimerStates _timerState;

		public TimerStates NewTimerState { get { return _timerState; } }
	}

	/// <summary>
	/// Duration event argument class.
	/// </summary>
	public class DurationEventArgs : System.EventArgs
	{
		/// <summary>
		/// Carries a duration and the timer state at the moment the event was raised.
		/// </summary>
		public DurationEventArgs(TimeSpan duration, TimerStates timerState)
		{ _duration = duration; _timerState = timerState; }

		private TimeSpan _duration;
		private TimerStates _timerState;

		public TimeSpan Duration { get { return _duration; } }
		public TimerStates TimeState { get { return _timerState; } }

		public override string ToString()
		{
			// Chooses the text by the configured DurationMeasure. FractionsOfHour uses only the
			// Hours and Minutes parts, so 1 day 2 h 30 min 45 s is passed as (2, 30), and any
			// other measure throws.
			switch (Config.Instance.MainSettings.DurationMeasure)
			{
			    case DurationMeasure.FractionsOfHour:
				    return string.Format("  {0}", DurationMeasureConvert.ToFractionsOfHourString(_duration.Hours, _duration.Minutes));
				case DurationMeasure.Minutes:
				    return DurationMeasureConvert.ToMinutes(_duration);
				default:   throw new NotImplementedException(Config.Instance.MainSettings.DurationMeasure.ToString() +
												" not implement for TimewObjectEx");
			}
		}
	}

	#endregion
}
