using System.Collections.Generic;
using ALBEZO.Controls.ItemsOperations;

namespace ALBEZO.Controls.ExportImportItemsOperation
{
	/// <summary>
	/// A module whose grid takes the group operations other modules export for its items.
	/// </summary>
	public interface IImportItemsOperation
	{
		void AddItemOperations(List<IGroupOperation> operations);

		ItemType SupportedOperationsType { get; }
	}
}
