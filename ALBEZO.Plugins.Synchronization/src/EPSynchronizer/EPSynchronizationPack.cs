/*
 * Builds the ordered lists of entity packs that synchronize EP data with local ALBEZO data in both
 * directions. BuildRemoteToLocalSynchPack loads the EP data once into a SyncObjectTree. For each
 * entity type it then matches EP items to local ones by converted row id and queues an insert or
 * an update. Tasks also get billing that is resolved from the task, then its project, then the
 * customer or the current EP user. BuildLocalToRemoteSynchPack passes that same tree to each
 * outgoing time log, and only BuildRemoteToLocalSynchPack sets it, so that method must run first
 * on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.Adaptors;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	// Ищем сущности для синхронизации.
	// Для каждой сушности создаем коллекцию LocalSynchObject
	// Добавляем её в пакет (EntitySynchPack)
	// Возвращаем список пакетов для синхронизации

	internal class EPSynchronizationPack : SynchronizationPack
	{
		readonly EpAdaptor _epAdaptor;
		/// <summary>
		/// Stays null until BuildRemoteToLocalSynchPack runs, and each call replaces it with a
		/// freshly filled tree. AddBillingInfo, GetTaskParentsSynchPack and
		/// BuildLocalToRemoteSynchPack all read it.
		/// </summary>
		private SyncObjectTree _synchObjectsTree;
		
		public EPSynchronizationPack(EpAdaptor epAdaptor, DateTime albezoAnchor) : base(albezoAnchor)
		{
			this._epAdaptor = epAdaptor;
		}
		
		public override List<EntitySynchPack> BuildRemoteToLocalSynchPack()
		{
            SynchronizationContext.Logger.WriteLogLine();
            SynchronizationContext.Logger.WriteLog(new LogItem("--------- Build remote SynchPack ---------", MessageLevel.None));
            SynchronizationContext.Logger.WriteLogLine();

            SynchronizationContext.Logger.WriteLog(new LogItem("Get data from EP - ", MessageLevel.None));
			// A new tree is built on every call, so EP data is fully reloaded each time and
			// nothing from an earlier run is reused.
			_synchObjectsTree = new SyncObjectTree(_epAdaptor);
			_synchObjectsTree.Fill();
			SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

			List<EntitySynchPack> packs = new List<EntitySynchPack>();

            
            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add categories synchPack - ", MessageLevel.None));
			packs.Add(GetSynshPack<API.Category, NewCategory>(
				_synchObjectsTree.AllCategories, AlbezoSynchObjectsCache.AllAlbezoCategoriesCollection, "Categories"));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add NewProjectStatus synchPack - ", MessageLevel.None));
            packs.Add(GetSynshPack<API.ProjectStatus, NewProjectStatus>(
				_synchObjectsTree.AllProjectsStatuses, AlbezoSynchObjectsCache.AllAlbezoNewProjectStatuses, "NewProjectStatuses"));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add NewTaskStatus synchPack - ", MessageLevel.None));
            packs.Add(GetSynshPack<API.TaskStatus, NewTaskStatus>(
				_synchObjectsTree.AllTasksStatuses, AlbezoSynchObjectsCache.AllAlbezoNewTaskStatuses, "NewTaskStatus"));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add Customers synchPack - ", MessageLevel.None));
            packs.Add(GetSynshPack<API.Customer, ALBEZO.BusinessLogic.Entities.Customer>(
				_synchObjectsTree.Customers, AlbezoSynchObjectsCache.AllAlbezoCustomers, "Customers"));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add Project synchPack - ", MessageLevel.None));
            packs.Add(GetSynshPack<API.Project, ALBEZO.BusinessLogic.Entities.Project>(
				_synchObjectsTree.AllProjects, AlbezoSynchObjectsCache.AllAlbezoProjects, "Projects"));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add Tasks synchPack - ", MessageLevel.None));
			// The tasks pack is kept in a local variable so that billing can be attached to each
			// task object before the pack joins the list.
			EntitySynchPack newTasksPack = GetSynshPack<API.Task, ALBEZO.BusinessLogic.Entities.Task>(
				_synchObjectsTree.AllTasks, AlbezoSynchObjectsCache.AllAlbezoTasks, "Tasks");
			// This relies on every item in the pack being a LocalSynchObject<API.Task, Task>,
			// which GetSynshPack produces for this type pair.
			AddBillingInfo(newTasksPack);
			packs.Add(newTasksPack);
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add TaskParents synchPack - ", MessageLevel.None));
			//! EP баг:  т.к. у таблицы tasks нет поля checksum, которое можно было бы изменить на любой сущности к которой привязан задача и получить обновлят сей таски, то пос скольку tasks.Parent_Task_ID  может меняться, нужно каждый раз полностью обновлять паренты
			packs.Add(GetTaskParentsSynchPack());
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

            SynchronizationContext.Logger.WriteLog(new LogItem("Create and add Timelogs synchPack - ", MessageLevel.None));
            packs.Add(GetSynshPack<API.TimeEntry, ALBEZO.BusinessLogic.Entities.TimeEntry>(
                _synchObjectsTree.AllTimeEntries, AlbezoSynchObjectsCache.AllTimeLogsForCurrentUser, "Time logs"));
            SynchronizationContext.Logger.WriteLogLine(new LogItem("OK", MessageLevel.None));

			return packs;
		}

		// Типизированный общий метод
		static EntitySynchPack GetSynshPack<EPType, AlbezoType>(List<EPType> epCollection,
			List<AlbezoType> albezoCollection, string packDescription) 
			where EPType : IRemoteSynchronizableEntity, IEPEntity
			where AlbezoType:SynchronizableEntity
		{

			// For each EP entity, this looks for a local entity whose row id equals the EP ID
			// passed through ConvertToLocalRowId. With no match it queues an insert, and with a
			// match it queues an update built against that local entity. Local entities that have
			// no EP counterpart are not touched here. An empty EP list gives an empty pack and
			// logs "0 item for insert, 0 for update;".
			EntitySynchPack synchPack = new EntitySynchPack(packDescription);
            int addCounter = 0;
            int updateCounter = 0;
			foreach (EPType epEnt in epCollection)
			{
				AlbezoType albezoEnt =
					LocalSynchObject<EPType, AlbezoType>.GetLocalObjectByRemote(
					EPLocalObjectUtils.ConvertToLocalRowId(epEnt.ID), albezoCollection);
				
				if (albezoEnt == null)
				{
					synchPack.Add (epEnt.CreateInsertSynchObj()); 
                    addCounter++;
				}
				else
				{
                    synchPack.Add(epEnt.CreateUpdateSynchObj(albezoEnt));
                    updateCounter++;
				}
			}

            SynchronizationContext.Logger.WriteLog(new LogItem(string.Format("{0} item for insert, {1} for update;", addCounter, updateCounter), MessageLevel.None));
			return synchPack;
		}

		private void AddBillingInfo(EntitySynchPack tasksPack)
		{
			// The foreach casts each pack item to this type, so any other item type would throw
			// InvalidCastException.
			foreach (LocalSynchObject<API.Task, BusinessLogic.Entities.Task> task in tasksPack)
			{
				API.Task epTask = task.SynchronizableObject;
				API.Project epProject = _synchObjectsTree.GetProjectByID(epTask.ProjectID);
				// A null CustomerID becomes 0 through GetValueOrDefault. Fill gives customerless
				// projects the pseudo-customer ID -1, so this lookup normally finds that
				// pseudo-customer.
				API.Customer epCustomer = _synchObjectsTree.GetCustomerByID(epProject.CustomerID.GetValueOrDefault());
				((ILocalBilling)task).LocalBilling = GetAlbezoBilling(epCustomer, epProject, epTask);
			}
		}

		/// <summary>
		/// Billing resolves from task to project to customer or user. A task set to use project
		/// settings takes the project's rule, and that can defer to the customer's or the current
		/// user's hourly rate. Any type not listed keeps a default AlbezoBilling.
		/// </summary>
		private static AlbezoBilling GetAlbezoBilling(API.Customer epCustomer, API.Project epProject, API.Task epTask)
		{
			AlbezoBilling albezoBilling = new AlbezoBilling();
			// Example: HourlyRate with BillingAmount 50 gives Rate 50, Amount null and type
			// Hourly. FixedCost with 200 gives Amount 200.0 as a double, Rate null and type Task.
			// A missing BillingAmount becomes 0 in both cases.
			switch (epTask.BillingType)
			{
				case TaskBillingType.NotBillable:
					break;
				case TaskBillingType.HourlyRate:
					albezoBilling.Amount = null;
					albezoBilling.Rate = epTask.BillingAmount.GetValueOrDefault(0m);
					albezoBilling.RateType = AlbezoChargeType.Hourly;
					break;
				case TaskBillingType.FixedCost:
					albezoBilling.Amount = Convert.ToDouble(epTask.BillingAmount.GetValueOrDefault(0m));
					albezoBilling.Rate = null;
					albezoBilling.RateType = AlbezoChargeType.Task;
					break;
				case TaskBillingType.ProjectBillingSettings:
					// This replaces the default object completely, so the project's rule decides
					// everything, including a further step to the customer or the user.
					albezoBilling = GetAlbezoBilling(epCustomer, epProject);
					break;
			}
			return albezoBilling;
		}

		private static AlbezoBilling GetAlbezoBilling(API.Customer epCustomer, API.Project epProject)
		{
			AlbezoBilling albezoBilling = new AlbezoBilling();
			// A project billing type that no case matches leaves the default AlbezoBilling. A
			// missing project BillingAmount becomes 0, as it does for tasks.
			switch (epProject.BillingType)
			{
				case ProjectBillingType.ProjectFixedCost:
					albezoBilling.Amount = Convert.ToDouble(epProject.BillingAmount.GetValueOrDefault(0m));
					albezoBilling.Rate = null;
					albezoBilling.RateType = AlbezoChargeType.Task;
					break;
				case ProjectBillingType.ProjectHourlyRate:
					albezoBilling.Amount = null;
					albezoBilling.Rate = epProject.BillingAmount.GetValueOrDefault(0m);
					albezoBilling.RateType = AlbezoChargeType.Hourly;
					break;
				case ProjectBillingType.CustomerHourlyRate:
					albezoBilling = GetAlbezoBilling(epCustomer);
					break;
				case ProjectBillingType.ResourceHourlyRate:
					// The resource rate is taken from the shared API.BaseEntity.EpUser, the
					// current EP user, and not from whoever is assigned to the task.
					albezoBilling = GetAlbezoBilling(API.BaseEntity.EpUser);
					break;
			}
			return albezoBilling;
		}

		private static AlbezoBilling GetAlbezoBilling(API.Customer epCustomer)
		{
			AlbezoBilling albezoBilling = new AlbezoBilling(AlbezoChargeType.Hourly, epCustomer.HourlyRate, null);
			return albezoBilling;
		}

		private static AlbezoBilling GetAlbezoBilling(API.User epUser)
		{
			// The user's rate is tagged AlbezoChargeType.User, while a customer's rate is tagged
			// Hourly, so the two sources stay distinguishable locally.
			AlbezoBilling albezoBilling = new AlbezoBilling(AlbezoChargeType.User, epUser.HourlyRate, null);
			return albezoBilling;
		}

		private EntitySynchPack GetTaskParentsSynchPack()
		{
			EntitySynchPack synchPack = new EntitySynchPack("Tasks parents");
			foreach (API.Task epTask in _synchObjectsTree.AllTasks)
			{
				// The local task is looked up by row id through GetAlbezoTaskByRowId rather than
				// in the cached list. EP tasks without a local match at build time are left out of
				// this pack.
				BusinessLogic.Entities.Task albezoTask = LocalSynchObject<API.Task, BusinessLogic.Entities.Task>.GetAlbezoTaskByRowId(
					EPLocalObjectUtils.ConvertToLocalRowId(epTask.ID));
				if (albezoTask != null)
				{
					synchPack.Add(new EPTaskParentLocalUpdate(epTask, albezoTask));
				}
			}
			return synchPack;
		}

		public override List<EntitySynchPack> BuildLocalToRemoteSynchPack(AlbezoSynchObjectsCache.ALBEZOChanges albezoChanges)
		{
            SynchronizationContext.Logger.WriteLogLine();
            SynchronizationContext.Logger.WriteLog(new LogItem("--------- Build local SynchPack ---------", MessageLevel.None));
            SynchronizationContext.Logger.WriteLogLine();

			List<EntitySynchPack> packs = new List<EntitySynchPack>();
			// Only locally inserted time logs for the current user are sent to EP. Updated or
			// deleted local entries get no pack here.
			EntitySynchPack timelogsPack = new EntitySynchPack("Time logs");
			// Each insert receives the EP tree so it can work against the data that was loaded
			// during the remote build.
			albezoChanges.GetTimeLogsForCurrentUser(SynchObjectChangeType.Inserted).ForEach(delegate(ALBEZO.BusinessLogic.Entities.TimeEntry albezoTimeEntry) 
								{ timelogsPack.Add(new EPTimeLogRemoteInsert(albezoTimeEntry, _synchObjectsTree)); });
			packs.Add(timelogsPack);

			return packs;
		}
	}
}
