/*
 * Contract for a named main page that shows, hides and resizes itself.
 */
namespace ALBEZO.Controls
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
	}
}
