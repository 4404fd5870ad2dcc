/*
 * Stores the multi-timer form's position and whether it is shown. The constructor places the form
 * at (25, 25), and XmlSerializer replaces both values when the settings file holds them.
 */
using System.Drawing;

namespace ALBEZO.Common
{
	/// <summary>
	/// Summary description for MultiTimerSettings.
	/// </summary>
	public class MultiTimerSettings
	{
		private Point formLocation;
		private bool isShowing;

		public MultiTimerSettings()
		{
			this.FormLocation = new Point(25, 25);
		}

		public Point FormLocation
		{
			get {	return this.formLocation;	}
			set {	this.formLocation	= value;	}
		}

		public bool IsShowing
		{
			get {	return this.isShowing;	}
			set {	this.isShowing = value;	}
		}
	}
}
