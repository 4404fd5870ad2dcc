using System.ComponentModel;

namespace ALBEZO.Controls.ItemsOperations
{
	/// <summary>
	/// An operation on a group of items (the checked rows of a grid): before it runs it asks its
	/// host for the items through OperationNeedSource, which may cancel it.
	/// </summary>
	public interface IGroupOperation
	{
		event CancelEventHandler OperationNeedSource;

		ItemType ItemType { get; }
	}
}
