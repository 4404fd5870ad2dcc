/*
 * Times work on one task, project and customer, and reports how long it ran. Start, Pause, Resume
 * and Stop set the start and end instants, the stopped and paused flags and a pause total. Each of
 * them also enables or disables the TimerStop, TimerPause and TimerStart commands in the shared
 * GUIHelper.Manager. Duration reads this state once the timer is stopped or paused. It subtracts
 * the pause total unless the IsFromTo setting is on.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using ALBEZO.Common;
using ALBEZO.Common.GUI;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.DataFacade;


using ALBEZO.Localization;

using ALBEZO.TALDANEX;

using Rensatix.Windows.UI;
using RenmeVio.Licensing;

using System.Xml.Serialization;

namespace ALBEZO.GUI
{
	internal class TimerObject
	{
		#region Property

		public ALBEZO.BusinessLogic.Entities.Task JobTask
		{
			get
			{
				return _task;
			}
		}

		public ALBEZO.BusinessLogic.Entities.Project JobProject
		{
			get
			{
				return _project;
			}
		}

		public ALBEZO.BusinessLogic.Entities.Customer JobCustomer
		{
			get
			{
				return _customer;
			}
		}

		public bool IsStoped
		{
			get
			{
				return _IsSoped;
			}
			set
			{
				_IsSoped = value;
			}
		}

		public DateTime DateFrom
		{
			get
			{
				return _StartTime;
			}
		}

		public DateTime DateTo
		{
			get
			{
				return _EndTime;
			}
		}

        public string TimeEntryDescription
        {
            get
            {
                return _timeEntryDescription;
            }
            set
            {
                _timeEntryDescription = value;
            }
        }

		/// <summary>
		/// Example: start 9:00, pause 9:30, resume 9:40 (pauseTime 10 min), stop 10:00. With
		/// IsFromTo on this gives 60 minutes; with it off it gives 50. While the timer is running
		/// it returns DateTime.MinValue.
		/// </summary>
		public DateTime Duration
		{
			get
			{
				if (_IsSoped == true || _IsPaused == true)
				{
					if (Config.Instance.MainSettings.IsFromTo == true)
					{
						return DateUtilities.TimeSpanToDateTime(_EndTime - _StartTime);
					}
					else
					{
						// pauseTime grows in Resume, and in Stop for a pause still open then.
						return DateUtilities.TimeSpanToDateTime(_EndTime - _StartTime - pauseTime);
					}
				}
				else
					return DateTime.MinValue;
			}
		}
		
		public bool IsPaused
		{
			get
			{
				return _IsPaused;
			}
		}
		
		#endregion
		
		#region Public method

		public TimerObject(ALBEZO.BusinessLogic.Entities.Task task, 
		                   ALBEZO.BusinessLogic.Entities.Project project, 
		                   ALBEZO.BusinessLogic.Entities.Customer customer)
		{
			_task = task;
			_project = project;
			_customer = customer;
		}

		public void Stop()
		{
			// A pause still open when the timer stops is pause time, not worked time.
			if (_IsPaused) pauseTime += DateTime.Now - startPauseTime;
			_EndTime = DateTime.Now;
			_IsSoped = true;
			// Commands are looked up by the Actions member name, so after Stop only TimerStop
			// stays enabled.
			GUIHelper.Manager.Commands[Actions.TimerStop.ToString()].Enabled = true;
			GUIHelper.Manager.Commands[Actions.TimerPause.ToString()].Enabled = false;
			GUIHelper.Manager.Commands[Actions.TimerStart.ToString()].Enabled = false;
		}
		
		public void Start()
		{
			_StartTime = DateTime.Now;
			// With the end equal to the start, the interval is zero until Pause or Stop sets a
			// later end.
			_EndTime = _StartTime;
			_IsSoped = false;
			GUIHelper.Manager.Commands[Actions.TimerStop.ToString()].Enabled = false;
			GUIHelper.Manager.Commands[Actions.TimerPause.ToString()].Enabled = true;
			GUIHelper.Manager.Commands[Actions.TimerStart.ToString()].Enabled = true;
		}

		public void Pause()
		{
			// Pausing a paused timer keeps the open pause and its start.
			if (_IsPaused) return;
			startPauseTime = DateTime.Now;	
			// The end marks the pause start, so Duration read while paused stops there. The open
			// pause is not yet in pauseTime and so is not subtracted.
			_EndTime = DateTime.Now;
			_IsSoped = false;
			_IsPaused = true;
			GUIHelper.Manager.Commands[Actions.TimerStop.ToString()].Enabled = true;
			GUIHelper.Manager.Commands[Actions.TimerPause.ToString()].Enabled = false;
			GUIHelper.Manager.Commands[Actions.TimerStart.ToString()].Enabled = true;
		}
		
		public void Resume()
		{
			// Only an open pause is added; resuming a running timer adds nothing.
			if (_IsPaused) pauseTime += DateTime.Now - startPauseTime; //Calculate the total pause time.
			// _EndTime stays at the pause start; only Pause or Stop moves it again.
			_IsSoped = false;
			_IsPaused = false;
			GUIHelper.Manager.Commands[Actions.TimerStop.ToString()].Enabled = false;
			GUIHelper.Manager.Commands[Actions.TimerPause.ToString()].Enabled = true;
			GUIHelper.Manager.Commands[Actions.TimerStart.ToString()].Enabled = true;
		}
		
		#endregion
		
		private bool _IsSoped = false;
		private bool _IsPaused = false;
        private string _timeEntryDescription = string.Empty;
		
		private ALBEZO.BusinessLogic.Entities.Task _task;
		private ALBEZO.BusinessLogic.Entities.Project _project;
		private ALBEZO.BusinessLogic.Entities.Customer _customer;
		private DateTime _StartTime;
		private DateTime _EndTime;
		
		/// <summary>
		/// Sum of the closed pauses, added to by Resume and Stop; nothing in this class resets it,
		/// so it carries across later Start calls.
		/// </summary>
		private TimeSpan pauseTime = new TimeSpan(0, 0, 0, 0, 0); //Store the total pause time.
		private DateTime startPauseTime;
	}
}
