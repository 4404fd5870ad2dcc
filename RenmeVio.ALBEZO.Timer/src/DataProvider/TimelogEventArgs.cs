using System;
using RenmeVio.ALBEZO.Timer.Model;

namespace RenmeVio.ALBEZO.Timer.DataProvider
{
    /// <summary>
    /// Carries the time entry a data provider operation was about.
    /// </summary>
    public class TimelogEventArgs : EventArgs
    {
        public Timelog Timelog { get; set; }
    }
}
