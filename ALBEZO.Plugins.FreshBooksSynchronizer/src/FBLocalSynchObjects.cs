/*
 * Brings FreshBooks clients, projects, tasks and time entries into local customers, projects,
 * tasks and time logs. The engine receives each FreshBooks record wrapped in an FBRecord subclass
 * and asks it for an insert, update or delete object. Those objects extend the shared local insert
 * and update classes. Each supplies a converter that copies the record's fields onto a new or
 * cloned local entity. Each also finds related local objects (customer, project, task) through the
 * row id that FBLocalObjectUtils derives from a FreshBooks id. An update object reads the record's
 * Local, which the record's CreateUpdateSynchObj sets before building it.
 */
using System;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Plugins.Synchronization;
using FB = ALBEZO.Plugins.FreshBooksSynchronizer.API;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
	/// <summary>
	/// The local copy of a FreshBooks record carries the FreshBooks id as its row id (the first
	/// four bytes of the Guid, then the FreshBooks client id, as EP ids are kept), by which the
	/// synchronization finds it again and knows it is on the service.
	/// </summary>
	internal static class FBLocalObjectUtils
	{
		/// <summary>
		/// The FreshBooks id goes in the Guid's first int field and the FreshBooks client id in the
		/// following short, so the same id always gives the same row id.
		/// </summary>
		public static Guid ConvertToLocalRowId(int fbId)
		{
			return new Guid(fbId, (short)RemoteClientId.FreshBooks, 0, new byte[8]);
		}

		/// <summary>
		/// The FreshBooks id of a local object, -1 when it has none.
		/// </summary>
		public static int GetFreshBooksId(SynchronizableEntity albezoObject)
		{
			// An object without a row id was never linked to a record.
			if (albezoObject.RowID == null)
				return -1;
			byte[] bytes = albezoObject.RowID.Value.ToByteArray();
			// The first four bytes are read back as an id, then the row id is rebuilt from it.
			// Only when the rebuilt Guid equals the stored one is the id returned, so a row id
			// made by ConvertToLocalRowId(42) gives 42, while a row id of any other form gives -1.
			return ConvertToLocalRowId(BitConverter.ToInt32(bytes, 0)) == albezoObject.RowID.Value ? BitConverter.ToInt32(bytes, 0) : -1;
		}

		/// <summary>
		/// Stores the FreshBooks id of an object sent to the service on its row (its update time
		/// stays, so the row is not taken for a local change).
		/// </summary>
		public static void MarkLocalRow(SynchronizableEntity albezoObject, int fbId)
		{
			// The mapper supplies the entity's table and key column, so one statement serves every
			// entity type.
			Solvetix.Core.Mapping.MapperBase mapper = Solvetix.Core.Mapping.MapperRegistry.GetMapper(albezoObject.GetType());
			albezoObject.RowID = ConvertToLocalRowId(fbId);
			// Only the RowID column is written, by a direct parameterized UPDATE keyed on the
			// object's ID; the in-memory RowID is set first and used as the parameter.
			Solvetix.Core.Configuration.Provider.ExecuteNonQuery(Solvetix.Core.Configuration.Provider.GetGenericCommand(
				string.Format("UPDATE {0} SET RowID = ? WHERE {1} = ?", mapper.TableName, mapper.PKName), new object[] { albezoObject.RowID.Value, albezoObject.ID }));
		}

		/// <summary>
		/// A local duration (a time of day) in hours, and back.
		/// </summary>
		public static double ToHours(DateTime duration)
		{
			// Dividing by 60.0 keeps fractions, so a time count of 90 minutes gives 1.5 hours.
			return DateUtilities.ConvertToMinutesFormat(duration) / 60.0;
		}

		public static DateTime ToDuration(double hours)
		{
			// Minutes are rounded to whole minutes and added to today at midnight; 1.5 hours gives
			// today at 01:30. Amounts of 24 hours or more land on a later day.
			return DateTime.Today.AddMinutes(System.Math.Round(hours * 60));
		}
	}

	#region Converters

	/// <summary>
	/// Builds a local customer from a client record. The same instance is filled and returned on
	/// every Convert.
	/// </summary>
	internal class AlbezoCustomerConverter : IEntityConverter<FBClientRecord, Customer>
	{
		private readonly Customer _albezoCustomer;

		public AlbezoCustomerConverter(Customer albezoExistingCustomer)
		{
			// Cloning means the existing customer stays unchanged until the engine stores the
			// returned copy; a new customer starts enabled.
			_albezoCustomer = albezoExistingCustomer == null ? new Customer { IsEnabled = true } : (Customer)albezoExistingCustomer.Clone();
		}

		public Customer Convert(FBClientRecord record)
		{
			FB.Client fromObject = record.Remote;
			// Without an organization, the company name is the contact's first and last name,
			// trimmed, so a client with only a last name gets just that name.
			_albezoCustomer.CompanyName = fromObject.Organization.Length > 0 ? fromObject.Organization : (fromObject.FirstName + " " + fromObject.LastName).Trim();
			_albezoCustomer.Email = fromObject.Email;
			_albezoCustomer.Phone1 = fromObject.WorkPhone;
			_albezoCustomer.Phone2 = fromObject.Mobile;
			_albezoCustomer.Fax = fromObject.Fax;
			_albezoCustomer.Notes = fromObject.Notes;
			// The address becomes street 1, street 2 and a "city state code" line, joined by line
			// breaks; only the outer ends of the whole text are trimmed, so an empty street 2
			// still leaves its line break.
			_albezoCustomer.AddressInfo = string.Join(Environment.NewLine, new[] { fromObject.PrimaryAddress.Street1, fromObject.PrimaryAddress.Street2,
				string.Join(" ", new[] { fromObject.PrimaryAddress.City, fromObject.PrimaryAddress.State, fromObject.PrimaryAddress.Code }).Trim() }).Trim();
			_albezoCustomer.Country = fromObject.PrimaryAddress.Country;
			return _albezoCustomer;
		}
	}

	internal class AlbezoProjectConverter : IEntityConverter<FBProjectRecord, Project>
	{
		private readonly Project _albezoProject;

		public AlbezoProjectConverter(Project albezoExistingProject)
		{
			// A new project is managed by the synchronizing user and dated at the moment of
			// conversion.
			_albezoProject = albezoExistingProject == null ? new Project { ManagerUserID = NavigationHelper.CurrentUser.UserId, CreationDate = DateTime.Now } : (Project)albezoExistingProject.Clone();
		}

		public Project Convert(FBProjectRecord record)
		{
			FB.Project fromObject = record.Remote;
			_albezoProject.Name = fromObject.Name;
			_albezoProject.Description = fromObject.Description ?? string.Empty;
			// The FreshBooks rate is cast to decimal.
			_albezoProject.Rate = (decimal)fromObject.Rate;
			return _albezoProject;
		}
	}

	internal class AlbezoTaskConverter : IEntityConverter<FBTaskRecord, Task>
	{
		private readonly Task _albezoTask;

		public AlbezoTaskConverter(Task albezoExistingTask)
		{
			// A new task takes its rate from the project (RateTypes.PROJECT) and has no amount.
			_albezoTask = albezoExistingTask == null ? new Task { RateType = (int)Task.RateTypes.PROJECT, Amount = DBNull.Value } : (Task)albezoExistingTask.Clone();
		}

		public Task Convert(FBTaskRecord record)
		{
			FB.Task fromObject = record.Remote;
			_albezoTask.Title = fromObject.Name;
			_albezoTask.Description = fromObject.Description ?? string.Empty;
			_albezoTask.Billable = fromObject.Billable;
			_albezoTask.Rate = (decimal)fromObject.Rate;
			return _albezoTask;
		}
	}

	internal class AlbezoTimeEntryConverter : IEntityConverter<FBTimeEntryRecord, TimeEntry>
	{
		private readonly TimeEntry _albezoTimeEntry;

		public AlbezoTimeEntryConverter(TimeEntry albezoExistingTimeEntry)
		{
			// A new time log has no start or end time and is billable; only the date, the duration
			// and the notes come from the entry.
			_albezoTimeEntry = albezoExistingTimeEntry == null ? new TimeEntry { From = DBNull.Value, To = DBNull.Value, IsBillable = true } : (TimeEntry)albezoExistingTimeEntry.Clone();
		}

		public TimeEntry Convert(FBTimeEntryRecord record)
		{
			FB.TimeEntry fromObject = record.Remote;
			// Only the date part is kept, so any time of day in the FreshBooks date is dropped.
			_albezoTimeEntry.EntryDate = fromObject.Date.Date;
			_albezoTimeEntry.Duration = FBLocalObjectUtils.ToDuration(fromObject.Hours);
			_albezoTimeEntry.Description = fromObject.Notes ?? string.Empty;
			return _albezoTimeEntry;
		}
	}

	#endregion

	#region FreshBooks to local

	/// <summary>
	/// One FreshBooks record as the engine takes it: the record, the local object it goes to (none
	/// for an insert), the anchor of the run, by which a local object changed since the last run
	/// keeps its change (sent back afterwards) rather than take the record's, and for a task the
	/// project it was listed under.
	/// </summary>
	internal abstract class FBRecord<TFrom, TTo> : IRemoteSynchronizableEntity
		where TTo : SynchronizableEntity
	{
		/// <summary>
		/// Remote is filled by whoever builds the record; Local is set by CreateUpdateSynchObj;
		/// ParentId is read only for tasks, as the FreshBooks project id.
		/// </summary>
		public TFrom Remote;
		public TTo Local;
		public DateTime Anchor;
		public int ParentId;

		public abstract ISynchronize CreateInsertSynchObj();
		public abstract ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj);
		public abstract ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj);

		/// <summary>
		/// The local side is described only once Local is set, so insert descriptions leave it
		/// empty.
		/// </summary>
		public SynchDescription Describe(string kind, string name, int id, string action)
		{
			return new SynchDescription
			{
				FromObjectDescription = string.Format("FreshBooks {0} '{1}', FreshBooks ID = {2}", kind, name, id),
				ToObjectDescription = Local == null ? string.Empty : string.Format("ALBEZO ID = {0}", Local.ID),
				ActionDescription = action
			};
		}

		/// <summary>
		/// FreshBooks keeps no update times: its record counts as changed at the last run, so it
		/// updates a local object that has not changed since.
		/// </summary>
		public DateTime? RemoteUpdateTimestamp
		{
			get { return Anchor; }
		}
	}

	internal class FBClientRecord : FBRecord<FB.Client, Customer>
	{
		public override ISynchronize CreateInsertSynchObj() { return new FBClientLocalInsert(this); }
		/// <summary>
		/// Local must be set before the update object is built, because its converter, its existing
		/// object and its project and status lookups all read it.
		/// </summary>
		public override ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj) { Local = (Customer)albezoExistingObj; return new FBClientLocalUpdate(this); }
		/// <summary>
		/// The delete object gets the existing local object directly; Local stays as it was.
		/// </summary>
		public override ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj) { return new FBCustomerLocalDelete((Customer)albezoExistingObj); }
	}

	internal class FBProjectRecord : FBRecord<FB.Project, Project>
	{
		public override ISynchronize CreateInsertSynchObj() { return new FBProjectLocalInsert(this); }
		public override ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj) { Local = (Project)albezoExistingObj; return new FBProjectLocalUpdate(this); }
		public override ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj) { return new FBProjectLocalDelete((Project)albezoExistingObj); }
	}

	internal class FBTaskRecord : FBRecord<FB.Task, Task>
	{
		public override ISynchronize CreateInsertSynchObj() { return new FBTaskLocalInsert(this); }
		public override ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj) { Local = (Task)albezoExistingObj; return new FBTaskLocalUpdate(this); }
		public override ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj) { return new FBTaskLocalDelete((Task)albezoExistingObj); }
	}

	internal class FBTimeEntryRecord : FBRecord<FB.TimeEntry, TimeEntry>
	{
		public override ISynchronize CreateInsertSynchObj() { return new FBTimeEntryLocalInsert(this); }
		public override ISynchronize CreateUpdateSynchObj(SynchronizableEntity albezoExistingObj) { Local = (TimeEntry)albezoExistingObj; return new FBTimeEntryLocalUpdate(this); }
		public override ISynchronize CreateDeleteSynchObj(SynchronizableEntity albezoExistingObj) { return new FBTimeEntryLocalDelete((TimeEntry)albezoExistingObj); }
	}

	internal class FBClientLocalInsert : CustomerLocalInsert<FBClientRecord>
	{
		private readonly FBClientRecord _record;

		public FBClientLocalInsert(FBClientRecord record) { _record = record; }
		public override FBClientRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBClientRecord, Customer> GetConverter() { return new AlbezoCustomerConverter(null); }
		/// <summary>
		/// The row id stamped on the new customer is what CheckRemoteObjectExists and later lookups
		/// find it by.
		/// </summary>
		protected override void MarkLocalObjectWithRemoteId(ref Customer locObj, FBClientRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		/// <summary>
		/// A client that already has a local copy with its row id counts as existing.
		/// </summary>
		protected override bool CheckRemoteObjectExists(FBClientRecord remote) { return GetAlbezoCustoemrByRowId(FBLocalObjectUtils.ConvertToLocalRowId(remote.Remote.ID)) != null; }
		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Client", _record.Remote.Organization, _record.Remote.ID, "insert"); } }
	}

	internal class FBClientLocalUpdate : CustomerLocalUpdate<FBClientRecord>
	{
		private readonly FBClientRecord _record;

		public FBClientLocalUpdate(FBClientRecord record) { _record = record; }
		public override FBClientRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBClientRecord, Customer> GetConverter() { return new AlbezoCustomerConverter(_record.Local); }
		protected override void MarkLocalObjectWithRemoteId(ref Customer locObj, FBClientRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		public override Customer GetExistingObject() { return _record.Local; }
		public override DateTime? GetRemoteUpdateTimestamp() { return _record.RemoteUpdateTimestamp; }
		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Client", _record.Remote.Organization, _record.Remote.ID, "update"); } }
	}

	internal class FBProjectLocalInsert : ProjectLocalInsert<FBProjectRecord>
	{
		private readonly FBProjectRecord _record;

		public FBProjectLocalInsert(FBProjectRecord record) { _record = record; }
		public override FBProjectRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBProjectRecord, Project> GetConverter() { return new AlbezoProjectConverter(null); }
		protected override void MarkLocalObjectWithRemoteId(ref Project locObj, FBProjectRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		protected override bool CheckRemoteObjectExists(FBProjectRecord remote) { return GetAlbezoProjectByRowId(FBLocalObjectUtils.ConvertToLocalRowId(remote.Remote.ID)) != null; }
		/// <summary>
		/// The owner is the local copy of the project's FreshBooks client, found by that client's
		/// row id; null when that client has no local copy.
		/// </summary>
		public override Customer GetALBEZOCustomer() { return GetAlbezoCustoemrByRowId(FBLocalObjectUtils.ConvertToLocalRowId(_record.Remote.ClientID)); }

		/// <summary>
		/// A new project gets the first project status.
		/// </summary>
		public override NewProjectStatus GetNewProjectStatus()
		{
			List<NewProjectStatus> statuses = AlbezoSynchObjectsCache.AllAlbezoNewProjectStatuses;
			// With no statuses cached, null is returned.
			return statuses.Count > 0 ? statuses[0] : null;
		}

		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Project", _record.Remote.Name, _record.Remote.ID, "insert"); } }
	}

	internal class FBProjectLocalUpdate : ProjectLocalUpdate<FBProjectRecord>
	{
		private readonly FBProjectRecord _record;

		public FBProjectLocalUpdate(FBProjectRecord record) { _record = record; }
		public override FBProjectRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBProjectRecord, Project> GetConverter() { return new AlbezoProjectConverter(_record.Local); }
		protected override void MarkLocalObjectWithRemoteId(ref Project locObj, FBProjectRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		public override Project GetExistingObject() { return _record.Local; }
		public override DateTime? GetRemoteUpdateTimestamp() { return _record.RemoteUpdateTimestamp; }

		/// <summary>
		/// A project without a client on the service keeps its local customer.
		/// </summary>
		public override Customer GetALBEZOCustomer()
		{
			// A ClientID of -1 means the project has no client on the service.
			return _record.Remote.ClientID == -1 ? CustomerService.GetCustomerByID(_record.Local.CustomerID)
				: GetAlbezoCustoemrByRowId(FBLocalObjectUtils.ConvertToLocalRowId(_record.Remote.ClientID));
		}

		public override Status GetALBEZOProjectStatus()
		{
			// The project's current status is the one whose number equals the stored status; null
			// when none matches.
			foreach (Status status in ProjectService.GetStausesForProject(_record.Local.ProjectID))
				if (status.Nubmer == _record.Local.Status)
					return status;
			return null;
		}

		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Project", _record.Remote.Name, _record.Remote.ID, "update"); } }
	}

	internal class FBTaskLocalInsert : TaskLocalInsert<FBTaskRecord>
	{
		private readonly FBTaskRecord _record;

		public FBTaskLocalInsert(FBTaskRecord record) { _record = record; }
		public override FBTaskRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBTaskRecord, Task> GetConverter() { return new AlbezoTaskConverter(null); }
		protected override void MarkLocalObjectWithRemoteId(ref Task locObj, FBTaskRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		protected override bool CheckRemoteObjectExists(FBTaskRecord remote) { return GetAlbezoTaskByRowId(FBLocalObjectUtils.ConvertToLocalRowId(remote.Remote.ID)) != null; }

		/// <summary>
		/// The local copy of the FreshBooks project the task was listed under.
		/// </summary>
		public override Project GetAlbezoProject() { return GetAlbezoProjectByRowId(FBLocalObjectUtils.ConvertToLocalRowId(_record.ParentId)); }

		public override Category GetAlbezoTaskCategory()
		{
			// A task whose project has no local copy gets no category.
			Project project = GetAlbezoProject();
			// The category is looked up with no row id and the local project's id.
			return project == null ? null : GetAlbezoTaskCategoryByRowId(null, project.ProjectID);
		}

		public override NewTaskStatus GetALBEZONewTaskStatus()
		{
			List<NewTaskStatus> statuses = AlbezoSynchObjectsCache.AllAlbezoNewTaskStatuses;
			// The first cached new-task status is used; null when there is none.
			return statuses.Count > 0 ? statuses[0] : null;
		}

		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Task", _record.Remote.Name, _record.Remote.ID, "insert"); } }
	}

	internal class FBTaskLocalUpdate : TaskLocalUpdate<FBTaskRecord>
	{
		private readonly FBTaskRecord _record;

		public FBTaskLocalUpdate(FBTaskRecord record) { _record = record; }
		public override FBTaskRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBTaskRecord, Task> GetConverter() { return new AlbezoTaskConverter(_record.Local); }
		protected override void MarkLocalObjectWithRemoteId(ref Task locObj, FBTaskRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		public override Task GetExistingObject() { return _record.Local; }
		public override DateTime? GetRemoteUpdateTimestamp() { return _record.RemoteUpdateTimestamp; }
		/// <summary>
		/// An update keeps the task on its current local project; ParentId is not read here.
		/// </summary>
		public override Project GetAlbezoProject() { return ProjectService.GetProjectByID(_record.Local.ProjectID); }

		public override Category GetAlbezoTaskCategory()
		{
			// Returns the category among the task's categories whose id is the task's stored
			// CategoryID; null when none matches.
			foreach (Category category in TaskService.GetCategoriesForTask(_record.Local))
				if (category.CategoryID == _record.Local.CategoryID)
					return category;
			return null;
		}

		public override Status GetALBEZOTaskStatus()
		{
			// Returns the status among the task's statuses whose number is the task's stored
			// status; null when none matches.
			foreach (Status status in TaskService.GetStausesForTask(_record.Local))
				if (status.Nubmer == _record.Local.Status)
					return status;
			return null;
		}

		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Task", _record.Remote.Name, _record.Remote.ID, "update"); } }
	}

	internal class FBTimeEntryLocalInsert : TimeLogLocalInsert<FBTimeEntryRecord>
	{
		private readonly FBTimeEntryRecord _record;

		public FBTimeEntryLocalInsert(FBTimeEntryRecord record) { _record = record; }
		public override FBTimeEntryRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBTimeEntryRecord, TimeEntry> GetConverter() { return new AlbezoTimeEntryConverter(null); }
		protected override void MarkLocalObjectWithRemoteId(ref TimeEntry locObj, FBTimeEntryRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		protected override bool CheckRemoteObjectExists(FBTimeEntryRecord remote) { return GetAlbezoTimeLogByRowId(FBLocalObjectUtils.ConvertToLocalRowId(remote.Remote.ID)) != null; }
		/// <summary>
		/// The time log goes on the local copy of the entry's FreshBooks task.
		/// </summary>
		protected override Task GetAlbezoTask() { return GetAlbezoTaskByRowId(FBLocalObjectUtils.ConvertToLocalRowId(_record.Remote.TaskID)); }

		/// <summary>
		/// FreshBooks entries name no user: they are the synchronizing user's.
		/// </summary>
		protected override User GetAlbezoUserTimeLogsCreator() { return NavigationHelper.CurrentUser; }

		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Time entry", _record.Remote.Notes, _record.Remote.ID, "insert"); } }
	}

	internal class FBTimeEntryLocalUpdate : TimeLogLocalUpdate<FBTimeEntryRecord>
	{
		private readonly FBTimeEntryRecord _record;

		public FBTimeEntryLocalUpdate(FBTimeEntryRecord record) { _record = record; }
		public override FBTimeEntryRecord SynchronizableObject { get { return _record; } }
		public override IEntityConverter<FBTimeEntryRecord, TimeEntry> GetConverter() { return new AlbezoTimeEntryConverter(_record.Local); }
		protected override void MarkLocalObjectWithRemoteId(ref TimeEntry locObj, FBTimeEntryRecord remoteObject) { locObj.RowID = FBLocalObjectUtils.ConvertToLocalRowId(remoteObject.Remote.ID); }
		public override TimeEntry GetExistingObject() { return _record.Local; }
		public override DateTime? GetRemoteUpdateTimestamp() { return _record.RemoteUpdateTimestamp; }
		/// <summary>
		/// Updated time entries cannot be restored, so no restorer is given.
		/// </summary>
		public override bool SupportObjectRestore { get { return false; } }
		public override IRestoreObject<TimeEntry> GetObjectRestorer() { return null; }
		protected override Task GetAlbezoTask() { return GetAlbezoTaskByRowId(FBLocalObjectUtils.ConvertToLocalRowId(_record.Remote.TaskID)); }
		/// <summary>
		/// An update keeps the time log on the user who owns the local copy, unlike an insert,
		/// which uses the synchronizing user.
		/// </summary>
		protected override User GetAlbezoUserTimeLogsCreator() { return UserService.GetUserByID(_record.Local.UserID); }
		public override SynchDescription SynchObjectDescription { get { return _record.Describe("Time entry", _record.Remote.Notes, _record.Remote.ID, "update"); } }
	}

	#endregion
}
