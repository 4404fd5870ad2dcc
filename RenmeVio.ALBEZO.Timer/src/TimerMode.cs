/*
 * Selects between the FromTo and Duration timer modes.
 */
namespace RenmeVio.ALBEZO.Timer
{
    public enum TimerMode
    {
        FromTo,
        Duration
    }
}
