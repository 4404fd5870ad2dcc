/*
 * Event data holding a single settable TimerMode value for mode-change notifications.
 */
namespace RenmeVio.ALBEZO.Timer
{
  #region using

  using System;

  #endregion

  public class TimerModeChangedEventArgs : EventArgs
  {
    public TimerMode TimerMode { get; set; }
  }
}
