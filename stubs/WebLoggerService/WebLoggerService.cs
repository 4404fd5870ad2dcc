// Stand-in for the WebLogger sync service (ISyncService, the contract of ALBEZOWebLogger.SyncService.Contract) that ALBEZO.Plugins.Synchronization synchronizes
// the local database with: SOAP 1.1 over HTTP (WCF basicHttpBinding) on one local address. It
// keeps accounts (alias and password) and, per account, the last state of every user, customer,
// project, task and time log row it was sent, with the server timestamp of its insert and last
// change; GetChangeSet answers the rows changed after a given timestamp, so two local databases
// synchronize through one account. Each GetChangeSet opens a sync session with a new timestamp;
// the change sets sent next belong to that session. A row the asking client holds (inserted at
// or before its timestamp, or by its own session) comes as an update, another one as an insert.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using ALBEZOWebLogger.SyncService.Contract;

namespace WebLoggerService
{
	[ServiceContract(Name = "ISyncService", Namespace = "http://tempuri.org/")]
	public interface ISyncService
	{
		[OperationContract]
		[FaultContract(typeof(WCFServiceFault), Name = "WCFServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract")]
		void ApplyClientChanges(string alias, string syncPassword, ChangeSet changeSetClient);

		[OperationContract]
		[FaultContract(typeof(WCFServiceFault), Name = "WCFServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract")]
		void CreateAccount(string alias, string password, long albezoInstallationDate);

		[OperationContract]
		[FaultContract(typeof(WCFServiceFault), Name = "WCFServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract")]
		ChangeSet GetChangeSet(string alias, string syncPassword, long timestamp);

		[OperationContract]
		[FaultContract(typeof(WCFServiceFault), Name = "WCFServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract")]
		bool IsAccountAvaliable(string alias, string syncPassword);

		[OperationContract]
		[FaultContract(typeof(WCFServiceFault), Name = "WCFServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/ALBEZOWebLogger.SyncService.Contract")]
		string GetAuthString(string alias, string aliasPassword, Guid userRowId);
	}

	/// <summary>One row as the service keeps it: its last change and when it came.</summary>
	class Row<T> where T : IChange
	{
		public T Change;
		public long InsertedAt;
		public long InsertedIn;
		public long ChangedAt;
		public bool Deleted;
	}

