using System;

namespace ALBEZO.Common.Properties
{
    //NOTE: We want subscribe to some settings value changings (e.g. form state), so the change notifications are raised here
    public sealed partial class MultiTimerSettings
    {
        /// <summary>
        /// The constructor attaches empty handlers to both events, so they are never null when
        /// raised here.
        /// </summary>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Topmost":
                    TopmostChanged(this, EventArgs.Empty);
                    break;
                case "ExpandTimerWindowOnClick":
                    ExpandTimerWindowOnClickChanged(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
            // The specific events fire before base raises PropertyChanged, so their subscribers
            // run first.
            base.OnPropertyChanged(sender, e);
        }
    }
}
