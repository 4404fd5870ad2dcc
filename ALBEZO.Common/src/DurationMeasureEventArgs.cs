using System;

namespace ALBEZO.Common
{
	/// <summary>
	/// Represents info about about the duratiom leasure.
	/// </summary>
	public class DurationMeasureEventArgs: EventArgs
	{
		private DurationMeasure _durationMeasure = DurationMeasure.Minutes;

		/// <summary>
		/// Carries the measure in effect after the change; read-only, so handlers cannot alter it.
		/// </summary>
		public DurationMeasureEventArgs(DurationMeasure durationMeasure)
		{
            this._durationMeasure = durationMeasure;
		}

		public DurationMeasure DurationMeasure
		{
			get { return this._durationMeasure; }
		}
	}
}