	/// <summary>One account: its password and rows, and the timestamp of its last change set.</summary>
	class Account
	{
		public string Password;
		public long InstallationDate;
		public long Timestamp;
		/// <summary>The timestamp of the open sync session; -1 before the first.</summary>
		public long Session;
		public readonly Dictionary<Guid, Row<UserChange>> Users = new Dictionary<Guid, Row<UserChange>>();
		public readonly Dictionary<Guid, Row<CustomerChange>> Customers = new Dictionary<Guid, Row<CustomerChange>>();
		public readonly Dictionary<Guid, Row<ProjectChange>> Projects = new Dictionary<Guid, Row<ProjectChange>>();
		public readonly Dictionary<Guid, Row<TaskChange>> Tasks = new Dictionary<Guid, Row<TaskChange>>();
		public readonly Dictionary<Guid, Row<TimeLogChange>> TimeLogs = new Dictionary<Guid, Row<TimeLogChange>>();
	}

	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = false)]
	public class SyncService : ISyncService
	{
		private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

		public void CreateAccount(string alias, string password, long albezoInstallationDate)
		{
			if (string.IsNullOrEmpty(alias) || m_accounts.ContainsKey(alias))
				throw Fault("The alias is empty or taken");
			m_accounts[alias] = new Account { Password = password ?? string.Empty, InstallationDate = albezoInstallationDate, Session = -1 };
		}

		public bool IsAccountAvaliable(string alias, string syncPassword)
		{
			Account account;
			return alias != null && m_accounts.TryGetValue(alias, out account) && account.Password == (syncPassword ?? string.Empty);
		}

		public string GetAuthString(string alias, string aliasPassword, Guid userRowId)
		{
			Account account = Find(alias, aliasPassword);
			if (!account.Users.ContainsKey(userRowId) || account.Users[userRowId].Deleted)
				throw Fault("No such user");
			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(alias + ":" + userRowId.ToString("N")));
		}

		/// <summary>
		/// Each change set gets the next timestamp; an insert of a known row counts as its update.
		/// </summary>
		public void ApplyClientChanges(string alias, string syncPassword, ChangeSet changeSetClient)
		{
			Account account = Find(alias, syncPassword);
			long timestamp = ++account.Timestamp;
			Apply(account.Users, changeSetClient.Users, timestamp, account.Session);
			Apply(account.Customers, changeSetClient.Customers, timestamp, account.Session);
			Apply(account.Projects, changeSetClient.Projects, timestamp, account.Session);
			Apply(account.Tasks, changeSetClient.Tasks, timestamp, account.Session);
			Apply(account.TimeLogs, changeSetClient.TimeLogs, timestamp, account.Session);
		}

		/// <summary>
		/// The rows changed after the timestamp: new to the client, updated, or deleted; and the
		/// timestamp of the session it opens, to ask from next time.
		/// </summary>
		public ChangeSet GetChangeSet(string alias, string syncPassword, long timestamp)
		{
			Account account = Find(alias, syncPassword);
			account.Session = ++account.Timestamp;
			ChangeSet changeSet = new ChangeSet();
			Collect(account.Users, changeSet.Users, timestamp);
			Collect(account.Customers, changeSet.Customers, timestamp);
			Collect(account.Projects, changeSet.Projects, timestamp);
			Collect(account.Tasks, changeSet.Tasks, timestamp);
			Collect(account.TimeLogs, changeSet.TimeLogs, timestamp);
			changeSet.Timestamp = account.Timestamp;
			changeSet.AlbezoInstallationDate = account.InstallationDate;
			return changeSet;
		}

		private Account Find(string alias, string password)
		{
			if (!IsAccountAvaliable(alias, password))
				throw Fault("Account with the specified login and password was not found");
			return m_accounts[alias];
		}

		private static FaultException<WCFServiceFault> Fault(string message)
		{
			return new FaultException<WCFServiceFault>(new WCFServiceFault { FaultID = Guid.NewGuid(), FaultMessage = message }, message);
		}

		private static void Apply<T>(Dictionary<Guid, Row<T>> rows, EntityChanges<T> changes, long timestamp, long session) where T : IChange
		{
			if (changes == null)
				return;
			foreach (T change in changes.Inserted ?? new List<T>())
			{
				Row<T> row;
				if (!rows.TryGetValue(change.RowId, out row))
					rows[change.RowId] = row = new Row<T> { InsertedAt = timestamp, InsertedIn = session };
				row.Change = change;
				row.ChangedAt = timestamp;
				row.Deleted = false;
			}
			foreach (T change in changes.Updated ?? new List<T>())
			{
				Row<T> row;
				if (!rows.TryGetValue(change.RowId, out row))
					rows[change.RowId] = row = new Row<T> { InsertedAt = timestamp, InsertedIn = session };
				row.Change = change;
				row.ChangedAt = timestamp;
				row.Deleted = false;
			}
			foreach (T change in changes.Deleted ?? new List<T>())
			{
				Row<T> row;
				if (!rows.TryGetValue(change.RowId, out row))
					continue;
				row.Change = change;
				row.ChangedAt = timestamp;
				row.Deleted = true;
			}
		}

		private static void Collect<T>(Dictionary<Guid, Row<T>> rows, EntityChanges<T> changes, long timestamp) where T : IChange
		{
			foreach (Row<T> row in rows.Values)
			{
				if (row.ChangedAt <= timestamp)
					continue;
				if (row.Deleted)
					changes.Deleted.Add(row.Change);
				else if (row.InsertedAt > timestamp && row.InsertedIn != timestamp)
					changes.Inserted.Add(row.Change);
				else
					changes.Updated.Add(row.Change);
			}
		}
	}

	/// <summary>The service hosted on 127.0.0.1; port 0 takes a free port.</summary>
	public class WebLoggerServer
	{
		private readonly ServiceHost m_host;

		public WebLoggerServer(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = string.Format("http://127.0.0.1:{0}/SyncService.svc", port);
			Service = new SyncService();
			m_host = new ServiceHost(Service, new Uri(Url));
			m_host.AddServiceEndpoint(typeof(ISyncService), Binding(), string.Empty);
		}

		public string Url { get; private set; }

		public SyncService Service { get; private set; }

		/// <summary>Change sets of a whole database are large: no 64 KB limit.</summary>
		public static BasicHttpBinding Binding()
		{
			BasicHttpBinding binding = new BasicHttpBinding();
			binding.MaxReceivedMessageSize = int.MaxValue;
			binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
			binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
			return binding;
		}

		/// <summary>
		/// Opened on a thread of its own: Mono's ServiceHost.Open leaves an ambient transaction
		/// on the thread that opens it, which would take in the caller's later work.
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

		/// <summary>Arguments: port (default 8091), then accounts as alias:password.</summary>
		public static void Main(string[] args)
		{
			WebLoggerServer server = new WebLoggerServer(args.Length > 0 ? int.Parse(args[0]) : 8091);
			for (int i = 1; i < args.Length; i++)
			{
				string[] account = args[i].Split(new[] { ':' }, 2);
				server.Service.CreateAccount(account[0], account.Length > 1 ? account[1] : string.Empty, 0);
			}
			server.Start();
			Console.WriteLine("WebLogger sync service on {0}", server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
