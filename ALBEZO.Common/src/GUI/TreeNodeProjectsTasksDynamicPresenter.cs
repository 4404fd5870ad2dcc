/*
 * Shows the page for a selected domain object in a host panel, choosing the page and presenter by
 * the object's runtime type, and forwards each customer, project and task add or delete to the
 * current main page. ShowPage refreshes the page already in the panel, or else swaps it in.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using ALBEZO.Common.Presenter;
using Infragistics.Win.UltraWinTree;
using ALBEZO.Common.Data;
using Solvetix.Core.Interfaces;

namespace ALBEZO.Common.GUI
{
	/// <summary>
	/// Summary description for TreeNodePresenter.
	/// </summary>
	public class TreeNodeProjectsTasksDynamicPresenter:TreeNodeDynamicPresenter
	{

		public TreeNodeProjectsTasksDynamicPresenter(Panel panel)
		{
			_presenters=new Hashtable();
			_viewers=new Hashtable();
			_panel=panel;
		}

		public override void ShowPage(IDomainObject entity)
		{
			// Every entity type shown needs a page here; a missing one is null and is dereferenced
			// below.
			IPage page=(IPage)_viewers[entity.GetType()];
			
			// When the page is already first in the panel, it is only refreshed, with no
			// re-docking and no change of current presenter.
			if(_panel.Controls.Count>0&&page.Equals(_panel.Controls[0]))
			{
				IPresenter presenter=(IPresenter)_presenters[entity.GetType()];
				if(presenter!=null)
					presenter.View(entity);
				else
					page.View(null);					
			}
			else
			{
				// Clearing first leaves the new page as the only control filling the panel.
				_panel.Controls.Clear();
				((Control)page).Dock=DockStyle.Fill;
				((Control)page).Parent=_panel;
				((Control)page).Visible=true;
				IPresenter presenter=(IPresenter)_presenters[entity.GetType()];
				
				if(presenter!=null)
				{
					presenter.View(entity);
					// Set only when a page is swapped in.
					NavigationHelper.CurrentPresenter=presenter;
				}
				else
					page.View(null);
			}
		}

		public override void UpdateStatus()
		{
		}

		#region IPresenter Members

		public override void AddCustomer()
		{
			// With no main page set, the command does nothing.
			if(NavigationHelper.CurrentMainPage!=null)
			{
				NavigationHelper.CurrentMainPage.AddCustomer();
			}
		}

		public override void DeleteCustomer()
		{
			if(NavigationHelper.CurrentMainPage!=null)
			{
				NavigationHelper.CurrentMainPage.DeleteCustomer();
			}
		}

		public override void AddProject()
		{
			if(NavigationHelper.CurrentMainPage!=null)
			{
				NavigationHelper.CurrentMainPage.AddProject();
			}
		}

		public override void DeleteProject()
		{
			if(NavigationHelper.CurrentMainPage!=null)
			{
				NavigationHelper.CurrentMainPage.DeleteProject();
			}
		}

		public override void AddTask()
		{
			if(NavigationHelper.CurrentMainPage!=null)
			{
				NavigationHelper.CurrentMainPage.AddTask();
			}
		}

		public override void DeleteTask()
		{
			if(NavigationHelper.CurrentMainPage!=null)
			{
				NavigationHelper.CurrentMainPage.DeleteTask();
			}
		}

		#endregion
	}
}
