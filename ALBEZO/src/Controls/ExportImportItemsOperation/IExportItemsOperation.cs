using System.Collections.Generic;
using ALBEZO.Controls.ItemsOperations;

namespace ALBEZO.Controls.ExportImportItemsOperation
{
	/// <summary>
	/// A module that offers group operations to other modules' grids.
	/// </summary>
	public interface IExportItemsOperation
	{
		List<IGroupOperation> GetExportedOperations { get; }
	}
}
