/*
 * Connects a project page to the project services. View builds the page data from a Project and
 * its statuses, then enables or disables the page by the owning customer. DoSave copies the edited
 * fields back into that same Project and persists it, so View must run first. A dirty flag is
 * raised on each page state change and cleared by every view, save, decline or clear. The page's
 * save and cancel notifications are re-raised as presenter events.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ALBEZO.Controls;
using Solvetix.Core.Interfaces;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.GUI
{
	public class ProjectPresenter : Control, IPresenter
	{
		private IPage _viewPage;
		private Project _tmpProject;
		private bool _isDirty = false;
		public bool IsDirty 
		{
			get{return _isDirty;}
			set{_isDirty = value;}
		}
		public IPage Viewer 
		{
			get{return _viewPage;}
		}
		public event AfterSetDirtyEventHandler AfterSetDirty;
		public event AfterEntitySavedEventHandler AfterEntitySaved;
		public event AfterEntityCanceledEventHandler AfterEntityCanceled;		
		public ProjectPresenter(IPage viewPage)
		{
			_isDirty = false;
			_viewPage = viewPage;
			_viewPage.ChangeState += new ChangeStateEventHandler(SetDirty);
			_viewPage.AfterDoSave += new AfterDoSaveEventHandler(AfterDoSave);
			_viewPage.AfterDoCancel += new AfterDoCancelEventHandler(AfterDoCancel);
		}
		/// <summary>
		///		The main view method.  Renders the project object to the view.
		/// </summary>
		public void View(IDomainObject objectToView)
		{
			PrepareView();
			_tmpProject = objectToView as Project;
			ProjectViewInfo projectViewInfo = LoadInfo(_tmpProject);
			_viewPage.View(projectViewInfo);
			CustomerCollection customers = CustomerService.GetAllCustomers();
			// Every customer is scanned, and each one whose ID matches sets the page state. If
			// none matches, the page keeps whatever enabled state it already had.
			foreach(Customer customer in customers)
				if(customer.CustomerID == _tmpProject.CustomerID)
					if(!customer.IsEnabled)
						_viewPage.DisablePage();
					else
						_viewPage.EnablePage();
		}
		public bool Save(object treeNode)
		{ 
			// Answering No skips saving but still resets the dirty flag and the page handlers. It
			// returns true, as if the step had succeeded.
			DialogResult result = MessageBox.Show(GlobalizatorRegisrty.Globalizator.GetString(this,"ConfirmDeleteMsg"), "ALBEZO .NET", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
				return DoSave(treeNode);
			else
			{
				PrepareView();
				return true;
			}
		}
		public bool DoSave(object treeNode)
		{ 
			if(!_viewPage.IsDataToSaveValid())
			{
				MessageBox.Show("Please enter a valid data to save", "ALBEZO .NET");
				return false;
			}

			TreeNodeBase node = (TreeNodeBase)treeNode;
			ProjectPage propPage = _viewPage as ProjectPage;
			try
			{
				// The tree node's caption follows the edited name so the navigation tree shows the
				// new project name.
				if(node.Text != propPage.ProjectName)
					node.Text = propPage.ProjectName;
				_tmpProject.Name = propPage.ProjectName;
				_tmpProject.Status = propPage.ProjectStatus.Nubmer;
				_tmpProject.Description = propPage.Description;
				_tmpProject.Rate = propPage.Rate;
			}
			catch(InvalidCastException e)
			{
				// A cast failure while reading the page's fields shows the message, resets the
				// page and reports failure without calling the update service. Fields already
				// assigned stay changed on the in-memory Project.
				MessageBox.Show(e.Message);
				PrepareView();
				return false;
			}
			PrepareView();
			return ProjectService.UpdateProjectInfo(_tmpProject);
		}
		public void Clear()
		{
			_viewPage.Clear();
			_isDirty = false;
		}
		
		private ProjectViewInfo LoadInfo(Project project)
		{
			ProjectViewInfo projectViewInfo = new ProjectViewInfo();
			Status status = ProjectService.GetCurrentProjectStatus(project);
			StatusCollection statuses = new StatusCollection();
			statuses.Add(status);
			// The current status goes first, followed by the other statuses the service returns
			// for this project.
			statuses.AddRange(ProjectService.GetAnotherProjectStatuses(project));

			projectViewInfo.CurrentProject = project;
			projectViewInfo.Statuses = statuses;

			return projectViewInfo;
		}
		private void SetDirty(object sender, EventArgs e)
		{
			_isDirty = true;
			if(AfterSetDirty != null)
			{
				AfterSetDirty(this);
			}
		}
		private void PrepareView()
		{
			_isDirty = false;
			(_viewPage as ProjectPage).RemoveHandlers();
		}
		private void AfterDoSave(object sender)
		{
			if(AfterEntitySaved != null)
				AfterEntitySaved(this);
		}
		private void AfterDoCancel(object sender)
		{
			if(AfterEntityCanceled != null)
				AfterEntityCanceled(this);
		}
	}
}
