/*
 * Contract for an editable page that views a ViewInfo, validates and clears data, toggles
 * visibility and enablement, and raises state, save and cancel events.
 */
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
	public interface IPage
	{
		event ChangeStateEventHandler ChangeState;
		event AfterDoSaveEventHandler AfterDoSave;
		event AfterDoCancelEventHandler AfterDoCancel;

		void View(ViewInfo info);

		void Clear();
		bool IsDataToSaveValid();

		void Hide();
		void Show();

		void SetSize();

		void DisablePage();
		void EnablePage();

	}
}
