/*
 * Turns settings property changes into two specific events: a change of IsCompletedShown raises
 * IsCompletedCustomerShownChanged, and a change of DurationMeasure raises DurationMeausereChanged
 * with the current value, before the base handling runs.
 */
using System;

namespace ALBEZO.Common.Properties
{
    /// <summary>
    /// Raises the change events the windows subscribe to, as MultiTimerSettings does.
    /// </summary>
    public sealed partial class MainSettings
    {
        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event EventHandler IsCompletedCustomerShownChanged = delegate { };

        public event EventHandler<DurationMeasureEventArgs> DurationMeausereChanged = delegate { };

        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsCompletedShown":
                    IsCompletedCustomerShownChanged(this, EventArgs.Empty);
                    break;
                case "DurationMeasure":
                    DurationMeausereChanged(this, new DurationMeasureEventArgs(DurationMeasure));
                    break;
                default:
                    break;
            }
            // Runs for every property name, including the two handled above.
            base.OnPropertyChanged(sender, e);
        }
    }
}
