/*
 * Connects a task page to the task services. View builds the page data from a Task with its status
 * and category choices, then enables or disables the page by the customer that owns the task's
 * project. DoSave copies the edited title, status, category, description, rate and completion back
 * into that Task and persists it, so View must run before any save. A dirty flag is raised on each
 * page state change and cleared by every view, save, decline or clear. The page's save and cancel
 * notifications are passed on as presenter events.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Controls;
using Solvetix.Core.Interfaces;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.GUI
{
	public class TaskPresenter : IPresenter
	{
		private IPage _viewPage;
		private bool _isDirty = false;
		private ALBEZO.BusinessLogic.Entities.Task _tmpTask;
		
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
		public TaskPresenter(IPage viewPage)
		{
			_viewPage = viewPage;
			_viewPage.ChangeState += new ChangeStateEventHandler(SetDirty);
			_viewPage.AfterDoSave += new AfterDoSaveEventHandler(AfterDoSave);
			_viewPage.AfterDoCancel += new AfterDoCancelEventHandler(AfterDoCancel);
		}
		/// <summary>
		/// The main view method.  Renders the task object to the view.
		/// </summary>
		public void View(IDomainObject objectToView)
		{
			PrepareView();
			_tmpTask = objectToView as ALBEZO.BusinessLogic.Entities.Task;
			TaskViewInfo taskViewInfo = LoadInfo(_tmpTask);
			_viewPage.View(taskViewInfo);
			// The owning customer is reached through the task's project: the task's ProjectID
			// gives the project, whose CustomerID is matched below. With no match, the page state
			// is left unchanged.
			ALBEZO.BusinessLogic.Entities.Project prj = ProjectService.GetProjectByID(_tmpTask.ProjectID);
			CustomerCollection customers = CustomerService.GetAllCustomers();
			foreach(ALBEZO.BusinessLogic.Entities.Customer customer in customers)
				if(customer.CustomerID == prj.CustomerID)
					if(!customer.IsEnabled)
						_viewPage.DisablePage();
					else
						_viewPage.EnablePage();
		}
		public bool Save(object treeNode)
		{ 
			// Declining leaves the edits unsaved, clears the dirty flag and returns true, so
			// callers treat it as a completed step.
			DialogResult result = MessageBox.Show("Do you want to save this record?", "ALBEZO .NET", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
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
			TaskPage propPage = _viewPage as TaskPage;
			// If any page value fails its cast, the catch below reports it and the task is not
			// sent to the update service. Fields assigned before the failure stay changed on the
			// in-memory task.
			try
			{
				if(node.Text != propPage.TaskName)
					node.Text = propPage.TaskName;
				_tmpTask.Title = propPage.TaskName;
				_tmpTask.Status = propPage.TaskStatus.Nubmer;
				_tmpTask.CategoryID = (int)propPage.TaskCategory.ID;
				_tmpTask.Description = propPage.Description;
				_tmpTask.Rate = propPage.Rate;
				_tmpTask.CompletedPercent = propPage.CompletedPercent;
			}
			catch(InvalidCastException e)
			{
				MessageBox.Show(e.Message);
				PrepareView();
				return false;			
			}
			PrepareView();
			return TaskService.UpdateTaskInfo(_tmpTask);
		}
		public void Clear()
		{
			_viewPage.Clear();
			_isDirty = false;
		}

		private TaskViewInfo LoadInfo(ALBEZO.BusinessLogic.Entities.Task task)
		{
			TaskViewInfo taskViewInfo = new TaskViewInfo();
			Status status = TaskService.GetCurrentTaskStatus(task);
			StatusCollection statuses = new StatusCollection();
			statuses.Add(status);
			// Both lists put the task's current value first, followed by the alternatives from the
			// service, so the first entry reflects the stored state.
			statuses.AddRange(TaskService.GetAnotherProjectStatuses(task));

			CategoryCollection categories = new CategoryCollection();
			Category category = TaskService.GetCurrentTaskCategory(task);
			categories.Add(category);
			categories.AddRange(TaskService.GetAnotherTaskCategories(task));

			taskViewInfo.CurrentTask = task;
			taskViewInfo.Statuses = statuses;
			taskViewInfo.Categories = categories;

			return taskViewInfo;
		}
		private void SetDirty(object sender, EventArgs e)
		{
			_isDirty = true;
			if(AfterSetDirty != null)
			{
				AfterSetDirty(this);
			}
		}
		/// <summary>
		/// Runs at the start of View and on every save path. It resets the dirty flag and asks the
		/// TaskPage to remove its handlers. A page that is not a TaskPage makes the cast null, and
		/// the call throws.
		/// </summary>
		private void PrepareView()
		{
			_isDirty = false;
			(_viewPage as TaskPage).RemoveHandlers();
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
