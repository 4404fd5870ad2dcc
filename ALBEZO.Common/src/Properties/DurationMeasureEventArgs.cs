/*
 * Carries one DurationMeasure to event handlers, set in the constructor and read-only afterward.
 */
using System;
using ALBEZO.Common;

namespace ALBEZO.Common.Properties
{
	public class DurationMeasureEventArgs : EventArgs
	{
		/// <summary>
		/// The only constructor always overwrites this Minutes initializer.
		/// </summary>
		private DurationMeasure _durationMeasure = DurationMeasure.Minutes;

		public DurationMeasureEventArgs(DurationMeasure durationMeasure)
		{
			_durationMeasure = durationMeasure;
		}

		public DurationMeasure DurationMeasure
		{
			get
			{
				return _durationMeasure;
			}
		}
	}
}
