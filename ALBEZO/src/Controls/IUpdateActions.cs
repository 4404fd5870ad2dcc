/*
 * One-method contract for objects that refresh their actions when asked.
 */
namespace ALBEZO.Controls
{
	public interface IUpdateActions
	{
		void UpdateActions();
	}
}
