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
		ApplyDiscard = 4
	}
}
