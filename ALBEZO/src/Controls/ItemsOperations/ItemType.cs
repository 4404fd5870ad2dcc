namespace ALBEZO.Controls.ItemsOperations
{
	/// <summary>
	/// The kind of items a group operation works on.
	/// </summary>
	public enum ItemType
	{
		TimeLog,
		TimelogGrid,
		Invocie,
		Expense,
		TimeEntry = TimeLog
	}
}
