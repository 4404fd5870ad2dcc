using System;
using System.Collections;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Plugins.Synchronization;
using FB = ALBEZO.Plugins.FreshBooksSynchronizer.API;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
	/// <summary>
	/// The changes of one run with FreshBooks. From FreshBooks: its clients, projects, the tasks of
	/// each project and the time entries of the period, each inserted locally or updated, then the
	/// local copies of records gone from the service deleted. To FreshBooks: the local customers,
	/// projects, tasks and (of the period) time entries changed since the last run.
	/// </summary>
	internal class FBSynchronizationPack : SynchronizationPack
	{
		private readonly FB.Adaptor _adaptor;
		private readonly SyncPeriod _period;

		public FBSynchronizationPack(FB.Adaptor adaptor, SyncPeriod period, DateTime albezoAnchor)
			: base(albezoAnchor)
		{
			_adaptor = adaptor;
			_period = period;
		}

		private bool InPeriod(TimeEntry entry)
		{
			return entry.EntryDate.Date >= _period.DateFrom.Date && entry.EntryDate.Date <= _period.DateTo.Date;
		}

		/// <summary>
		/// Each record as an insert or (its local copy found by row id) an update; the local copies
		/// (those that came from FreshBooks and are not deleted) of no record as deletes.
		/// </summary>
		private void AddRecords<TRecord, TFrom, TTo>(EntitySynchPack pack, EntitySynchPack deletes, IEnumerable<TRecord> records,
			Func<TFrom, int> id, List<TTo> locals, Func<TTo, bool> deletable)
			where TRecord : FBRecord<TFrom, TTo>, new()
			where TTo : SynchronizableEntity
		{
			Dictionary<int, bool> remoteIds = new Dictionary<int, bool>();
			foreach (TRecord record in records)
			{
				remoteIds[id(record.Remote)] = true;
				record.Anchor = SynchAnchor;
				TTo local = CommonSynchronizationHelpers.GetLocalObjectByRemote(FBLocalObjectUtils.ConvertToLocalRowId(id(record.Remote)), locals);
				pack.Add(local == null ? record.CreateInsertSynchObj() : record.CreateUpdateSynchObj(local));
			}
			foreach (TTo local in locals)
			{
				int fbId = FBLocalObjectUtils.GetFreshBooksId(local);
				if (fbId != -1 && !local.IsDeleted && !remoteIds.ContainsKey(fbId) && deletable(local))
					deletes.Insert(0, new TRecord().CreateDeleteSynchObj(local));
			}
		}

		private static IEnumerable<TRecord> Records<TRecord, TFrom, TTo>(IEnumerable remotes)
			where TRecord : FBRecord<TFrom, TTo>, new()
			where TTo : SynchronizableEntity
		{
			foreach (TFrom remote in remotes)
				yield return new TRecord { Remote = remote };
		}

		public override List<EntitySynchPack> BuildRemoteToLocalSynchPack()
		{
			EntitySynchPack clients = new EntitySynchPack("FreshBooks clients");
			EntitySynchPack projects = new EntitySynchPack("FreshBooks projects");
			EntitySynchPack tasks = new EntitySynchPack("FreshBooks tasks");
			EntitySynchPack timeEntries = new EntitySynchPack("FreshBooks time entries");
			EntitySynchPack deletes = new EntitySynchPack("Records deleted on FreshBooks");

			AddRecords<FBClientRecord, FB.Client, Customer>(clients, deletes, Records<FBClientRecord, FB.Client, Customer>(_adaptor.GetClients(null, null)), c => c.ID,
				AlbezoSynchObjectsCache.AllAlbezoCustomers, c => true);

			// A project without a client has no local customer to go under: only projects of clients.
			ArrayList fbProjects = _adaptor.GetProjects(-1);
			List<FBProjectRecord> projectRecords = new List<FBProjectRecord>();
			List<FBTaskRecord> taskRecords = new List<FBTaskRecord>();
			Dictionary<int, bool> listedTasks = new Dictionary<int, bool>();
			foreach (FB.Project fbProject in fbProjects)
			{
				if (fbProject.ClientID != -1 || CommonSynchronizationHelpers.GetAlbezoProjectByRowId(FBLocalObjectUtils.ConvertToLocalRowId(fbProject.ID)) != null)
					projectRecords.Add(new FBProjectRecord { Remote = fbProject });
				else
					SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("FreshBooks project '{0}' has no client: not taken", fbProject.Name), MessageLevel.Warning));
				// a task listed under several projects goes to the first one
				foreach (FB.Task fbTask in _adaptor.GetTasks(fbProject.ID))
				{
					if (listedTasks.ContainsKey(fbTask.ID))
						continue;
					listedTasks[fbTask.ID] = true;
					taskRecords.Add(new FBTaskRecord { Remote = fbTask, ParentId = fbProject.ID });
				}
			}
			AddRecords<FBProjectRecord, FB.Project, Project>(projects, deletes, projectRecords, p => p.ID, AlbezoSynchObjectsCache.AllAlbezoProjects, p => true);
			foreach (FB.Task fbTask in _adaptor.GetTasks(-1))
				listedTasks[fbTask.ID] = true;
			AddRecords<FBTaskRecord, FB.Task, Task>(tasks, deletes, taskRecords, t => t.ID, AlbezoSynchObjectsCache.AllAlbezoTasks,
				t => !listedTasks.ContainsKey(FBLocalObjectUtils.GetFreshBooksId(t)));

			AddRecords<FBTimeEntryRecord, FB.TimeEntry, TimeEntry>(timeEntries, deletes, Records<FBTimeEntryRecord, FB.TimeEntry, TimeEntry>(_adaptor.GetTimeEntries(-1, -1, _period.DateFrom, _period.DateTo)),
				t => t.ID, AlbezoSynchObjectsCache.AllAlbezoTimeLogs, InPeriod);

			return new List<EntitySynchPack> { clients, projects, tasks, timeEntries, deletes };
		}

		public override List<EntitySynchPack> BuildLocalToRemoteSynchPack(AlbezoSynchObjectsCache.ALBEZOChanges albezoChanges)
		{
			const SynchObjectChangeType changed = SynchObjectChangeType.Inserted | SynchObjectChangeType.Updated | SynchObjectChangeType.Deleted;
			EntitySynchPack customers = new EntitySynchPack("ALBEZO customers");
			foreach (Customer customer in albezoChanges.GetCustomers(changed))
				customers.Add(new FBClientRemoteSave(_adaptor, customer));
			EntitySynchPack projects = new EntitySynchPack("ALBEZO projects");
			foreach (Project project in albezoChanges.GetProjects(changed))
				projects.Add(new FBProjectRemoteSave(_adaptor, project));
			EntitySynchPack tasks = new EntitySynchPack("ALBEZO tasks");
			foreach (Task task in albezoChanges.GetTasks(changed))
				tasks.Add(new FBTaskRemoteSave(_adaptor, task));
			EntitySynchPack timeEntries = new EntitySynchPack("ALBEZO time entries");
			foreach (TimeEntry entry in albezoChanges.GetAllTimeLogs(changed))
				if (InPeriod(entry))
					timeEntries.Add(new FBTimeEntryRemoteSave(_adaptor, entry));
			return new List<EntitySynchPack> { customers, projects, tasks, timeEntries };
		}
	}
}
