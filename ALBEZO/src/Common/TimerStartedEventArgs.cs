/*
 * Passes the time a timer started, plus the customer, project and task it was started for, to
 * event handlers as read-only values.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common
{
	public class TimerStartedEventArgs : EventArgs
	{
		private DateTime _startTime;
		private Customer _customer = null;
		private Project _project = null;
		private BusinessLogic.Entities.Task _task = null;

		/// <summary>
		/// Arguments are stored as given without null checks, so handlers must allow customer,
		/// project or task to be null.
		/// </summary>
		public TimerStartedEventArgs(DateTime startTime, Customer customer, Project project, BusinessLogic.Entities.Task task)
		{
			_startTime = startTime;
			_customer = customer;
			_project = project;
			_task = task;
		}

		public DateTime StartTime
		{
			get { return _startTime; }
		}

		public Customer Customer
		{
			get { return _customer; }
		}

		public Project Project
		{
			get { return _project; }
		}

		public BusinessLogic.Entities.Task Task
		{
			get { return _task; }
		}
	}
}
