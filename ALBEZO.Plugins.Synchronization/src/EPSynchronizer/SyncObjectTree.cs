using System;
using System.Collections.Generic;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.Adaptors;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Operations;
using System.Collections;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.DAO.DTOAdapters;
using System.Data;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	class SyncObjectTree
	{
		#region Fields
		EpAdaptor _epAdaptor;

		List<API.Customer> _allCustomers = new List<API.Customer>();
		List<API.Project> _allProjects = new List<API.Project>();
		List<API.Task> _allTask = new List<API.Task>();
		List<API.ProjectStatus> _allProjectStatuses = new List<API.ProjectStatus>();
		List<API.TaskStatus> _allTaskStatuses = new List<API.TaskStatus>();
		List<API.TaskType> _allTaskTypes = new List<API.TaskType>();
		List<API.Category> _allCategories = new List<API.Category>();
        List<API.TimeEntry> _allTimeEntries = new List<API.TimeEntry>();
		List<API.TaskAssignee> _allTaskAssignee = new List<API.TaskAssignee>();

		//* для каждой сущности создаем её копию (фильтрованную) для тех объектов которые отвечают
		//* определенным условиям. Будем исходить из того, что таск можно записать,
		//* если к нему привязаны Create Time Entry или View Only Tasks в его группах 
		//* (профилях, ролях - названия разные, но смысл один);
		//* для этого формируем DataSet тасков при помощи уже созданных представлений в EP
		//* Плюс логично считать, что если таск зааисан в проект во вью Create Time Entry то и
		//* соответственно проект соответствует этому требованию, тем более что если привязать таск в проекте, то неизбежно привяжется и проект
		List<API.Task> _tasksForLogging = new List<API.Task>();
		
		// исходим из предположения что у проекта может быть только один клиент
		List<API.Customer> _customers = new List<API.Customer>();
		Dictionary<int, List<API.Project>> _projects = new Dictionary<int, List<API.Project>>();
		Dictionary<int, List<API.Task>> _tasks = new Dictionary<int, List<API.Task>>();
		Dictionary<int, List<API.ProjectStatus>> _projectStatuses = new Dictionary<int, List<API.ProjectStatus>>();
		Dictionary<int, List<API.TaskStatus>> _taskStatuses = new Dictionary<int, List<API.TaskStatus>>();

		int _fakeEpCustomerID = -1;
		#endregion Fields

		#region Constructor
		public SyncObjectTree(EpAdaptor epAdaptor)
		{
			_epAdaptor = epAdaptor;
			// Every sync uses this fixed whole-year period, and AllAlbezoTimeEntriesForUser reads the
			// same shared value.
			API.BaseEntity.Period = new DatePeriod(new DateTime(2009, 1, 1), new DateTime(2009, 12, 31));
		}
		#endregion Constructor		

		#region Properties
		public EpAdaptor EPAdaptor
		{
			get { return _epAdaptor; }
		}

		public List<API.Project> AllProjects
		{
			get
			{
				return _allProjects;
			}
		}

	   
        public ArrayList AllAlbezoTimeEntriesForUser
        {
            get
            {
                return TimeEntryService.GetTimeEntryForSyncTasks(NavigationHelper.CurrentUser.UserId,
                    API.BaseEntity.Period.DateFrom, API.BaseEntity.Period.DateTo);
            }
        }

		public List<API.TimeEntry> AllTimeEntries
		{
			get
			{
				return _allTimeEntries;
			}
		}

		public List<API.Task> AllTasks
		{
			get 
			{
				return _allTask;
			}
		}

		public List<API.Category> AllCategories
		{
			get
			{
				return _allCategories;
			}
		}

		public List<API.Customer> Customers
		{
			get
			{
				return _customers;
			}
		}

		public Dictionary<int, List<API.Project>> Projects
		{
			get
			{
				return _projects;
			}
		}

		public Dictionary<int, List<API.Task>> Tasks
		{
			get
			{
				return _tasks;
			}
		}

		public Dictionary<int, List<API.ProjectStatus>> ProjectStatuses
		{
			get
			{
				return _projectStatuses;
			}
		}

		public List<API.ProjectStatus> AllProjectsStatuses 
		{
			get
			{
				return _allProjectStatuses;
			}
		}
		public List<API.TaskStatus> AllTasksStatuses
		{
			get
			{
				return _allTaskStatuses;
			}
		}
		public Dictionary<int, List<API.TaskStatus>> TaskStatuses
		{
			get
			{
				return _taskStatuses;
			}
		}

		#endregion Properties		
		
		// EP баг - если назначен проект на клиента который уже не существует в EP, то мы об этом не узнаем, т.к.
		// выборка проектов идет по customer_id, отфильтровывая неназначенные
		/// <summary>
		/// Если существует проект с не привязанным к нему клиентом
		/// </summary>
		/// <param name="epProjects"></param>
		/// <returns></returns>
		private bool ExistUnAssignedProjects(List<API.Project> epProjects)
		{
			foreach (API.Project pr in epProjects)
			{
				if (pr.CustomerID == null) 
					return true;
			}
			return false;
		}

		/// <summary>
		/// Заполняем наше дерево из синхронизируемых сущностей!. Максимально быстрым способом,
		/// проводим 3х уровневый поиск, в глубину!
		/// </summary>
		public void Fill()
		{
			// Полная выгрузка необходимых EP сущностей
			// Все проекты и все клиенты
			_allCustomers = _epAdaptor.GetCollection<API.Customer>();
			_allProjects = _epAdaptor.GetCollection<API.Project>();

			// Assignees are loaded before tasks because IsTaskAssignee filters the tasks against
			// this list.
			_allTaskAssignee = _epAdaptor.GetCollection<API.TaskAssignee>();
			// Получаем назначенные задачи
			_allTask = _epAdaptor.GetCollection<API.Task>().FindAll(IsTaskAssignee);
			_allProjectStatuses = _epAdaptor.GetCollection<API.ProjectStatus>();
			_allTaskStatuses = _epAdaptor.GetCollection<API.TaskStatus>();
			_allTaskTypes = _epAdaptor.GetCollection<API.TaskType>();
			_allCategories = _epAdaptor.GetCollection<API.Category>();
			_allTimeEntries = _epAdaptor.GetCollection<API.TimeEntry>();

			// Все задачи с разрешенными для записи таймлогов
			_tasksForLogging = GetAllTasksForTimeLoggingByProjects(_allProjects);

			// Projects without a customer get the placeholder customer id -1, so they still fall
			// under a customer. This assumes no real customer uses -1.
			if (ExistUnAssignedProjects(_allProjects))
			{
				API.Customer fakeCustomer = new API.Customer();
				fakeCustomer.ID = _fakeEpCustomerID;
				fakeCustomer.Name = "-no customer-";
				_allCustomers.Add(fakeCustomer);

				// Проектам без клиента назначаем псевдо-клиента
				_allProjects.ForEach( delegate (API.Project pr) { if (pr.CustomerID == null) pr.CustomerID = _fakeEpCustomerID; } );
			}

			// Получаем заказчика, проекты заказчика, и задачи его проектов
			// у нас три уровня вложенности, поэтому пройдемся по ним и профильтруем всё что надо.
			foreach (API.Customer customer in _allCustomers)
			{
				_customers.Add(customer);
				// Dictionary.Add throws on a repeated id, so customer ids, and project ids further
				// down, must be unique in the data that was read.
				_projects.Add(customer.ID, GetProjectsByCustomerID(customer.ID));
			}

			foreach (API.Project project in _allProjects)
			{
				_tasks.Add(project.ID, GetTasksByProjectID(project.ID));
			}
		}

		public bool CanAddedTimeLogForTask(API.Task task)
		{
			return CanAddedTimeLogForTask(task.ID);
		}

		public bool CanAddedTimeLogForTask(int taskID)
		{
			// This is a linear scan, so each check costs O(n) in the number of loggable tasks.
			return (_tasksForLogging.Exists( delegate (API.Task tmp) { return tmp.ID == taskID ;  } ));
		}

		// обходим группировку в синхронизатор, где отвергаются проекты, которые имеют тот же статус, что и системные настройки проекта
		// задачи этих проектов так же должны попадать в _TasksForLogging - через вызов представления просмотра ТАСКОВ из заведомо разрешенных проектов
		private List<API.Task> GetAllTasksForTimeLoggingByProjects(List<API.Project> projects)
		{
			List<API.Task> tasksForLogging = new List<API.Task>();
			foreach (API.Project project in projects)
			{
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("ForCreateTimeEntryTaskList_ProjectID", project.ID);
                // The view is queried once per project, so Fill makes as many server round trips
                // as there are projects, each filtered by the current EP user.
                parameters.Add("ForCreateTimeEntryTaskList_UserID", API.BaseEntity.EpUser.ID);
				parameters.Add("ForCreateTimeEntryTaskList", true);

				DataSet ds = _epAdaptor.SelectFromView("TaskNamesListForTimeLogger", parameters);
				// A result with no tables adds nothing for that project. A task id missing from
				// the assigned tasks is skipped.
				if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
					{
						// The cast assumes the column holds a boxed int; a DBNull or any other
						// type throws.
						API.Task foundTask = AllTasks.Find(delegate (API.Task tmp) {return tmp.ID == (int)row["Task_TaskID"];});
						if (foundTask != null)
							tasksForLogging.Add(foundTask);
					}
				}
			}
			return tasksForLogging;
		}


		#region Private functions

		private List<API.Task> GetTasksByProjectID(int prID)
		{
			List<API.Task> result = _allTask.FindAll(delegate(API.Task task) { return task.ProjectID == prID; });
			return result;
		}

		private List<API.Project> GetProjectsByCustomerID(int customerID)
		{
			return _allProjects.FindAll(delegate(API.Project project)
							{
								// The null branch only matters if the placeholder step did not
								// run; after Fill, projects without a customer already hold -1.
								return (project.CustomerID == customerID || 
									(customerID == _fakeEpCustomerID && project.CustomerID == null));
							});
		}

		private API.Project GetAssignProjectByTaskID(int taskID)
		{
			int prID = -1;
			foreach (API.Task t in _allTask)
			{
				// If several tasks have the same id, the last one wins, and -1 means not found.
				if (t.ID == taskID)
					prID = t.ProjectID;				
			}

			if (prID != -1)
				return _allProjects.Find(delegate(API.Project project) { return project.ID == prID; });
			else
				return null;
		}

		private API.Customer GetAssignCustomerByProject(API.Project project)
		{
			return _allCustomers.Find(delegate(API.Customer customer) { return customer.ID == project.CustomerID; });

		}

		private bool IsTaskAssignee(API.Task task)
		{
			return (_allTaskAssignee.Find(delegate(API.TaskAssignee taskAssignee) { return taskAssignee.TaskID == task.ID; }) != null);
		}

		#endregion Private functions

		#region Public functions
		public API.Customer GetCustomerByID(int epCustomerID)
		{
			// This looks only at Customers, which Fill populates; it returns null before Fill or
			// for an unknown id.
			return Customers.Find(delegate(API.Customer customer) { return customer.ID == epCustomerID; });
		}

		public API.Project GetProjectByID(int epProjectID)
		{
			return AllProjects.Find(delegate(API.Project project) { return project.ID == epProjectID; });
		}

		#endregion Public functions
	}
}
