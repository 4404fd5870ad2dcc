using ALBEZO.Plugins.FreshBooksSynchronizer.UI;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
	/// <summary>
	/// The sync dialog with the FreshBooks pane.
	/// </summary>
	public class SyncroDialog : ALBEZO.Plugins.SyncroDialog
	{
		public SyncroDialog()
			: base(new FreshBooksSyncPane())
		{
		}
	}
}
