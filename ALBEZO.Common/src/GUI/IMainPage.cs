/*
 * Top-level page contract: visibility, sizing, and adding or deleting customers, projects and
 * tasks.
 */
namespace ALBEZO.Common.GUI
{
	public interface IMainPage
	{
		string PageName
		{
			get;
		}

		void Hide();

		void Show();

		void SetSize();
		
		void AddCustomer();
		
		void DeleteCustomer();
		
		void AddProject();
		
		void DeleteProject();
		
		void AddTask();
		
		void DeleteTask();
	}
}
