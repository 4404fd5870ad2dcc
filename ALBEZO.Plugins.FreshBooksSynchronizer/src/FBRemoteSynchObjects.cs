/*
 * Turns single local records into synchronization steps with FreshBooks. Four small classes wrap a
 * local customer, project, task or time entry whose FreshBooks record is gone, and describe that
 * delete step. The generic remote step reads the object's FreshBooks id, then either deletes the
 * remote record or calls the kind's Save, which fills an API object from the local fields and
 * sends it through the shared adaptor. When Save returns a different id, that id is written to the
 * local row and copied to the run's cached copy. Other Save calls look their references up in
 * those caches, so they see the new id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Plugins.Synchronization;
using FB = ALBEZO.Plugins.FreshBooksSynchronizer.API;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
	#region Local deletes of records gone from FreshBooks

	/// <summary>
	/// Holds a local customer whose FreshBooks client no longer exists and gives it to the base
	/// class through GetExistingObject.
	/// </summary>
	internal class FBCustomerLocalDelete : CustomerLocalDelete
	{
		private readonly Customer _local;
		public FBCustomerLocalDelete(Customer local) { _local = local; }
		public override Customer GetExistingObject() { return _local; }
		public override SynchDescription SynchObjectDescription { get { return new SynchDescription { FromObjectDescription = string.Format("ALBEZO Customer '{0}'", _local.CompanyName), ActionDescription = "delete (gone from FreshBooks)" }; } }
	}

	internal class FBProjectLocalDelete : ProjectLocalDelete
	{
		private readonly Project _local;
		public FBProjectLocalDelete(Project local) { _local = local; }
		public override Project GetExistingObject() { return _local; }
		public override SynchDescription SynchObjectDescription { get { return new SynchDescription { FromObjectDescription = string.Format("ALBEZO Project '{0}'", _local.Name), ActionDescription = "delete (gone from FreshBooks)" }; } }
	}

	internal class FBTaskLocalDelete : TaskLocalDelete
	{
		private readonly Task _local;
		public FBTaskLocalDelete(Task local) { _local = local; }
		public override Task GetExistingObject() { return _local; }
		public override SynchDescription SynchObjectDescription { get { return new SynchDescription { FromObjectDescription = string.Format("ALBEZO Task '{0}'", _local.Title), ActionDescription = "delete (gone from FreshBooks)" }; } }
	}

	internal class FBTimeEntryLocalDelete : TimeLogLocalDelete
	{
		private readonly TimeEntry _local;
		public FBTimeEntryLocalDelete(TimeEntry local) { _local = local; }
		public override TimeEntry GetExistingObject() { return _local; }
		/// <summary>
		/// The short-date pattern {1:d} follows the current culture and tells apart entries with
		/// the same text on different days.
		/// </summary>
		public override SynchDescription SynchObjectDescription { get { return new SynchDescription { FromObjectDescription = string.Format("ALBEZO Time entry '{0}', {1:d}", _local.Description, _local.EntryDate), ActionDescription = "delete (gone from FreshBooks)" }; } }
	}

	#endregion

	/// <summary>
	/// Sends one local object changed since the last run to FreshBooks: a new one is created there
	/// and its row keeps the FreshBooks id, a changed one is updated, a deleted one is deleted
	/// there. An object FreshBooks cannot take (a required field empty, a reference not on the
	/// service) is left out with a warning.
	/// </summary>
	internal abstract class FBRemoteSynchObject<TLocal> : ISynchronize
		where TLocal : SynchronizableEntity
	{
		protected readonly FB.Adaptor _adaptor;
		protected readonly TLocal _local;

		protected FBRemoteSynchObject(FB.Adaptor adaptor, TLocal local)
		{
			_adaptor = adaptor;
			_local = local;
		}

		/// <summary>
		/// Kind and Name only feed the description; a null Name is printed as empty by
		/// string.Format.
		/// </summary>
		protected abstract string Kind { get; }
		protected abstract string Name { get; }

		/// <summary>
		/// Creates (id -1) or updates the record; returns its FreshBooks id.
		/// </summary>
		protected abstract int Save(int fbId);

		/// <summary>
		/// Called only for a deleted local object that already has a FreshBooks id.
		/// </summary>
		protected abstract void Delete(int fbId);

		/// <summary>
		/// The run's cached local objects of the kind, whose copy of the object gets the id too.
		/// </summary>
		protected abstract List<TLocal> Cache { get; }

		public SynchDescription SynchObjectDescription
		{
			get
			{
				// -1 means the object was never sent: a new project reads create with an empty
				// target, and one with id 42 reads update with 'FreshBooks ID = 42'. A deleted
				// object reads delete either way.
				int fbId = FBLocalObjectUtils.GetFreshBooksId(_local);
				return new SynchDescription
				{
					FromObjectDescription = string.Format("ALBEZO {0} '{1}', ALBEZO ID = {2}", Kind, Name, _local.ID),
					ToObjectDescription = fbId == -1 ? string.Empty : string.Format("FreshBooks ID = {0}", fbId),
					ActionDescription = _local.IsDeleted ? "delete" : fbId == -1 ? "create" : "update"
				};
			}
		}

		public void Synchronize()
		{
			int fbId = FBLocalObjectUtils.GetFreshBooksId(_local);
			// Deletion is checked first, so a deleted object is never saved. One with id -1 has
			// nothing to delete remotely, and only the log line is written.
			if (_local.IsDeleted)
			{
				if (fbId != -1)
					Delete(fbId);
				SynchronizationContext.Logger.WriteMessageLine(fbId != -1 ? "deleted" : "not on FreshBooks");
				return;
			}
			int savedId;
			// An ArgumentException from Save or the adaptor becomes a warning and skips the
			// object; other exceptions are not caught here.
			try
			{
				savedId = Save(fbId);
			}
			catch (ArgumentException ex)
			{
				SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("not sent: {0}", ex.Message), MessageLevel.Warning));
				return;
			}
			// Equal ids mean an update of a known record. A create returns a new id (for example
			// -1 becomes 57), which must be stored, or the next run would see -1 and create the
			// record again.
			if (savedId != fbId)
			{
				FBLocalObjectUtils.MarkLocalRow(_local, savedId);
				// The cache holds its own copy, matched by ALBEZO ID. Copying the marked RowID
				// lets other Save calls that read this cache find the new id. If no copy matches,
				// only the local object is marked.
				TLocal cached = Cache.Find(o => o.ID.Equals(_local.ID));
				if (cached != null)
					cached.RowID = _local.RowID;
			}
			SynchronizationContext.Logger.WriteMessageLine(string.Format("sent, FreshBooks ID = {0}", savedId));
		}

		/// <summary>
		/// A reference missing from the cache arrives as null and resolves to -1, the same as a
		/// record never sent.
		/// </summary>
		protected static int FreshBooksIdOf(SynchronizableEntity local)
		{
			return local == null ? -1 : FBLocalObjectUtils.GetFreshBooksId(local);
		}
	}

	internal class FBClientRemoteSave : FBRemoteSynchObject<Customer>
	{
		public FBClientRemoteSave(FB.Adaptor adaptor, Customer local) : base(adaptor, local) { }
		protected override List<Customer> Cache { get { return AlbezoSynchObjectsCache.AllAlbezoCustomers; } }
		protected override string Kind { get { return "Customer"; } }
		protected override string Name { get { return _local.CompanyName; } }
		protected override void Delete(int fbId) { _adaptor.DeleteClient(fbId); }

		/// <summary>
		/// The customer is an organization: its name is also the client's contact name.
		/// </summary>
		protected override int Save(int fbId)
		{
			FB.Client client = new FB.Client(fbId);
			// Null text fields are sent as empty strings, not as nulls.
			client.Organization = _local.CompanyName ?? string.Empty;
			client.FirstName = client.Organization;
			client.LastName = client.Organization;
			client.Email = _local.Email ?? string.Empty;
			client.WorkPhone = _local.Phone1 ?? string.Empty;
			client.Mobile = _local.Phone2 ?? string.Empty;
			client.Fax = _local.Fax ?? string.Empty;
			client.Notes = _local.Notes ?? string.Empty;
			client.PrimaryAddress.Street1 = _local.AddressInfo ?? string.Empty;
			client.PrimaryAddress.Country = _local.Country ?? string.Empty;
			return _adaptor.SaveClient(client).ID;
		}
	}

	internal class FBProjectRemoteSave : FBRemoteSynchObject<Project>
	{
		public FBProjectRemoteSave(FB.Adaptor adaptor, Project local) : base(adaptor, local) { }
		protected override List<Project> Cache { get { return AlbezoSynchObjectsCache.AllAlbezoProjects; } }
		protected override string Kind { get { return "Project"; } }
		protected override string Name { get { return _local.Name; } }
		protected override void Delete(int fbId) { _adaptor.DeleteProject(fbId); }

		/// <summary>
		/// Billed at the project's rate; its tasks that are on FreshBooks go with it.
		/// </summary>
		protected override int Save(int fbId)
		{
			FB.Project project = new FB.Project(fbId);
			project.Name = _local.Name;
			project.Description = _local.Description ?? string.Empty;
			// The decimal rate becomes a double and can lose precision beyond about 15 significant
			// digits.
			project.Rate = (double)_local.Rate;
			project.BillMethod = FB.BillingMethodTypes.ProjectRate;
			// A customer that is missing from the cache or was never sent gives ClientID -1.
			project.ClientID = FreshBooksIdOf(AlbezoSynchObjectsCache.AllAlbezoCustomers.Find(c => c.CustomerID == _local.CustomerID));
			// Only tasks of this project that are not deleted and already have FreshBooks ids are
			// listed, each as an id-only task object. A task still to be created is linked by its
			// own Save.
			foreach (Task task in AlbezoSynchObjectsCache.AllAlbezoTasks)
				if (task.ProjectID == _local.ProjectID && !task.IsDeleted && FreshBooksIdOf(task) != -1)
					project.Tasks.Add(new FB.Task(FreshBooksIdOf(task)));
			return _adaptor.SaveProject(project).ID;
		}
	}

	internal class FBTaskRemoteSave : FBRemoteSynchObject<Task>
	{
		public FBTaskRemoteSave(FB.Adaptor adaptor, Task local) : base(adaptor, local) { }
		protected override List<Task> Cache { get { return AlbezoSynchObjectsCache.AllAlbezoTasks; } }
		protected override string Kind { get { return "Task"; } }
		protected override string Name { get { return _local.Title; } }
		protected override void Delete(int fbId) { _adaptor.DeleteTask(fbId); }

		/// <summary>
		/// A new task is also added to the tasks of its project on FreshBooks.
		/// </summary>
		protected override int Save(int fbId)
		{
			FB.Task task = new FB.Task(fbId);
			task.Name = _local.Title;
			task.Description = _local.Description ?? string.Empty;
			task.Billable = _local.Billable;
			// A rate with no value sends 0; a rate of 12.5 sends 12.5.
			task.Rate = _local.Rate is decimal ? (double)(decimal)_local.Rate : 0;
			// The task is saved before any project change, so the returned id is stored by the
			// base class even when the project step is skipped.
			int savedId = _adaptor.SaveTask(task).ID;
			int projectId = FreshBooksIdOf(AlbezoSynchObjectsCache.AllAlbezoProjects.Find(p => p.ProjectID == _local.ProjectID));
			// Only a new task whose project already has a FreshBooks id is linked; an update
			// leaves project membership as it is.
			if (fbId == -1 && projectId != -1)
			{
				FB.Project project = _adaptor.GetProject(projectId);
				// The project's current tasks are read back and added first, so the saved project
				// keeps them alongside this one.
				ArrayList tasks = _adaptor.GetTasks(projectId);
				project.Tasks.AddRange(tasks);
				if (!tasks.Contains(task))
					project.Tasks.Add(task);
				_adaptor.SaveProject(project);
			}
			return savedId;
		}
	}

	internal class FBTimeEntryRemoteSave : FBRemoteSynchObject<TimeEntry>
	{
		public FBTimeEntryRemoteSave(FB.Adaptor adaptor, TimeEntry local) : base(adaptor, local) { }
		protected override List<TimeEntry> Cache { get { return AlbezoSynchObjectsCache.AllAlbezoTimeLogs; } }
		protected override string Kind { get { return "Time entry"; } }
		protected override string Name { get { return _local.Description; } }
		protected override void Delete(int fbId) { _adaptor.DeleteTimeEntry(fbId); }

		protected override int Save(int fbId)
		{
			FB.TimeEntry entry = new FB.TimeEntry(fbId);
			// Project and task ids come from the run's caches; either is -1 when the local record
			// is missing or was never sent.
			entry.ProjectID = FreshBooksIdOf(AlbezoSynchObjectsCache.AllAlbezoProjects.Find(p => p.ProjectID == _local.ProjectID));
			entry.TaskID = FreshBooksIdOf(AlbezoSynchObjectsCache.AllAlbezoTasks.Find(t => t.TaskID == _local.TaskID));
			entry.Hours = FBLocalObjectUtils.ToHours(_local.Duration);
			entry.Notes = _local.Description ?? string.Empty;
			entry.Date = _local.EntryDate;
			return _adaptor.SaveTimeEntry(entry).ID;
		}
	}
}
