namespace ALBEZO.Controls
{
  /// <summary>
  /// Определяет какие кнопки ( действия ) будут отображаться MessageBox
  /// </summary>
  public enum MessageBoxExButtons
  {
    /// <summary>
    /// OK
    /// </summary>
    Ok = 0,
    /// <summary>
    /// ОТМЕНА
    /// </summary>
    Cancel = 1 << 0,
    /// <summary>
    /// ДА
    /// </summary>
    Yes = 1 << 1,
    /// <summary>
    /// НЕТ
    /// </summary>
    No = 1 << 2,
    /// <summary>
    /// ПРЕРВАТЬ
    /// </summary>
    Abort = 1 << 3,
    /// <summary>
    /// ПОВТОРИТЬ
    /// </summary>
    Retry = 1 << 4,
    /// <summary>
    /// ПРОПУСТИТЬ
    /// </summary>
    Ignore = 1 << 5
  }
}
