using System;
using System.ComponentModel;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using RenmeVio.ALBEZO.Timer;
using RenmeVio.ALBEZO.Timer.DataProvider;

namespace ALBEZO.GUI
{
	/// <summary>
	/// The multi-timer window (WPF, so it opens only where WPF runs) over the logged-in user's
	/// tasks, with the program's timer settings; one at a time, brought up again while open.
	/// </summary>
	public static class MultiTimer
	{
		/// <summary>
		/// The open window, kept as object: loading this class (from the main window's command
		/// handler) then needs no WPF assembly where there is none.
		/// </summary>
		private static object _window;

		public static void Show()
		{
			MainWindow window = (MainWindow)_window;
			if (window == null)
			{
				window = new MainWindow(new CachingTaskTimerDataProvider(NavigationHelper.CurrentUser.UserId),
					new MultiTimerSettingsProvider(), new ShowTaskDetailsProvider());
				window.Closed += delegate { _window = null; };
				_window = window;
			}
			window.Show();
			window.Activate();
		}
	}

	/// <summary>
	/// The multi-timer window's settings, kept in the program's settings: the window's own
	/// (MultiTimerSettings: on top, expand on click) and the tracking ones that Preferences edits
	/// (MainSettings: from-to or duration mode, idle time reminder in minutes). A change made on
	/// either side raises the matching event, and a change made by the window is saved.
	/// </summary>
	public class MultiTimerSettingsProvider : ITimerSettingsProvider, IIdleTimeSettingsProvider
	{
		public event EventHandler TopMostChanged = delegate { };
		public event EventHandler ExpandTimerWindowOnClickChanged = delegate { };
		public event EventHandler TimerModeChanged = delegate { };

		public MultiTimerSettingsProvider()
		{
			MultiTimerSettings.Default.PropertyChanged += Settings_PropertyChanged;
			MainSettings.Default.PropertyChanged += Settings_PropertyChanged;
		}

		private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Topmost")
				TopMostChanged(this, EventArgs.Empty);
			else if (e.PropertyName == "ExpandTimerWindowOnClick")
				ExpandTimerWindowOnClickChanged(this, EventArgs.Empty);
			else if (e.PropertyName == "IsFromTo")
				TimerModeChanged(this, EventArgs.Empty);
		}

		public bool Topmost
		{
			get { return MultiTimerSettings.Default.Topmost; }
			set { MultiTimerSettings.Default.Topmost = value; MultiTimerSettings.Default.Save(); }
		}

		public bool ExpandTimerWindowOnClick
		{
			get { return MultiTimerSettings.Default.ExpandTimerWindowOnClick; }
			set { MultiTimerSettings.Default.ExpandTimerWindowOnClick = value; MultiTimerSettings.Default.Save(); }
		}

		public TimerMode TimerMode
		{
			get { return MainSettings.Default.IsFromTo ? TimerMode.FromTo : TimerMode.Duration; }
			set { MainSettings.Default.IsFromTo = value == TimerMode.FromTo; MainSettings.Default.Save(); }
		}

		public bool EnableIdleTimeReminding
		{
			get { return MainSettings.Default.EnableIdleTimeReminder; }
			set { MainSettings.Default.EnableIdleTimeReminder = value; MainSettings.Default.Save(); }
		}

		public int IdleTimeReminding
		{
			get { return MainSettings.Default.RemindIdleTime; }
			set { MainSettings.Default.RemindIdleTime = value; MainSettings.Default.Save(); }
		}
	}

	/// <summary>
	/// The timer's task details: the task's customer, project and name, billable or not, and the
	/// time logged on it today, in a message box. Nothing is edited there, so the task stays.
	/// </summary>
	public class ShowTaskDetailsProvider : IShowTaskDetailsProvider
	{
		public bool ShowTaskDetails(ref RenmeVio.ALBEZO.Timer.Model.Task task)
		{
			TimeSpan today = TimeSpan.FromSeconds(task.TodayTaskDuration ?? 0);
			MessageBox.Show(String.Format("{0} -> {1} -> {2}\r\n{3}\r\n{4:hh\\:mm}", task.CustomerName, task.ProjectName,
				task.Name, task.IsBillable ? "Billable" : "Non-billable", today), ApplicationInfo.ALBEZO);
			return false;
		}
	}
}
