/*
 * An empty panel used as a main page: it reports a fixed page name and, when sized, fills its
 * parent and moves in front of its siblings.
 */
namespace ALBEZO.Controls
{
	/// <summary>
	/// Summary description for ProjectsTasksPage.
	/// </summary>
	public class ProjectsTasksPage : System.Windows.Forms.Panel, IMainPage
	{
		public string PageName
		{
			get
			{
				return "ProjectsTasks";
			}
		}

		public void SetSize()
		{
			this.SuspendLayout();

			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BringToFront();

			this.ResumeLayout();
		}

		public ProjectsTasksPage()
		{
		}

		void IMainPage.Hide()
		{
			this.Hide();
		}

		void IMainPage.Show()
		{
			this.Show();
		}

		#region IMainPage Members
		#endregion

	}
}
