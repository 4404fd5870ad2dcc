/// <summary>
/// Summary description for ViewInfo.
/// </summary>
namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Base for view holders; it has no members of its own.
	/// </summary>
	public abstract class ViewInfo
	{
		protected ViewInfo()
		{
		}
	}
}
