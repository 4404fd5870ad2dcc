namespace Rensatix.Windows.UI.Framework
{
	/// <summary>
	/// Chooses the captions and click actions of TreeNavigationView's two buttons; None hides the
	/// button panel.
	/// </summary>
	public enum StateBehavior
	{
		None = 0,
		Ok = 1,
		OkCancel = 2,
		SaveCancel = 3,
		ApplyDiscard = 4,
		// the names the modules' views give: their own Save/Cancel buttons (the projects module's panes save on OK), or none on the views that host other panes
		ButtonsOnOK = SaveCancel, NotSaveCache = SaveCancel, Closing = SaveCancel, Hiding = None, SaveCache = None, Child = None, SavingNoRestoring = None
	}
}
