/*
 * Timer window settings contract; three settings pair with change events so listeners can react,
 * while the idle reminder flag and amount have none.
 */
using System;

namespace RenmeVio.ALBEZO.Timer
{
    public interface ITimerSettingsProvider
    {
        bool Topmost { get; set; }
        event EventHandler TopMostChanged;

        bool ExpandTimerWindowOnClick { get; set; }
        event EventHandler ExpandTimerWindowOnClickChanged;

        TimerMode TimerMode { get; set; }
        event EventHandler TimerModeChanged;
     
        bool EnableIdleTimeReminding { get; set; }
        int IdleTimeReminding { get; set; }
    }
}
