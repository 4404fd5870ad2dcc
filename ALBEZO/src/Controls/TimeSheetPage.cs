/*
 * A tab control that serves as a main page under a fixed name; sizing it docks it to fill its
 * parent and brings it to the front.
 */
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using ALBEZO;

namespace ALBEZO.Controls
{
	public class TimeSheetPage : Infragistics.Win.UltraWinTabControl.UltraTabControl, ALBEZO.Controls.IMainPage
	{
		#region Implementation of IMainPage

		/// <summary>
		/// Gets page name
		/// </summary>
		public string PageName
		{
			get
			{
				return "Timesheet Page - Table View";
			}
		}
        
		/// <summary>
		/// Setups page size
		/// </summary>
		public void SetSize()
		{			
			this.SuspendLayout();
			Dock = DockStyle.Fill;
			this.BringToFront();
			// Passing false resumes layout without forcing an immediate layout pass.
			this.ResumeLayout(false);
		}

		#endregion

		#region Implementation of interface IMainPage

		/// <summary>
		/// The explicit IMainPage members forward to the control's own Hide and Show.
		/// </summary>
		void IMainPage.Hide()
		{
			base.Hide();
		}
		void IMainPage.Show()
		{
			base.Show();
		}

		#endregion
	}
}
