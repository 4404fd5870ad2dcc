// Stand-in for the FreshBooks API that the FreshBooks synchronization of ALBEZO.Plugins.FreshBooksSynchronizer talks to (its
// Adaptor): HTTP POST of a <request method="…"> XML document on one local address, answered after
// basic authentication whose user name is the account's token (a request without it gets the 401
// challenge, a wrong token a 401 again). The answer is <response status="ok"> with the new id
// (create), the record (get), a page of records (list: "page" from 1, an empty page after the last)
// or nothing more (update, delete), or <response status="fail"><error>…</error>, always with its
// Content-Length. It keeps the records of client, project, task and time_entry (their fields as
// sent; a project's tasks as its task ids), filters lists as the Adaptor asks (time entries by
// project_id, task_id and date_from/date_to, tasks by project_id, projects by task_id, clients by
// email and username) and, given a folder, writes them to its file records.xml after each change.
// Arguments: port (default 8093), token (default "token"), folder (default "freshbooks").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace FreshBooksService
{
	public class FreshBooksServer
	{
		public static readonly XNamespace Api = "http://www.freshbooks.com/api/";
		private static readonly string[] Kinds = { "client", "project", "task", "time_entry" };

		private readonly HttpListener _listener = new HttpListener();
		private readonly string _token;
		private readonly string _folder;
		private readonly Dictionary<string, List<XElement>> _records = new Dictionary<string, List<XElement>>();
		private readonly Dictionary<string, int> _lastIds = new Dictionary<string, int>();
		private Thread _thread;
		private volatile bool _running;

		/// <summary>Records of a list page.</summary>
		public int PageSize = 25;

		/// <summary>On the given port (0: a free one), for the token, keeping records.xml in the folder when given.</summary>
		public FreshBooksServer(int port, string token, string folder)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = string.Format("http://127.0.0.1:{0}/api/2.1/xml-in", port);
			_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			_token = token;
			_folder = folder;
			foreach (string kind in Kinds)
			{
				_records[kind] = new List<XElement>();
				_lastIds[kind] = 0;
			}
			if (_folder != null && File.Exists(RecordsFile))
			{
				foreach (XElement record in XElement.Load(RecordsFile).Elements())
				{
					string kind = record.Name.LocalName;
					_records[kind].Add(record);
					_lastIds[kind] = Math.Max(_lastIds[kind], (int)record.Element(Api + kind + "_id"));
				}
			}
		}

		public string Url { get; private set; }

		private string RecordsFile
		{
			get { return Path.Combine(_folder, "records.xml"); }
		}

		/// <summary>The kept records of a kind (client, project, task, time_entry).</summary>
		public List<XElement> Records(string kind)
		{
			lock (_records)
				return _records[kind].ToList();
		}

		public void Start()
		{
			_listener.Start();
			_running = true;
			_thread = new Thread(Serve) { IsBackground = true };
			_thread.Start();
		}

		/// <summary>
		/// The serving thread ends first (a thread left waiting in the listener would be aborted
		/// when the program's domain unloads, which Mono does not survive), then the listener.
		/// </summary>
		public void Stop()
		{
			_running = false;
			_thread.Join();
			_listener.Close();
		}

		private void Serve()
		{
			while (_running)
			{
				IAsyncResult next = _listener.BeginGetContext(null, null);
				while (!next.AsyncWaitHandle.WaitOne(200))
					if (!_running)
						return;
				HttpListenerContext context = _listener.EndGetContext(next);
				try
				{
					Answer(context);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex);
					context.Response.Abort();
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			// the body is read first, so that the connection is free for the next request
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			string authorization = context.Request.Headers["Authorization"];
			string user = null;
			if (authorization != null && authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
				user = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(':')[0];
			if (user != _token)
			{
				context.Response.KeepAlive = false;
				context.Response.StatusCode = 401;
				context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"FreshBooks\"");
				context.Response.ContentLength64 = 0;
				context.Response.Close();
				return;
			}
			XElement response;
			try
			{
				XElement request = XElement.Parse(body);
				lock (_records)
					response = Handle((string)request.Attribute("method"), request);
			}
			catch (Exception ex)
			{
				response = Fail(ex.Message);
			}
			byte[] data = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "utf-8", null) + response.ToString(SaveOptions.DisableFormatting));
			context.Response.KeepAlive = false;
			context.Response.ContentType = "application/xml; charset=utf-8";
			context.Response.ContentLength64 = data.Length;
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}

		private static XElement Ok(params object[] content)
		{
			return new XElement(Api + "response", new XAttribute("status", "ok"), content);
		}

		private static XElement Fail(string error)
		{
			return new XElement(Api + "response", new XAttribute("status", "fail"), new XElement(Api + "error", error));
		}

		private XElement Handle(string method, XElement request)
		{
			string[] parts = (method ?? string.Empty).Split('.');
			if (parts.Length != 2 || !_records.ContainsKey(parts[0]))
				return Fail("Method " + method + " does not exist");
			string kind = parts[0];
			string idName = kind + "_id";
			List<XElement> records = _records[kind];
			switch (parts[1])
			{
				case "create":
				{
					XElement record = Record(kind, request);
					int id = ++_lastIds[kind];
					record.AddFirst(new XElement(Api + idName, id));
					records.Add(record);
					Save();
					return Ok(new XElement(Api + idName, id));
				}
				case "update":
				{
					XElement sent = Record(kind, request);
					XElement record = Find(kind, (string)sent.Element(Api + idName));
					if (record == null)
						return Fail(kind + " not found");
					foreach (XElement field in sent.Elements())
					{
						XElement old = record.Element(field.Name);
						if (old != null)
							old.Remove();
						record.Add(field);
					}
					Save();
					return Ok();
				}
				case "get":
				{
					XElement record = Find(kind, (string)request.Element(idName));
					return record == null ? Fail(kind + " not found") : Ok(new XElement(record));
				}
				case "delete":
				{
					XElement record = Find(kind, (string)request.Element(idName));
					if (record == null)
						return Fail(kind + " not found");
					records.Remove(record);
					if (kind == "task")
						foreach (XElement tasks in _records["project"].Elements(Api + "tasks"))
							tasks.Elements(Api + "task_id").Where(t => t.Value == record.Element(Api + idName).Value).Remove();
					Save();
					return Ok();
				}
				case "list":
				{
					IEnumerable<XElement> found = records.Where(r => Matches(kind, r, request));
					int page = request.Element("page") != null ? int.Parse(request.Element("page").Value) : 1;
					List<XElement> onPage = found.Skip((page - 1) * PageSize).Take(PageSize).ToList();
					return Ok(new XElement(Api + kind + "s", new XAttribute("page", page), new XAttribute("per_page", PageSize),
						new XAttribute("total", found.Count()), onPage.Select(r => new XElement(r))));
				}
			}
			return Fail("Method " + method + " does not exist");
		}

		/// <summary>The record element of a create or update request, in the API namespace.</summary>
		private static XElement Record(string kind, XElement request)
		{
			XElement sent = request.Element(kind);
			if (sent == null)
				throw new ArgumentException("The request has no " + kind);
			XElement record = new XElement(Api + kind);
			foreach (XElement field in sent.Elements())
			{
				if (field.HasElements)
					record.Add(new XElement(Api + field.Name.LocalName, field.Elements().Select(e => new XElement(Api + e.Name.LocalName, e.Value))));
				else
					record.Add(new XElement(Api + field.Name.LocalName, field.Value));
			}
			return record;
		}

		private XElement Find(string kind, string id)
		{
			return _records[kind].FirstOrDefault(r => (string)r.Element(Api + kind + "_id") == id);
		}

		private bool Matches(string kind, XElement record, XElement request)
		{
			foreach (XElement filter in request.Elements().Where(e => e.Name.LocalName != "page"))
			{
				string name = filter.Name.LocalName;
				if (kind == "task" && name == "project_id")
				{
					XElement project = Find("project", filter.Value);
					if (project == null || !project.Elements(Api + "tasks").Elements(Api + "task_id").Any(t => t.Value == (string)record.Element(Api + "task_id")))
						return false;
				}
				else if (kind == "project" && name == "task_id")
				{
					if (!record.Elements(Api + "tasks").Elements(Api + "task_id").Any(t => t.Value == filter.Value))
						return false;
				}
				else if (name == "date_from" || name == "date_to")
				{
					DateTime bound = DateTime.Parse(filter.Value, CultureInfo.InvariantCulture);
					DateTime date = DateTime.Parse((string)record.Element(Api + "date"), CultureInfo.InvariantCulture);
					if (name == "date_from" ? date < bound : date > bound)
						return false;
				}
				else if ((string)record.Element(Api + name) != filter.Value)
					return false;
			}
			return true;
		}

		private void Save()
		{
			if (_folder == null)
				return;
			Directory.CreateDirectory(_folder);
			new XElement("records", Kinds.SelectMany(k => _records[k])).Save(RecordsFile);
		}

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8093;
			FreshBooksServer server = new FreshBooksServer(port, args.Length > 1 ? args[1] : "token", args.Length > 2 ? args[2] : "freshbooks");
			server.Start();
			Console.WriteLine("FreshBooks API stand-in at {0}, token {1}", server.Url, server._token);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
