/*
 * Implementers expose one event whose arguments carry a TimerMode value.
 */
namespace RenmeVio.ALBEZO.Timer
{
  #region using

  using System;

  #endregion

  public interface ITimerModeChangedProvider
  {
    #region Events

    event EventHandler<TimerModeChangedEventArgs> TimerModeChanged;

    #endregion
  }
}
