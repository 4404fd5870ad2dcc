/*
 * A settings contract with an on/off switch for idle-time reminding and an integer value for it.
 */
namespace RenmeVio.ALBEZO.Timer
{
  public interface IIdleTimeSettingsProvider
  {
    #region Properties

    bool EnableIdleTimeReminding { get; set; }

    int IdleTimeReminding { get; set; }

    #endregion
  }
}
