// Stand-in for the feedback web service that ALBEZO.TALDANEX sends exception reports,
// feedback and uninstall surveys to: a small SOAP 1.1 endpoint over HTTP on one local address
// that answers SubmitException, SubmitFeedback and SubmitUninstallSurvey and stores each request
// it receives as one XML file (the operation element with its parameters) in a folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace FeedbackService
{
	public class FeedbackServer
	{
		private const string ServiceNamespace = "http://tempuri.org/";
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		private readonly HttpListener m_listener = new HttpListener();
		private readonly string m_folder;
		private int m_count;

		/// <summary>Port 0 takes a free port; Url tells the service address.</summary>
		public FeedbackServer(int port, string folder)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			m_folder = folder;
			Directory.CreateDirectory(folder);
			m_count = Directory.GetFiles(folder).Length;
			Url = string.Format("http://127.0.0.1:{0}/ALBEZOFeedback/ALBEZOService.asmx", port);
			m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		}

		public string Url { get; private set; }

		public void Start()
		{
			m_listener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			m_listener.Close();
		}

		private void Serve()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex.Message);
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			XmlDocument request = new XmlDocument();
			request.XmlResolver = null;
			request.Load(context.Request.InputStream);
			XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("soap", SoapNamespace);
			XmlElement operation = request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns) as XmlElement;
			string name = operation == null ? null : operation.LocalName;
			string body;
			int status = 200;
			if (operation != null && operation.NamespaceURI == ServiceNamespace
				&& (name == "SubmitException" || name == "SubmitFeedback" || name == "SubmitUninstallSurvey"))
			{
				int number = Interlocked.Increment(ref m_count);
				File.WriteAllText(Path.Combine(m_folder, string.Format("{0:D4}-{1}.xml", number, name)), operation.OuterXml, new UTF8Encoding(false));
				body = string.Format("<{0}Response xmlns=\"{1}\" />", name, ServiceNamespace);
			}
			else
			{
				status = 500;
				body = string.Format("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown operation {0}</faultstring></soap:Fault>", SecurityElementEscape(name));
			}
			byte[] answer = Encoding.UTF8.GetBytes(string.Format(
				"<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"{0}\"><soap:Body>{1}</soap:Body></soap:Envelope>", SoapNamespace, body));
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}

		private static string SecurityElementEscape(string text)
		{
			return System.Security.SecurityElement.Escape(text ?? string.Empty);
		}
	}

	public static class Program
	{
		/// <summary>Arguments: [port [folder]], defaults 8090 and "feedback" in the current folder.</summary>
		public static void Main(string[] args)
		{
			FeedbackServer server = new FeedbackServer(args.Length > 0 ? int.Parse(args[0]) : 8090,
				args.Length > 1 ? args[1] : "feedback");
			server.Start();
			Console.WriteLine("Feedback service on {0}", server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
