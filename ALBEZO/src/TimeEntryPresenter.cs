/*
 * Shows a task's time entries on a TimeEntryPage and records new or edited entries. View loads the
 * entries for the task and current user into a DataSet, hooks row deletion to the delete service,
 * and enables the page only when the owning customer is enabled. Saving adds or updates an entry
 * and writes the page's completion percent to the task. It then reloads and re-shows the list. The
 * page can also request a save itself through the same DoSave path.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Solvetix.Core.Interfaces;
using ALBEZO.Localization;
using ALBEZO.Controls;
using ALBEZO.DataFacade;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.GUI
{
	public class TimeEntryPresenter : Control, IPresenter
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
		public TimeEntryPresenter(IPage viewPage)
		{
			_viewPage = viewPage;
			_viewPage.ChangeState += new ChangeStateEventHandler(SetDirty);
			(_viewPage as TimeEntryPage).TimeEntryNeedToBeSaved += new TimeEntryNeedToBeSavedEventHandler(DoSave);
		}
		/// <summary>
		/// The main view method.  Renders the tasktimeentry object to the view.
		/// </summary>
		public void View(IDomainObject objectToView)
		{
			PrepareView();
			_tmpTask = objectToView as ALBEZO.BusinessLogic.Entities.Task;
			TimeEntryInfo timeEntries = LoadInfo((objectToView as ALBEZO.BusinessLogic.Entities.Task));
			// Deletion is hooked on the freshly loaded table. Each reload produces a new DataSet,
			// so the hook is attached again after every save.
			timeEntries.AllTimeEntries.Tables[0].RowDeleting += new DataRowChangeEventHandler(OnTimeEntryDelete);
			_viewPage.View(timeEntries);
			// Returns false when no enabled customer matches the task's project, so a missing
			// customer also disables the page.
			if(!IsCustromerEnabled(_tmpTask))
				(_viewPage as TimeEntryPage).DisablePage();
			else
				(_viewPage as TimeEntryPage).EnablePage();
		}
		public void Clear()
		{
			_viewPage.Clear();
			_isDirty = false;
		}
		public bool Save(object treeNode)
		{
			DialogResult result = MessageBox.Show(GlobalizatorRegisrty.Globalizator.GetString(this,"ConfirmDeleteMsg"), "ALBEZO .NET", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
				return DoSave();
			else
			{
				PrepareView();
				return true;
			}
		}
		public bool DoSave()
		{
			TimeEntryPage tmpPage = _viewPage as TimeEntryPage;
			// Edit mode picks update over add. It is switched off before saving so the next save
			// defaults to adding.
			if(tmpPage.InEditMode)
			{
				tmpPage.InEditMode = false;
				return DoSave(true);
			}
			else
				return DoSave(false);
		}
		public bool DoSave(bool update)
		{
			TimeEntryPage tmpPage = _viewPage as TimeEntryPage;
			TimeEntry timeEntry;
			if(update == false)
			{
				// The new entry is built from the task's project, category and ID plus the page's
				// description, duration, date, times and billable flag.
				timeEntry = TimeEntryService.AddNewTimeEntry(0, 1, _tmpTask.ProjectID, _tmpTask.CategoryID, (int)_tmpTask.ID, tmpPage.Description, tmpPage.Duration, tmpPage.Date, tmpPage.From, tmpPage.To, tmpPage.IsBillable, false);
				_tmpTask.CompletedPercent = tmpPage.CompletedPercent;
			}
			else if(update == true)
			{
				TimeEntryService.UpdateTimeEntryInfo(tmpPage.EditedTimeEntry);
				_tmpTask.CompletedPercent = tmpPage.CompletedPercent;
			}
			TaskService.UpdateTaskInfo(_tmpTask);
			PrepareView();
			bool returnVal = TaskService.UpdateTaskInfo(_tmpTask);
			// The list is reloaded from the data source after saving so the page shows the stored
			// entries. The returned value comes from the task update.
			TimeEntryInfo timeEntries = LoadInfo(_tmpTask);
			timeEntries.AllTimeEntries.Tables[0].RowDeleting += new DataRowChangeEventHandler(OnTimeEntryDelete);
			_viewPage.View(timeEntries);
			return returnVal;
		}
		private TimeEntryInfo LoadInfo(ALBEZO.BusinessLogic.Entities.Task task)
		{
			TimeEntryInfo timeEntries = new TimeEntryInfo();
			// Entries are filtered by the task's project and ID and by
			// NavigationHelper.CurrentUser's UserId.
			DataSet ds = DataFacade.Gateway.DataProvider.ExecuteDataset(DataFacade.Gateway.GetTimeEntriesCommand(task.ProjectID, task.TaskID, true, ALBEZO.Common.NavigationHelper.CurrentUser.UserId));
			timeEntries.AllTimeEntries = ds;
			timeEntries.ParentTask = task;
			timeEntries.CategoryID = task.CategoryID;
			return timeEntries;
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
			TimeEntryPage tmpPage = _viewPage as TimeEntryPage;
			tmpPage.RemoveHandlers();
			tmpPage.InEditMode = false;
		}
		private bool IsCustromerEnabled(ALBEZO.BusinessLogic.Entities.Task task)
		{
			ALBEZO.BusinessLogic.Entities.Project prj = ProjectService.GetProjectByID(task.ProjectID);
			CustomerCollection customers = CustomerService.GetAllCustomers();
			foreach(ALBEZO.BusinessLogic.Entities.Customer customer in customers)
				if(customer.CustomerID == prj.CustomerID && customer.IsEnabled)
					return true;
				
			return false;
		}
		private void OnTimeEntryDelete(object sender, DataRowChangeEventArgs e)
		{
			// Runs while the row is being deleted from the DataSet, so the service receives the
			// row itself. The page is then cleared and the dirty flag reset.
			TimeEntryService.DeleteTimeEntry(e.Row);
			_viewPage.Clear();			
			_isDirty = false;
		}
	}
}
