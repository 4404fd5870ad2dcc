/*
 * Keeps one page control per menu-state type inside a shared panel and shows only the page that
 * matches the current state. RegisterViewer stores each page under its state type and adds it
 * hidden to the panel. ShowPage hides every panel child before showing the page it looks up.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ALBEZO.Localization;
using Infragistics.Win.UltraWinStatusBar;
using System.Resources;
using ALBEZO.Controls;

namespace ALBEZO.GUI
{
	public class MainMenuDynamicViewer
	{
		private Hashtable _viewers;
		private Panel _panel;
		private UltraStatusBar _statusBar;
		
		public MainMenuDynamicViewer(Panel panel, UltraStatusBar sbar)
		{
			_viewers = new Hashtable();
			_panel = panel;
			_statusBar = sbar;
		}

		public void RegisterViewer(Type menuState, IMainPage page)
		{
			_viewers[menuState] = page;
			InitPanel(page);
		}

		public void InitPanel(IMainPage page)
		{
			((Control)_panel).SuspendLayout();
			Control pageControl = (Control)page;
			((Control)_panel).Controls.Add(pageControl);
			page.SetSize();
			page.Hide();
			((Control)_panel).ResumeLayout();
		}

		public void ShowPage(IMenuState menuState)
		{		
			((Control)_panel).SuspendLayout();
			foreach(Control page in ((Control)_panel).Controls){
				page.Hide();
			}
			// The lookup uses the state's runtime type. A type that was never registered yields
			// null here, and the Show call then throws.
			IMainPage pageToShow = (IMainPage)_viewers[menuState.GetType()];
			pageToShow.Show();
			if(pageToShow.PageName != "Timesheet Page - Table View") 
                ((Control)_statusBar).Text = pageToShow.PageName;
			((Control)_panel).ResumeLayout();
		}
	}
}
