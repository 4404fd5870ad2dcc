using System;
using System.IO;
using System.Net;

namespace jallaTia.Net.Mail
{
	public delegate void RemoteDownloadEventHandler(object sender, RemoteDownloadEventArgs e);

	/// <summary>
	/// Raised at each step of a download; a handler can cancel the step or the whole download.
	/// Data holds what the step found (an exception, a URL and the matched tag, ...).
	/// </summary>
	public class RemoteDownloadEventArgs : EventArgs
	{
		private RemoteDownloadState m_state;
		private RemoteDownloadOptions m_options;
		private object[] m_data;
		private bool m_cancelCurrentOperation = false;
		private bool m_cancelAll = false;

		public RemoteDownloadEventArgs(RemoteDownloadState state, RemoteDownloadOptions options, object[] data)
		{
			m_state = state;
			m_options = options;
			m_data = data;
		}

		public RemoteDownloadState State { get { return m_state; } }
		public RemoteDownloadOptions Options { get { return m_options; } }
		public object[] Data { get { return m_data; } }

		public bool CancelCurrentOperation
		{
			get { return m_cancelCurrentOperation; }
			set { m_cancelCurrentOperation = value; }
		}

		public bool CancelAll
		{
			get { return m_cancelAll; }
			set { m_cancelAll = value; }
		}
	}

	/// <summary>
	/// What to download into a part or message from a URL, how, and what was found.
	/// </summary>
	public class RemoteDownloadOptions
	{
		private string m_url;
		private int m_timeout = 100000;
		private IWebProxy m_proxy = null;
		private ICredentials m_credentials = null;
		private string m_charset = null;
		private bool m_overrideCharset = true;
		private string m_contentType = null;
		private string m_name = null;
		private string m_contentID = null;
		private ExtResourceEmbeddingMode m_resourceEmbeddingMode = ExtResourceEmbeddingMode.UseContentID;
		private bool m_clearScripts = true;
		private bool m_clearRemarks = true;
		private bool m_embedImages = true;
		private bool m_embedExternalScripts = false;
		private bool m_embedStyleSheets = true;
		private TextWriter m_log = null;
		private WebResponse m_webResponse = null;
		private MailPart m_boundMailpart = null;
		private Attachment m_generatedAttachment = null;
		private RemoteDownloadOptions[] m_externalResources = new RemoteDownloadOptions[0];

		internal bool m_errorsOccured = false;
		internal string m_content = null;
		internal RemoteDownloadOptions m_parentOptions = null;
		internal bool m_useParentsHandler = false;

		/// <summary>
		/// Raised at each step of the download.
		/// </summary>
		public event RemoteDownloadEventHandler OnState;

		public RemoteDownloadOptions(string url)
		{
			m_url = url;
		}

		public string URL { get { return m_url; } set { m_url = value; } }
		public int Timeout { get { return m_timeout; } set { m_timeout = value; } }
		public IWebProxy Proxy { get { return m_proxy; } set { m_proxy = value; } }
		public ICredentials Credentials { get { return m_credentials; } set { m_credentials = value; } }
		/// <summary>Charset of the content; when empty the part's own charset stays.</summary>
		public string Charset { get { return m_charset; } set { m_charset = value; } }
		/// <summary>When set, the charset the server names replaces Charset.</summary>
		public bool OverrideCharset { get { return m_overrideCharset; } set { m_overrideCharset = value; } }
		/// <summary>Content type to use instead of the one the server names.</summary>
		public string ContentType { get { return m_contentType; } set { m_contentType = value; } }
		public string Name { get { return m_name; } set { m_name = value; } }
		public string ContentID { get { return m_contentID; } set { m_contentID = value; } }
		public ExtResourceEmbeddingMode ResourceEmbeddingMode { get { return m_resourceEmbeddingMode; } set { m_resourceEmbeddingMode = value; } }
		public bool ClearScripts { get { return m_clearScripts; } set { m_clearScripts = value; } }
		public bool ClearRemarks { get { return m_clearRemarks; } set { m_clearRemarks = value; } }
		public bool EmbedImages { get { return m_embedImages; } set { m_embedImages = value; } }
		public bool EmbedExternalScripts { get { return m_embedExternalScripts; } set { m_embedExternalScripts = value; } }
		public bool EmbedStyleSheets { get { return m_embedStyleSheets; } set { m_embedStyleSheets = value; } }
		/// <summary>Where the download writes its log lines; none when null.</summary>
		public TextWriter Log { get { return m_log; } set { m_log = value; } }
		public bool ErrorsOccured { get { return m_errorsOccured; } set { m_errorsOccured = value; } }
		public WebResponse WebResponse { get { return m_webResponse; } }
		public MailPart BoundMailpart { get { return m_boundMailpart; } set { m_boundMailpart = value; } }
		public Attachment GeneratedAttachment { get { return m_generatedAttachment; } set { m_generatedAttachment = value; } }
		/// <summary>The resources of an HTML page downloaded with it.</summary>
		public RemoteDownloadOptions[] ExternalResources { get { return m_externalResources; } set { m_externalResources = value; } }

		/// <summary>
		/// Sends the request for URL and keeps the response.
		/// </summary>
		public void CreateRequest()
		{
			WebRequest request = WebRequest.Create(m_url);
			request.Timeout = m_timeout;
			if (m_proxy != null)
				request.Proxy = m_proxy;
			if (m_credentials != null)
				request.Credentials = m_credentials;
			m_webResponse = request.GetResponse();
		}

		/// <summary>
		/// Raises OnState (the parent's handlers for a resource of a page); returns the event
		/// arguments, or null when no handler listens.
		/// </summary>
		internal RemoteDownloadEventArgs DoOnState(RemoteDownloadState state, object sender, params object[] data)
		{
			RemoteDownloadOptions owner = (m_useParentsHandler && m_parentOptions != null) ? m_parentOptions : this;
			if (owner.OnState == null)
				return null;
			RemoteDownloadEventArgs e = new RemoteDownloadEventArgs(state, this, data);
			owner.OnState(sender, e);
			return e;
		}

		internal void WriteLineToLog(string format, params object[] args)
		{
			TextWriter log = m_log != null ? m_log : (m_parentOptions != null ? m_parentOptions.m_log : null);
			if (log != null)
				log.WriteLine(format, args);
		}
	}
}
