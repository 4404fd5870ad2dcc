/*
 * Exposes an IUpdateActions instance so callers can refresh a view's actions.
 */
namespace ALBEZO.Controls
{
  public interface IUpdateViewActions
  {
    IUpdateActions UpdateViewActions { get; }
  }
}
