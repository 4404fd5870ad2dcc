// Stand-in for the EP service (the common operations API, IAPICommonOperationService) that the EP
// synchronization of 016/019 talks to: SOAP 1.1 over HTTP (WCF basicHttpBinding) on one local
// address. It keeps accounts (login and password) and rows of the entities the client reads and
// writes (Customer, Project, ProjectMember, ProjectStatus, Category, TaskType, TaskStatus, Task,
// TaskAssignee, TimeEntry, User), each row a set of "Entity_Field" values with the key
// "Entity_EntityID". Login opens a session (a cookie); SelectEntities answers the rows that pass
// the filters "b_Entity_Field_{Equal|Like|GreaterOrEqual|LessOrEqual}" (a filter on another entity
// holds when a row of it that passes is linked to the row by an id field), SelectFromView answers
// the view TaskNamesListForTimeLogger (the tasks of a project that a user is assigned to), Insert,
// Update and Delete change the rows. The rows are kept in memory and, given a folder, in its file
// entities.xml (read at start, one element per row named by its entity, one attribute per field),
// so that two databases synchronize through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace EPService
{
	[ServiceContract(Name = "IAPICommonOperationService", Namespace = "https://RenmeVio.Framework.SharedServices/CommonOperations")]
	public interface IAPICommonOperationService
	{
		[OperationContract]
		bool Login(string username, string password, bool isPersistent);

		[OperationContract]
		EPDataTable SelectEntities(string rootEntity, Dictionary<string, object> parameters);

		[OperationContract]
		EPDataTable SelectFromView(string viewClassName, Dictionary<string, object> parameters);

		[OperationContract]
		int Insert(string entity, Dictionary<string, object> parameters);

		[OperationContract]
		int Delete(string entity, Dictionary<string, object> parameters);

		[OperationContract]
		int Update(string entity, Dictionary<string, object> parameters);
	}

	/// <summary>The rows of an answer, each row its "Entity_Field" values.</summary>
	[DataContract(Name = "EPDataTable", Namespace = "http://schemas.datacontract.org/2004/07/RenmeVio.Framework.SharedServices.DataContracts")]
	public class EPDataTable
	{
		[DataMember]
		public Dictionary<string, object>[] Rows { get; set; }
	}

	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = false)]
	public class APICommonOperationService : IAPICommonOperationService
	{
		private const string SessionCookie = "EPSession";

		/// <summary>The fields of each entity, as the client reads them, with their types.</summary>
		public static readonly Dictionary<string, Dictionary<string, Type>> Entities = new Dictionary<string, Dictionary<string, Type>>
		{
			{ "User", Fields("UserID", typeof(int), "Login", typeof(string), "Password", typeof(string), "HourlyRate", typeof(decimal)) },
			{ "Customer", Fields("CustomerID", typeof(int), "Name", typeof(string), "Enabled", typeof(bool), "Description", typeof(string),
				"Address1", typeof(string), "Address2", typeof(string), "City", typeof(string), "State", typeof(string), "Country", typeof(string),
				"PostalCode", typeof(string), "Phone1", typeof(string), "Phone2", typeof(string), "Fax", typeof(string), "HourlyRate", typeof(decimal)) },
			{ "Project", Fields("ProjectID", typeof(int), "Name", typeof(string), "Description", typeof(string), "Progress", typeof(int),
				"CreationDate", typeof(DateTime), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ActCompletionDate", typeof(DateTime),
				"EstimatedHours", typeof(decimal), "Members", typeof(string), "Managers", typeof(string), "BillingType", typeof(int),
				"BillingAmount", typeof(decimal), "ProjectStatusID", typeof(int), "PriorityID", typeof(int), "CustomerID", typeof(int), "CreatorID", typeof(int)) },
			{ "ProjectMember", Fields("ProjectMemberID", typeof(int), "ProjectID", typeof(int), "UserID", typeof(int)) },
			{ "ProjectStatus", Fields("ProjectStatusID", typeof(int), "Name", typeof(string), "InternalProjectStatusID", typeof(int), "TreatAsCompleted", typeof(bool)) },
			{ "Category", Fields("CategoryID", typeof(int), "Name", typeof(string)) },
			{ "TaskType", Fields("TaskTypeID", typeof(int), "Name", typeof(string)) },
			{ "TaskStatus", Fields("TaskStatusID", typeof(int), "Name", typeof(string), "InternalTaskStatusID", typeof(int), "TreatAsCompleted", typeof(bool), "TaskTypeID", typeof(int)) },
			{ "Task", Fields("TaskID", typeof(int), "Name", typeof(string), "Description", typeof(string), "ParentID", typeof(int), "Progress", typeof(int),
				"ActualCompletionDate", typeof(DateTime), "CreationDate", typeof(DateTime), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime),
				"Duration", typeof(int), "EstimatedHours", typeof(decimal), "BaseEstimatedHours", typeof(decimal), "FixedDate", typeof(DateTime),
				"BillingType", typeof(int), "BillingAmount", typeof(decimal), "Cost", typeof(decimal), "IsMilestone", typeof(bool), "HasChild", typeof(int),
				"ProjectID", typeof(int), "CategoryID", typeof(int), "TaskTypeID", typeof(int), "TaskStatusID", typeof(int), "PriorityID", typeof(int),
				"CreatorID", typeof(int), "IssueTypeID", typeof(int)) },
			{ "TaskAssignee", Fields("TaskAssigneeID", typeof(int), "TaskID", typeof(int), "ProjectMemberID", typeof(int)) },
			{ "TimeEntry", Fields("TimeEntryID", typeof(int), "EntryDate", typeof(DateTime), "Description", typeof(string), "Billable", typeof(bool),
				"Duration", typeof(decimal), "TaskID", typeof(int), "UserID", typeof(int)) },
		};

		private readonly Dictionary<string, List<Dictionary<string, object>>> m_rows = new Dictionary<string, List<Dictionary<string, object>>>();
		private readonly Dictionary<string, int> m_sessions = new Dictionary<string, int>();
		private readonly string m_file;

		/// <summary>A null folder keeps the rows in memory only.</summary>
		public APICommonOperationService(string folder)
		{
			foreach (string entity in Entities.Keys)
				m_rows[entity] = new List<Dictionary<string, object>>();
			if (folder == null)
				return;
			Directory.CreateDirectory(folder);
			m_file = Path.Combine(folder, "entities.xml");
			if (!File.Exists(m_file))
				return;
			foreach (XElement element in XDocument.Load(m_file).Root.Elements())
			{
				Dictionary<string, object> row = new Dictionary<string, object>();
				foreach (XAttribute attribute in element.Attributes())
					row[element.Name.LocalName + "_" + attribute.Name.LocalName] = Parse(Entities[element.Name.LocalName][attribute.Name.LocalName], attribute.Value);
				m_rows[element.Name.LocalName].Add(row);
			}
		}

		/// <summary>Adds an account; its id is the User row's id.</summary>
		public int AddUser(string login, string password)
		{
			Dictionary<string, object> user = m_rows["User"].FirstOrDefault(r => string.Equals((string)r["User_Login"], login, StringComparison.OrdinalIgnoreCase));
			if (user != null)
				return (int)user["User_UserID"];
			return Insert(null, "User", new Dictionary<string, object> { { "User_Login", login }, { "User_Password", password } });
		}

		public bool Login(string username, string password, bool isPersistent)
		{
			Dictionary<string, object> user = m_rows["User"].FirstOrDefault(r => string.Equals((string)r["User_Login"], username, StringComparison.OrdinalIgnoreCase)
				&& (string)r["User_Password"] == (password ?? string.Empty));
			if (user == null)
				return false;
			string session = Guid.NewGuid().ToString("N");
			m_sessions[session] = (int)user["User_UserID"];
			HttpResponseMessageProperty response = new HttpResponseMessageProperty();
			response.Headers[HttpResponseHeader.SetCookie] = SessionCookie + "=" + session + "; path=/";
			OperationContext.Current.OutgoingMessageProperties[HttpResponseMessageProperty.Name] = response;
			return true;
		}

		public EPDataTable SelectEntities(string rootEntity, Dictionary<string, object> parameters)
		{
			CheckSession();
			Dictionary<string, Type> fields = EntityFields(rootEntity);
			List<Dictionary<string, object>> rows = m_rows[rootEntity].Where(r => Passes(rootEntity, r, parameters)).ToList();
			return new EPDataTable { Rows = rows.Select(r => fields.Keys.ToDictionary(f => rootEntity + "_" + f, f => Value(r, rootEntity + "_" + f))).ToArray() };
		}

		/// <summary>
		/// TaskNamesListForTimeLogger: the tasks (Task_TaskID, Task_Name) of the project
		/// ForCreateTimeEntryTaskList_ProjectID that the user ForCreateTimeEntryTaskList_UserID is
		/// assigned to through a project membership.
		/// </summary>
		public EPDataTable SelectFromView(string viewClassName, Dictionary<string, object> parameters)
		{
			CheckSession();
			if (viewClassName != "TaskNamesListForTimeLogger")
				throw new FaultException("No view " + viewClassName);
			int projectId = Convert.ToInt32(parameters["ForCreateTimeEntryTaskList_ProjectID"]);
			int userId = Convert.ToInt32(parameters["ForCreateTimeEntryTaskList_UserID"]);
			IEnumerable<object> members = m_rows["ProjectMember"].Where(m => Equals(m["ProjectMember_UserID"], userId) && Equals(m["ProjectMember_ProjectID"], projectId))
				.Select(m => m["ProjectMember_ProjectMemberID"]);
			IEnumerable<object> tasks = m_rows["TaskAssignee"].Where(a => members.Contains(a["TaskAssignee_ProjectMemberID"])).Select(a => a["TaskAssignee_TaskID"]);
			return new EPDataTable
			{
				Rows = m_rows["Task"].Where(t => Equals(t["Task_ProjectID"], projectId) && tasks.Contains(t["Task_TaskID"]))
					.Select(t => new Dictionary<string, object> { { "Task_TaskID", t["Task_TaskID"] }, { "Task_Name", Value(t, "Task_Name") } }).ToArray()
			};
		}

		public int Insert(string entity, Dictionary<string, object> parameters)
		{
			CheckSession();
			return Insert(m_file, entity, parameters);
		}

		public int Update(string entity, Dictionary<string, object> parameters)
		{
			CheckSession();
			Dictionary<string, object> row = Find(entity, parameters);
			if (row == null)
				return 0;
			foreach (KeyValuePair<string, object> parameter in parameters)
				row[parameter.Key] = parameter.Value;
			Save();
			return 1;
		}

		public int Delete(string entity, Dictionary<string, object> parameters)
		{
			CheckSession();
			Dictionary<string, object> row = Find(entity, parameters);
			if (row == null)
				return 0;
			m_rows[entity].Remove(row);
			Save();
			return 1;
		}

		private int Insert(string file, string entity, Dictionary<string, object> parameters)
		{
			EntityFields(entity);
			string key = entity + "_" + entity + "ID";
			int id = m_rows[entity].Select(r => (int)r[key]).DefaultIfEmpty(0).Max() + 1;
			Dictionary<string, object> row = new Dictionary<string, object>(parameters);
			row[key] = id;
			m_rows[entity].Add(row);
			if (file != null)
				Save();
			return id;
		}

		private Dictionary<string, object> Find(string entity, Dictionary<string, object> parameters)
		{
			EntityFields(entity);
			string key = entity + "_" + entity + "ID";
			object id;
			if (!parameters.TryGetValue(key, out id))
				throw new FaultException("No " + key);
			return m_rows[entity].FirstOrDefault(r => Equals(r[key], Convert.ToInt32(id)));
		}

		private static Dictionary<string, Type> EntityFields(string entity)
		{
			Dictionary<string, Type> fields;
			if (entity == null || !Entities.TryGetValue(entity, out fields))
				throw new FaultException("No entity " + entity);
			return fields;
		}

		/// <summary>Calls other than Login need the session cookie that Login gave.</summary>
		private void CheckSession()
		{
			object property;
			if (OperationContext.Current.IncomingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out property))
			{
				string cookies = ((HttpRequestMessageProperty)property).Headers[HttpRequestHeader.Cookie] ?? string.Empty;
				foreach (string cookie in cookies.Split(';'))
				{
					string[] pair = cookie.Trim().Split(new[] { '=' }, 2);
					if (pair.Length == 2 && pair[0] == SessionCookie && m_sessions.ContainsKey(pair[1]))
						return;
				}
			}
			throw new FaultException("Not logged in");
		}

		/// <summary>
		/// True when the row passes every filter "b_Entity_Field_Operator" of the parameters. A
		/// filter on another entity holds when one of its rows passes it and is linked to the row:
		/// the row holds that row's id ("Root_OtherID") or that row holds the row's id ("Other_RootID").
		/// </summary>
		private bool Passes(string rootEntity, Dictionary<string, object> row, Dictionary<string, object> parameters)
		{
			foreach (KeyValuePair<string, object> parameter in parameters ?? new Dictionary<string, object>())
			{
				Match filter = Regex.Match(parameter.Key, "^b_([A-Za-z]+)_([A-Za-z]+)_(Equal|Like|GreaterOrEqual|LessOrEqual)$");
				if (!filter.Success)
					continue;
				string entity = filter.Groups[1].Value;
				string field = entity + "_" + filter.Groups[2].Value;
				string op = filter.Groups[3].Value;
				if (entity == rootEntity)
				{
					if (!Compare(Value(row, field), op, parameter.Value))
						return false;
					continue;
				}
				EntityFields(entity);
				string otherKey = entity + "_" + entity + "ID";
				string rootKey = rootEntity + "_" + rootEntity + "ID";
				string otherInRoot = rootEntity + "_" + entity + "ID";
				string rootInOther = entity + "_" + rootEntity + "ID";
				if (!m_rows[entity].Any(other => Compare(Value(other, field), op, parameter.Value)
					&& ((row.ContainsKey(otherInRoot) && Equals(row[otherInRoot], other[otherKey]))
						|| (other.ContainsKey(rootInOther) && Equals(other[rootInOther], row[rootKey])))))
					return false;
			}
			return true;
		}

		private static bool Compare(object value, string op, object filter)
		{
			if (value == null || filter == null)
				return value == null && filter == null && op != "Like";
			switch (op)
			{
				case "Equal":
					return Comparer<object>.Default.Compare(Convert.ChangeType(filter, value.GetType(), CultureInfo.InvariantCulture), value) == 0;
				case "GreaterOrEqual":
					return Comparer<object>.Default.Compare(value, Convert.ChangeType(filter, value.GetType(), CultureInfo.InvariantCulture)) >= 0;
				case "LessOrEqual":
					return Comparer<object>.Default.Compare(value, Convert.ChangeType(filter, value.GetType(), CultureInfo.InvariantCulture)) <= 0;
				default:
					string pattern = "^" + Regex.Escape(Convert.ToString(filter, CultureInfo.InvariantCulture)).Replace("%", ".*").Replace("_", ".") + "$";
					return Regex.IsMatch(Convert.ToString(value, CultureInfo.InvariantCulture), pattern, RegexOptions.IgnoreCase);
			}
		}

		private static object Value(Dictionary<string, object> row, string field)
		{
			object value;
			return row.TryGetValue(field, out value) ? value : null;
		}

		private static object Parse(Type type, string text)
		{
			return type == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.InvariantCulture) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private void Save()
		{
			if (m_file == null)
				return;
			XElement root = new XElement("Entities");
			foreach (KeyValuePair<string, List<Dictionary<string, object>>> entity in m_rows)
			{
				foreach (Dictionary<string, object> row in entity.Value)
				{
					XElement element = new XElement(entity.Key);
					foreach (KeyValuePair<string, object> value in row)
					{
						if (value.Value != null && value.Key.StartsWith(entity.Key + "_"))
							element.SetAttributeValue(value.Key.Substring(entity.Key.Length + 1), value.Value is DateTime
								? ((DateTime)value.Value).ToString("s", CultureInfo.InvariantCulture) : Convert.ToString(value.Value, CultureInfo.InvariantCulture));
					}
					root.Add(element);
				}
			}
			root.Save(m_file);
		}

		private static Dictionary<string, Type> Fields(params object[] namesAndTypes)
		{
			Dictionary<string, Type> fields = new Dictionary<string, Type>();
			for (int i = 0; i < namesAndTypes.Length; i += 2)
				fields.Add((string)namesAndTypes[i], (Type)namesAndTypes[i + 1]);
			return fields;
		}
	}

	/// <summary>The service hosted on 127.0.0.1; port 0 takes a free port.</summary>
	public class EPServer
	{
		private readonly ServiceHost m_host;

		public EPServer(int port, string folder)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = string.Format("http://127.0.0.1:{0}/Services/APICommonOperationService.svc", port);
			Service = new APICommonOperationService(folder);
			m_host = new ServiceHost(Service, new Uri(Url));
			BasicHttpBinding binding = new BasicHttpBinding();
			binding.MaxReceivedMessageSize = int.MaxValue;
			binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
			binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
			m_host.AddServiceEndpoint(typeof(IAPICommonOperationService), binding, string.Empty);
		}

		public string Url { get; private set; }

		public APICommonOperationService Service { get; private set; }

		/// <summary>
		/// Opened on a thread of its own: Mono's ServiceHost.Open leaves an ambient transaction
		/// on the thread that opens it.
		/// </summary>
		public void Start()
		{
			Thread opener = new Thread(m_host.Open);
			opener.Start();
			opener.Join();
		}

		public void Stop()
		{
			m_host.Close();
		}

		/// <summary>Arguments: port (default 8092), folder (default "ep"), then accounts as login:password.</summary>
		public static void Main(string[] args)
		{
			EPServer server = new EPServer(args.Length > 0 ? int.Parse(args[0]) : 8092, args.Length > 1 ? args[1] : "ep");
			for (int i = 2; i < args.Length; i++)
			{
				string[] account = args[i].Split(new[] { ':' }, 2);
				server.Service.AddUser(account[0], account.Length > 1 ? account[1] : string.Empty);
			}
			server.Start();
			Console.WriteLine("EP service on {0}", server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
