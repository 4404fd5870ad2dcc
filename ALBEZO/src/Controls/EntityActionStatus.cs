/*
 * Explicit values 0 and 1 tell an added entity from an updated one.
 */
namespace ALBEZO.Controls
{
  public enum EntityActionStatus
  {
    Added = 0,
    Updated = 1
  }
}
