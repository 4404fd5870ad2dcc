/*
 * Contract for a user-control pane that edits an Entity: it validates required fields, loads and
 * reads the entity, saves or updates it, and clears quantity fields.
 */
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Operations;
using WinToolTip = Infragistics.Win.ToolTip;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
	public interface IEntityPane
	{
		EntityPane EntityPane { get; }
		bool ValidateRequiredFields();

		Entity GetEntity();
		void SetEntity( Entity entry );
		Entity SaveEntity();
		Entity UpdateEntity();
		void ClearQuantityFields();
		UserControl GetAsUserControl();
	}
}
