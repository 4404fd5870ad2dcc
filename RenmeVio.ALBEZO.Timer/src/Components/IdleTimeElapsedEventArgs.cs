/*
 * Event data carrying an idle time amount and an IsDiscard flag.
 */
using System;

namespace RenmeVio.ALBEZO.Timer.Components
{
    public class IdleTimeElapsedEventArgs : EventArgs
    {
        public bool IsDiscard { get; set; }

        public int IdleTime { get; set; }
    }
}
