/*
 * Page contract for viewing a ViewInfo, validating, enabling or disabling, and raising state, save
 * and cancel events.
 */
namespace ALBEZO.Common.GUI 
{
	public interface IPage
	{
		event ChangeStateEventHandler ChangeState;
		event AfterDoSaveEventHandler AfterDoSave;
		event AfterDoCancelEventHandler AfterDoCancel;

		void View(BusinessLogic.Entities.ViewInfo info);


		void Clear();

		bool IsDataToSaveValid();

		void Hide();

		void Show();

		void SetSize();


		void DisablePage();

		void EnablePage();
	}
}
