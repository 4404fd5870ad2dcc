using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using jallaTia.Net.Mail.Codecs;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// Summary description for POP3.
	/// </summary>
	[LicenseProvider(typeof(DevMailLicenseProvider))]
	public class POP3 : ICollection, IDisposable
	{
		#region ATTRIBUTES

		private static DevMailLicenseProvider.devMailLicense m_license = null;

		private string m_serverGreeting = "";
		private string m_serverTimestamp = null;

		private string m_hostname;
		private string m_username;
		private string m_password;
		private int    m_port;
		/// <summary>
		/// Requested mode. Login overwrites it with the mode that actually succeeded.
		/// </summary>
		private POP3AuthenticationMode m_authenticationMode = POP3AuthenticationMode.APOP;
		private bool m_tryPlainAuthentication = true;

		/// <summary>
		/// Timeouts are in milliseconds.
		/// </summary>
		private int m_sendTimeout    = 10 * 1000;
		private int m_receiveTimeout = 60 * 1000; // 60 secs.
		private int m_sendBufferSize = 128;
		private int m_receiveBufferSize = 8192;
		
		private bool m_connected = false;
		private ClientSocket m_popClient = null;
		
		/// <summary>
		/// When true, public methods report failure through false, null or -1 plus LastException
		/// instead of throwing.
		/// </summary>
		private bool m_disableExceptions = true;

		private System.Exception m_lastException = null;
		private string m_lastError = null;

		/// <summary>
		/// -1 until STAT has been issued. It is decremented locally on each successful DELE.
		/// </summary>
		private int m_numberOfMessages = -1;
		/// <summary>
		/// Counts messages that were deleted on the server but still have a cached copy.
		/// </summary>
		private int m_removedAndCachedCount = 0;
		private MailMessageCollection m_inbox;
		/// <summary>
		/// Keyed by one-based POP3 index.
		/// </summary>
		private Hashtable m_messagesCache = new Hashtable();
		/// <summary>
		/// One-based POP3 indexes deleted in this session, in the order they were deleted.
		/// </summary>
		private ArrayList m_removedMessages = new ArrayList();

		private int m_pageSize  = 0;
		private int m_pageCount = 1;
		private int m_page      = 1; 
		private int m_pageStart = 0;
		private int m_pageEnd   = 0;
		private bool m_aborted  = false;

		private string m_logFile   = null;
		private TextWriter m_logger   = null;

		private bool m_memoryLogging = true;
		private bool m_enableLogging = false;
		private bool m_appendLog     = true;

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// Constructs a POP3 object and sets the
		/// initial Host property to "localhost" and
		/// Port propety to the standard POP3 port of 110.
		/// </summary>
		public POP3() : this("localhost", 110, null, null) {}

		/// <summary>
		/// Construct a POP3 object and sets the
		/// initial Host, Username, and Password propeties to the given parameters.
		/// </summary>
		/// <param name="host">The host of the POP3 server.</param>
		/// <param name="username">A valid username for the POP3 server.</param>
		/// <param name="password">A valid password for the POP3 server.</param>
		public POP3(string host, string username, string password) : this(host, 110, username, password) {}

		/// <summary>
		/// Construct a POP3 object and sets the
		/// initial Host, Port, Username, and Password propeties to the given parameters.
		/// </summary>
		/// <param name="host">The host of the POP3 server.</param>
		/// <param name="port">The port of the POP3 server.</param>
		/// <param name="username">A valid username for the POP3 server.</param>
		/// <param name="password">A valid password for the POP3 server.</param>
		public POP3(string host, int port, string username, string password)
		{
			// The license is validated once and shared by all instances through this static field.
			if (m_license == null) // Implementation of the License
			{
				m_license = (DevMailLicenseProvider.devMailLicense) LicenseManager.Validate(this.GetType(), this);
			}

			this.m_hostname = host;
			this.m_port = port;
			this.m_username = username;
			this.m_password = password;
			this.m_inbox = new MailMessageCollection(this);
		}
	
		#endregion

		#region DESTRUCTORS

		~POP3()
		{
			this.Dispose(false);
		}

		#endregion

		#region Public Properties

				#region Pop3 Server Properties

				/// <summary>
				/// The Pop3 server host.
				/// </summary>
				public string Host
				{
					get { return m_hostname; }
					set { this.m_hostname = value; }
				}

				/// <summary>
				/// A valid POP3 username.
				/// </summary>
				public string Username
				{
					get { return this.m_username; }
					set { this.m_username = value; }
				}

				/// <summary>
				/// A valid POP3 password.
				/// </summary>
				public string Password
				{
					get { return this.m_password; }
					set { this.m_password = value; }
				}

				/// <summary>
				/// The Pop3 server listening port.
				/// </summary>
				public int Port
				{
					get { return this.m_port; }
					set { this.m_port = value; }
				}

				/// <summary>
				/// The POP3 server greeting string.
				/// </summary>
				public string ServerGreeting 
				{
					get { return m_serverGreeting; }
				}


				/// <summary>
				/// The POP3 server Timestamp for APOP authentication.
				/// </summary>
				public string ServerTimestamp 
				{
					get { return m_serverTimestamp; }
				}

				/// <summary>
				/// Gets or sets the Authentication mode to use.
				/// </summary>
				public POP3AuthenticationMode AuthenticationMode 
				{
					get { return m_authenticationMode; }
					set { m_authenticationMode = value; }
				}

				/// <summary>
				/// Gets or sets a value indicating whether try username/password authentication if preferred authentication fails.
				/// </summary>
				public bool TryPlainAuthentication 
				{
					get { return m_tryPlainAuthentication; }
					set { m_tryPlainAuthentication = value; }
				}

				#endregion

				#region Pop3 Communication Properties

				/// <summary>
				/// The pop3 indefinite send timeout.
				/// </summary>
				public int SendTimeout
				{
					get { return this.m_sendTimeout; }
					set { this.m_sendTimeout = value; }
				}
				
				/// <summary>
				/// The pop3 receive timeout.
				/// </summary>
				public int ReceiveTimeout
				{
					get { return this.m_receiveTimeout; }
					set { this.m_receiveTimeout = value; }
				}
				
				/// <summary>
				/// The pop3 socket send buffer size.
				/// </summary>
				public int SendBufferSize
				{
					get { return this.m_sendBufferSize; }
					set { this.m_sendBufferSize = value; }
				}
				
				/// <summary>
				/// The pop3 socket receive buffer size.
				/// </summary>
				public int ReceiveBufferSize
				{
					get { return this.m_receiveBufferSize; }
					set { this.m_receiveBufferSize = value; }
				}

				private ClientSocket Client 
				{ 
					get { return this.m_popClient; } 
				}

				/// <summary>
				/// Indicates wheter the current POP3 object
				/// is connected to the POP3 server.
				/// </summary>
				public bool Connected 
				{ 
					// Acts only on a change of state. Setting the current value does nothing.
					set
					{ 
						if (m_connected && value == false)
						{
							this.Disconnect();
						}
						else if (m_connected == false)
						{
							if (value == true)
							{
								this.Connect();
							}
						}
					}
					get { return this.m_connected; }
				}

				public int NumberOfMessages
				{
					get {
						// -1 means "not fetched yet". A failed STAT returns -1 when exceptions are
						// disabled, so the next read tries STAT again.
						if (m_numberOfMessages < 0) 
						{ 
							return m_numberOfMessages = this.GetNumberOfMessages(); 
						}
						else
						{
							return m_numberOfMessages;
						}
					}
				}

				/// <summary>
				/// Gets or sets a value indicating whether exceptions are thrown.
				/// </summary>
				public bool DisableExceptions
				{
					get { return m_disableExceptions; }
					set { m_disableExceptions = value; }
				}

		#endregion

				#region Message Display Properties

				public MailMessage this [int index]
				{
					get 
					{ 
						// The index is zero-based and is mapped to a POP3 index. Reading through
						// the indexer always creates and caches a message entry.
						int pop3Index = this.GetMessageIndex(index);
						this.CheckPop3MessageIndex(pop3Index);
						return this.GetCacheMessage(pop3Index);
					}
				}
				/// <summary>
				/// Gets the inbox collection.
				/// </summary>
				public MailMessageCollection Inbox
				{
					get { return m_inbox; }
				}

				/// <summary>
				/// Gets or sets the size of the page.
				/// </summary>
				public int PageSize
				{
					get { return m_pageSize; }
					set
					{
						m_pageSize = value;
						this.Repaginate();
					}
				}

				/// <summary>
				/// Gets the number of pages.
				/// </summary>
				public int PageCount
				{
					get { return m_pageCount; }
				}

				/// <summary>
				/// Gets or sets the current page.
				/// </summary>
				public int Page
				{
					get { return m_page; }
					set
					{
						m_page = value;
						this.Repaginate();
					}
				}

				public int PageStart
				{
					get { return m_pageStart; }
				}

				public int PageEnd
				{
					get { return m_pageEnd; }
				}

				#endregion

		#region ICollection Members

		public int Count 
		{
			// Messages deleted in this session but still cached stay in the count. The client
			// index range then matches GetMessageIndex.
			get { return this.NumberOfMessages + m_removedAndCachedCount; }
		}

		public bool IsSynchronized 
		{
			get { return false; }
		}

		public object SyncRoot 
		{
			get { return this; }
		}

		#endregion

				#region ERROR Properties

		/// <summary>
		/// Gets the last exception associated with any error.
		/// </summary>
		public System.Exception LastException
		{
			get { return this.m_lastException; }
			set { this.m_lastException = value; }
		}

		/// <summary>
		/// Gets the last error message.
		/// </summary>
		public string LastError
		{
			get { return this.m_lastError; }
			set { this.m_lastError = value; }
		}

		/// <summary>
		/// Gets a formatted list of the recent error message.
		/// </summary>
		public string ExpandedErrors
		{
			get
			{
				StringWriter sw = new StringWriter();
				// Writes one message per exception in the inner chain. Every message except the
				// last ends with a newline.
				Exception exception = this.m_lastException; 
				while (exception != null)
				{
					if (exception.InnerException != null)
					{
						sw.WriteLine(exception.Message);
					}
					else
					{
						sw.Write(exception.Message);
					}
					exception = exception.InnerException;
				}
				sw.Flush();
				return sw.GetStringBuilder().ToString();
			}
		}

		#endregion

				#region License Properties

		/// <summary>
		/// Gets the machine code required to generate a license key for the application.
		/// </summary>
		public string MachineCode
		{
			get { return m_license.MachineCode; }
		}
		/// <summary>
		/// Gets a value indicating whether the instance is running in demo mode.
		/// </summary>
		public bool DemoMode
		{
			get { return m_license.DemoMode; }
		}

		/// <summary>
		/// Gets the license mode for this instance. For example, true if the instance is running in demo mode.
		/// </summary>
		public int LicenseMode
		{
			get { return m_license.LicenceMode; }
		}

				#endregion

				#region LOGGING Properties

		/// <summary>
		/// The path of the file where the log of the raw communication is saved to.
		/// </summary>
		public string LogFile
		{
			get { return m_logFile; }
			set { m_logFile = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether all log entries are logged to memory and are saved on exit.
		/// </summary>
		public bool MemoryLogging 
		{
			get { return m_memoryLogging; }
			set { m_memoryLogging = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether log entries are logged.
		/// </summary>
		public bool EnableLogging
		{
			get { return m_enableLogging; }
			set { m_enableLogging = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether log entries are appended to current log file.
		/// </summary>
		public bool AppendLog
		{
			get { return m_appendLog; }
			set { m_appendLog = value; }
		}

				#endregion 

		#endregion

		#region Public Events

		private POP3TimeoutEventHandler OnTimeoutEvent;
		/// <summary>
		/// Event raised when a communication timeout occurs with the POP3 server.
		/// </summary>
		public event POP3TimeoutEventHandler OnTimeout
		{
			add { OnTimeoutEvent+= value; }
			remove { OnTimeoutEvent-= value; }
		}

		private ProgressEventHandler OnProgressEvent;
		/// <summary>
		/// Event raised when something has been downloaded from the POP3 server.
		/// </summary>
		public event ProgressEventHandler OnProgress
		{
			add { OnProgressEvent+= value; }
			remove { OnProgressEvent-= value; }
		}

		private POP3ConnectEventHandler OnConnectEvent;
		/// <summary>
		/// Event raised when a connection is successfuly done with the POP3 server.
		/// </summary>
		public event POP3ConnectEventHandler OnConnect
		{
			add { OnConnectEvent+= value; }
			remove { OnConnectEvent-= value; }
		}

		private POP3DisconnectEventHandler OnDisconnectEvent;
		/// <summary>
		/// Event raised when the POP3 class object disconnects from the POP3 server.
		/// </summary>
		public event POP3DisconnectEventHandler OnDisconnect
		{
			add { OnDisconnectEvent+= value; }
			remove { OnDisconnectEvent-= value; }
		}

		private POP3LoginEventHandler OnLoginEvent;
		/// <summary>
		/// Event raised after the login attempt with the POP3 server is done.
		/// </summary>
		public event POP3LoginEventHandler OnLogin
		{
			add { OnLoginEvent+= value; }
			remove { OnLoginEvent-= value; }
		}

		private POP3ErrorEventHandler OnErrorEvent;
		/// <summary>
		/// Event raised when an error is generated.
		/// </summary>
		public event POP3ErrorEventHandler OnError
		{
			add { OnErrorEvent+= value; }
			remove { OnErrorEvent-= value; }
		}

		private POP3DownloadHeaderEventHandler OnDownloadHeaderEvent;
		/// <summary>
		/// Event raised after successfuly downloading the message header.
		/// </summary>
		public event POP3DownloadHeaderEventHandler OnDownloadHeader
		{
			add { OnDownloadHeaderEvent+= value; }
			remove { OnDownloadHeaderEvent-= value; }
		}

		private POP3DownloadMessageEventHandler OnDownloadMessageEvent;
		/// <summary>
		/// Event raised after successfuly downloading the message.
		/// </summary>
		public event POP3DownloadMessageEventHandler OnDownloadMessage
		{
			add { OnDownloadMessageEvent+= value; }
			remove { OnDownloadMessageEvent-= value; }
		}

		#endregion

		#region Public Event Fireing

		protected internal virtual void DoOnTimeout(ref bool waitForServer)
		{
			// Handlers run while this instance is locked. Another thread locking the same instance
			// waits until they return.
			lock (this)
			{
				if (this.OnTimeoutEvent != null) 
				{
					POP3TimeoutEventArgs e = new POP3TimeoutEventArgs(waitForServer);
					this.OnTimeoutEvent(this, e);
					// The handler's choice is copied back to the caller through the ref argument.
					waitForServer = e.WaitForServer;
				}
			}
		}

		protected internal virtual void DoOnProgress(int position, int length)
		{
			lock (this)
			{
				if (this.OnProgressEvent != null) 
					this.OnProgressEvent(this, new ProgressEventArgs(position, length));
			}
		}

		protected virtual void DoOnConnect()
		{
			lock (this)
			{
				if (this.OnConnectEvent != null) 
					this.OnConnectEvent(this, EventArgs.Empty);
			}
		}

		protected virtual void DoOnDisconnect()
		{
			lock (this)
			{
				if (this.OnDisconnectEvent != null) 
					this.OnDisconnectEvent(this, EventArgs.Empty);
			}
		}

		protected virtual void DoOnLogin(bool loginWasSuccesful)
		{
			lock (this)
			{
				if (this.OnLoginEvent != null) 
					this.OnLoginEvent(this, new POP3LoginEventArgs(loginWasSuccesful));
			}
		}

		protected virtual void DoOnError()
		{
			lock (this)
			{
				if (this.OnErrorEvent != null) 
					this.OnErrorEvent(this, new System.IO.ErrorEventArgs(this.m_lastException));
			}
		}

		protected virtual void DoOnDownloadHeader(int pop3MessageIndex, MessageHeaders headers)
		{
			lock (this)
			{
				if (this.OnDownloadHeaderEvent != null) 
					this.OnDownloadHeaderEvent(this, new POP3DownloadHeaderEventArgs(pop3MessageIndex, headers));
			}
		}

		protected virtual void DoOnDownloadMessage(int pop3MessageIndex, MailMessage message)
		{
			lock (this)
			{
				if (this.OnDownloadMessageEvent != null) 
					this.OnDownloadMessageEvent(this, new POP3DownloadMessageEventArgs(pop3MessageIndex, message));
			}
		}

		#endregion

		#region IDisposable Member
		
		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Only explicit disposal talks to the server. The finalizer passes false, so no QUIT is
		/// sent from the finalizer thread.
		/// </summary>
		protected virtual void Dispose(bool disposing) 
		{
			if (disposing) 
			{
				DisconnectGracefully();
			}
		}

		#endregion

		#region IEnumerable Member

		public IEnumerator GetEnumerator()
		{
			return new Pop3Enumerator(this);
		}

		/// <summary>
		/// Copies the elements of the collection to an Array, starting at a particular Array index. Walks in the direction of the client index ordering.
		/// </summary>
		/// <param name="array">An Array that is the destination of the elements copied from ICollection. The Array must have zero-based indexing. </param>
		/// <param name="index">The zero-based index in array at which copying begins. </param>
		public void CopyTo(Array array, int index)
		{
			// Walks client indexes 0 to Count-1, so cached deleted messages are copied too. Every
			// element read is cached.
			for (int i = 0; i < this.Count ; i++) 
			{ 
				array.SetValue(this.GetCacheMessage(this.GetMessageIndex(i)), index++); 
			}
		}

		#endregion

		#region Private Methods 

		private void EstablishConnection()
		{
			// Reconnect!
			this.DisconnectGracefully();

			if (this.m_hostname == null || this.m_hostname.Length == 0)
			{
				throw new POP3ConnectionException("No valid hostname or IP address provided!");
			}
			
			try
			{
				// Create our socket
				this.m_popClient = new ClientSocket();

				// Buffer sizes and timeouts must be set before Connect, because they apply to the
				// socket that Connect opens.
				this.m_popClient.ReceiveBufferSize = this.m_receiveBufferSize;
				this.m_popClient.SendBufferSize    = this.m_sendBufferSize;
				this.m_popClient.ReceiveTimeout    = this.m_receiveTimeout;
				this.m_popClient.SendTimeout       = this.m_sendTimeout;
				this.m_popClient.Connect(this.m_hostname, this.m_port);
            
				// Assign IO streams.
				this.m_popClient.CreateReaders();

				this.m_serverGreeting = "";

				try
				{
					this.m_serverGreeting  = this.m_popClient.ReadLine();

					// The match is greedy. It runs from the first "<" to the last ">" in the
					// greeting and keeps the brackets for APOP.
					Match match = Regex.Match(this.m_serverGreeting, "<.+@.+>");
					if (match.Success)
					{
						this.m_serverTimestamp = match.Value;
					}
					else 
					{
						this.m_serverTimestamp = null;
					}
	
					this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);
				}
				catch
				{
					this.m_serverTimestamp = null;
				}
				
				// Set status of connection
				this.m_connected = true; 
			}
			catch (System.Net.Sockets.SocketException cnx)
			{
				throw new POP3ConnectionException(
					string.Format("No socket connection has been established to the POP3 server: {0}:{1}.", this.m_hostname, this.m_port),
					cnx);
			}
			catch (Exception ex)
			{
				throw new POP3ConnectionException(
					string.Format("Unable to connect to the POP3 server: {0}:{1}.", this.m_hostname, this.m_port),
					ex);
			}
		}

		private void CheckConnection()
		{
			// Tests the socket itself rather than m_connected, so a dropped connection is caught
			// even while the flag is still set.
			if (this.m_popClient == null || this.m_popClient.Client.Connected == false)
			{
				throw new POP3ConnectionException("Not connected!");
			}
		}

		private bool CheckResponse(string response)
		{
			//This code takes a string, adds a blank string to ensure it is not null
			//then determines if it begins with "+OK". It return a bool based on the results.
			return ("" + response).StartsWith("+OK");
		}

		/// <summary>
		/// Returns a bool value indicating whether the last response from the POP3 server was acceptable.
		/// </summary>
		private bool CheckLastResponse()
		{
			return (""+this.m_popClient.LastServerResponse).StartsWith("+OK");
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Connects to the POP3 server, using the specified username and password.
		/// </summary>
		/// <param name="username">A valid POP3 username.</param>
		/// <param name="password">A valid POP3 password.</param>
		/// <returns>True if the method succeeded, false if it failed.</returns>
		public bool Connect(string username, string password)
		{
			this.m_username = username;
			this.m_password = password;
			return this.Connect();
		}

		/// <summary>
		/// Connects to the POP3 server, using the username and password from the current POP3 object Username/Password
		/// properties.
		/// </summary>
		/// <returns>True if the method succeeded, false if it failed.</returns>
		public bool Connect()
		{
			// Cache, deletion list and count are cleared before connecting. POP3 message numbers
			// only hold within one session.
			try
			{
				this.m_numberOfMessages = -1;
				this.m_removedAndCachedCount = 0;
				this.m_removedMessages.Clear();
				this.m_messagesCache.Clear();
				
				// EstablishConnection closes any current session first, then Login runs. OnConnect
				// is raised only after login succeeds.
				this.EstablishConnection();

				this.Login();
				this.DoOnConnect();
				return true;
			}
			catch(POP3LoginException ex)
			{
				this.DisconnectGracefully();
				this.TraceError(ex);
				this.DoOnLogin(false);
				// DisableExceptions defaults to true, so failures become a false return and
				// LastException / LastError.
				if (this.m_disableExceptions) 
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (this.m_disableExceptions) 
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Connects asynchronously to the POP3 server, using the username and password from the current POP3 object Username/Password
		/// properties.
		/// </summary>
		public IAsyncResult BeginConnect(string userName, string password, AsyncCallback callback, object state)
		{
			this.m_username = userName;
			this.m_password = password;
			return this.BeginConnect(callback, state);
		}

		/// <summary>
		/// Connects asynchronously to the POP3 server, using the username and password from the current POP3 object Username/Password
		/// properties.
		/// </summary>
		public IAsyncResult BeginConnect(AsyncCallback callback, object state)
		{
			// Connect runs on a thread-pool thread. Wait for EndConnect before issuing another
			// command, since every command uses the one connection.
			Pop3AsyncDelegate func = new Pop3AsyncDelegate(this.Connect);
			return func.BeginInvoke(callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginConnect"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginConnect"/> call.</param>
		/// <returns>True if successful.</returns>
		public bool EndConnect(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			// The cast recovers the delegate, so ar must come from BeginConnect. EndInvoke
			// rethrows any exception raised on the worker thread.
			Pop3AsyncDelegate func = (Pop3AsyncDelegate) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		/// <summary>
		/// Logs out / Disconnects from the server.
		/// </summary>
		/// <returns>True if the method succeeded, false if it failed.</returns>
		public bool Disconnect()
		{
			try
			{
				if (this.m_popClient != null)
				{
					// QUIT is sent only over a live socket. In POP3, messages marked by DELE are
					// removed only when the server handles QUIT.
					if (this.m_popClient.Client.Connected)
					{
						this.m_popClient.SendCommand("QUIT");
						this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
						this.m_popClient.ReadLine();
						this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);
						this.DoOnDisconnect();
					}
					this.m_popClient.Close();
				}
				// The flag is cleared even when no socket existed. Cached messages and the
				// deletion list are left as they are.
				this.m_connected = false;
				return true;
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (this.m_disableExceptions)
				{
					return false;
				}
				else
				{
					throw new POP3DisconnectionException("Unable to disconnect from the POP3 server.", ex);
				}
			}
		}

		/// <summary>
		/// Disconnect can still throw when DisableExceptions is false. This wrapper swallows that,
		/// so Dispose and reconnecting never fail on QUIT.
		/// </summary>
		private bool DisconnectGracefully()
		{
			try
			{
				this.Disconnect();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Disconnects asynchronously from the POP3 server.
		/// </summary>
		public IAsyncResult BeginDisconnect(AsyncCallback callback, object state)
		{
			Pop3AsyncDelegate func = new Pop3AsyncDelegate(this.Disconnect);
			return func.BeginInvoke(callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginDisconnect"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginDisconnect"/> call.</param>
		/// <returns>True if successful.</returns>
		public bool EndDisconnect(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate func = (Pop3AsyncDelegate) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		// Only execute after a connection is made.
		protected virtual void Login()
		{
			// Appending "" turns a null username or password into an empty string before either
			// goes into a command.
			this.m_username += "";
			this.m_password += "";
			
			// CRAM-MD5 and APOP leave the switch through break only when they fail and
			// TryPlainAuthentication is true. Execution then falls into USER/PASS below. Plain
			// mode skips straight to USER/PASS.
			switch (this.m_authenticationMode)
			{

				#region CRAM_MD5
				case POP3AuthenticationMode.CRAM_MD5:

					this.m_popClient.SendCommand("AUTH CRAM-MD5");
					this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
					this.m_popClient.ReadLine();
					this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

					// The server challenge arrives as "+ " followed by base64. Any other reply
					// means AUTH CRAM-MD5 was refused.
					if (this.m_popClient.LastServerResponse.StartsWith("+"))
					{
						string serverChallenge64 = this.m_popClient.LastServerResponse;
						// The challenge is decoded and the response encoded with Encoding.Default,
						// so both sides of the digest use the same code page.
						string serverChallenge = Encoding.Default.GetString(Convert.FromBase64String(serverChallenge64.TrimStart('+',' ')));
					
						// The CRAM-MD5 response is "username digest", sent base64-encoded as a
						// single line.
						string clientCmd = this.m_username + " " + CramMD5Encoder.ComputeDigest(this.m_password, serverChallenge);
						string clientCmd64 = Convert.ToBase64String(Encoding.Default.GetBytes(clientCmd));

						this.m_popClient.SendCommand(clientCmd64);
						this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
						this.m_popClient.ReadLine();
						this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

						if (this.CheckLastResponse())
						{
							// The mode that succeeded is stored back. After a fallback it becomes
							// Plain (see below), so a later Connect goes straight to USER/PASS.
							this.m_authenticationMode = POP3AuthenticationMode.CRAM_MD5;
							this.DoOnLogin(true);
							return;
						}
						
						if (!this.m_tryPlainAuthentication)
						{
							throw new POP3LoginException(
								string.Format("Server returned an error response. {0}", this.m_popClient.LastServerResponse)
								);
						}
					}
					else if (!this.m_tryPlainAuthentication)
					{
						throw new POP3LoginException(
							string.Format("AUTH CRAM-MD5 command not supported. {0}", this.m_popClient.LastServerResponse)
							);
					}

					break;
				#endregion

				#region APOP
				case POP3AuthenticationMode.APOP:

					// The timestamp is null when the greeting had no "<...@...>" token or could
					// not be read. APOP is then skipped or refused, depending on
					// TryPlainAuthentication.
					if (this.m_serverTimestamp != null)
					{
						// The hash covers the timestamp including its angle brackets, followed by
						// the password, as APOP requires.
						this.m_popClient.SendCommand("APOP {0} {1}", 
							this.m_username, 
							CramMD5Encoder.ComputeMD5Hash(this.m_serverTimestamp + this.m_password)
							);
						this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
						this.m_popClient.ReadLine();
						this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

						if (this.CheckLastResponse())
						{
							this.m_authenticationMode = POP3AuthenticationMode.APOP;
							this.DoOnLogin(true);
							return;
						}

						if (!this.m_tryPlainAuthentication)
						{
							throw new POP3LoginException(
								string.Format("Server returned an error response. {0}", this.m_popClient.LastServerResponse)
								);
						}
					}
					else if (!this.m_tryPlainAuthentication)
					{
						throw new POP3LoginException("APOP command not supported.");
					}

					break;
				#endregion

			}

			#region Plain
			this.m_popClient.SendCommand("USER {0}", this.m_username);
			this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
			this.m_popClient.ReadLine();
			this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

			// Check server response
			if (!this.CheckLastResponse()) 
			{
				throw new POP3LoginException("Server returned an error response. No such user exists!");
			}

			this.m_popClient.SendCommand("PASS {0}", this.m_password);
			// The PASS line is logged with the password masked, unlike every other Tx entry.
			this.WriteLineToLog("{0}\tTx: PASS *******", DateTime.Now);
			this.m_popClient.ReadLine();
			this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);
			// Check server response
			if (!this.CheckLastResponse()) 
			{
				throw new POP3LoginException("Server returned an error response. Password is not valid!");
			}

			// Records that plain login was used, even when another mode was requested. Later
			// reconnects will not try the requested mode again.
			this.m_authenticationMode = POP3AuthenticationMode.Plain;
			this.DoOnLogin(true);
			#endregion
		}

		// Returns the number of messages in the inbox.
		private int GetNumberOfMessages()
		{				
			try
			{
				// if not connected
				this.CheckConnection();

				// status will return the total size of the mailbox and the number of messages.
				this.m_popClient.SendCommand("STAT");
				this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
				this.m_popClient.ReadLine();
				this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

				// Check server response
				if (this.CheckLastResponse()) 
				{
					// Parse the response
					string[] reply = this.m_popClient.LastServerResponse.Split(' ');
							
					// The STAT reply "+OK 3 1200" gives 3 messages. The second number, the mailbox
					// size, is ignored.
					if(reply.Length >= 2)
					{
						return int.Parse(reply[1]);
					}
					else
					{
						return -1;
					}
				}
				else
				{
					throw new POP3Exception(
						string.Format("Unable to execute STAT command! Server returned; {0}", this.m_popClient.LastServerResponse)
						);
				}
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (this.m_disableExceptions) 
				{
					return -1;
				}
				else
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Deletes a server-side POP3 Message.
		/// </summary>
		/// <param name="pop3Index">The index of the message to be deleted.</param>
		/// <param name="deleteFromCache">True to purge the copy of the message if cached, from memory cache.</param>
		public bool DeleteMessage(int pop3Index, bool deleteFromCache)
		{				
			try
			{
				// An index can be deleted only once per session. The server keeps the mark until
				// QUIT or RSET.
				if(this.m_removedMessages.Contains(pop3Index))
					throw new POP3Exception(
						string.Format("Message {0} has already been deleted?", pop3Index)
						);

				this.CheckPop3MessageIndex(pop3Index);
					
				// if not connected
				this.CheckConnection();

				this.m_popClient.SendCommand("DELE {0}", pop3Index);
				this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
				this.m_popClient.ReadLine();
				this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

				// Check server response
				if (this.CheckLastResponse()) 
				{
					// Update number of mails in memory.
					this.m_numberOfMessages--;

					// Either the cached copy is dropped, or it is kept and flagged. A kept copy is
					// counted in m_removedAndCachedCount so it stays visible through Count, the
					// indexer and the enumerator.
					if (deleteFromCache)
					{
						this.PurgeCacheMessage(pop3Index);
					}
					else if (this.HasCacheMessage(pop3Index)) 
					{
						this.GetCacheMessage(pop3Index).m_pop3MessageDeleted = true;
						this.m_removedAndCachedCount++;
					}

					// Recorded even when the message was never cached. GetMessageIndex, the
					// enumerator and Reset all rely on this list.
					this.m_removedMessages.Add(pop3Index);

					return true;
				}
				else
				{
					throw new POP3Exception(
						string.Format("Unable to delete message {0}. Server returned; {1}", pop3Index, this.m_popClient.LastServerResponse)
						);
				}
			}
			catch(Exception ex) 
			{
				this.TraceError(ex);
				if (this.m_disableExceptions) 
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Deletes all server-side messages.
		/// </summary>
		public bool DeleteAllMessages(bool deleteFromInboxCollection)
		{				
			try
			{
				// if not connected
				this.CheckConnection();

				bool success = true;
				int total = this.NumberOfMessages + this.m_removedMessages.Count;

				// With an empty cache, no cached copies need flagging or purging, so only DELE is
				// sent.
				if (this.m_messagesCache.Count == 0) 
				{
					for (int pop3Index = 1 ; pop3Index <= total ; pop3Index++) 
					{
						if (this.m_removedMessages.Contains(pop3Index)) continue;

						this.m_popClient.SendCommand("DELE {0}", pop3Index);
						this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
						this.m_popClient.ReadLine();
						this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

						if (this.CheckLastResponse()) this.m_removedMessages.Add(pop3Index);
						else success = false;
					}

					// Update number of mails in memory.
					this.m_numberOfMessages = 0;

					return success;
				}
				else
				{
					for (int pop3Index = 1 ; pop3Index <= total ; pop3Index++) 
					{
						// Messages already deleted earlier are not sent DELE again. Their cached
						// copies are still purged or flagged, according to the argument.
						if (this.m_removedMessages.Contains(pop3Index))
						{
							if (deleteFromInboxCollection) this.ClearMessagesCache(pop3Index);
							else if (this.HasCacheMessage(pop3Index)) this.GetCacheMessage(pop3Index).m_pop3MessageDeleted = true;

							continue;
						}

						this.m_popClient.SendCommand("DELE {0}", pop3Index);
						this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
						this.m_popClient.ReadLine();
						this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

						if (this.CheckLastResponse()) 
						{
							if (deleteFromInboxCollection) 
							{
								this.PurgeCacheMessage(pop3Index);
							}
							else if (this.HasCacheMessage(pop3Index))
							{
								this.m_removedAndCachedCount++;
								this.GetCacheMessage(pop3Index).m_pop3MessageDeleted = true;
							}
							this.m_removedMessages.Add(pop3Index);
						}
						else
						{
							success = false;
						}
					}

					// Update number of mails in memory.
					this.m_numberOfMessages = 0;

					return success;
				}
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (this.m_disableExceptions) 
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
		}

		public IAsyncResult BeginDeleteMessage(int pop3Index, bool deleteFromCache, AsyncCallback callback, object state)
		{
			Pop3AsyncDelegate_Index_YesNo func = new Pop3AsyncDelegate_Index_YesNo(this.DeleteMessage);
			return func.BeginInvoke(pop3Index, deleteFromCache, callback, state);
		}

		public bool EndDeleteMessage(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate_Index_YesNo func = (Pop3AsyncDelegate_Index_YesNo) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		public IAsyncResult BeginDeleteAllMessages(bool deleteFromCache, AsyncCallback callback, object state)
		{
			Pop3AsyncDelegate_YesNo func = new Pop3AsyncDelegate_YesNo(this.DeleteAllMessages);
			return func.BeginInvoke(deleteFromCache, callback, state);
		}

		public bool EndDeleteAllMessages(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate_YesNo func = (Pop3AsyncDelegate_YesNo) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		internal bool DeleteMessageByClientIndex(int index, bool deleteFromInboxCollection)
		{
			int pop3Index = this.GetMessageIndex(index);
			this.CheckPop3MessageIndex(pop3Index);
			return this.DeleteMessage(pop3Index, deleteFromInboxCollection);
		}

		/// <summary>
		/// Synchronizes the POP3 object with the POP3 server by issuing the NOOP (meaning, No Operation) POP3
		/// command.
		/// </summary>
		/// <remarks>The POP3 server will return an OK reply.</remarks>
		/// <returns>True if the method succeeded, false if it failed.</returns>
		public bool Noop()
		{
			try
			{
				// if not connected
				this.CheckConnection();

				this.m_popClient.SendCommand("NOOP");
				this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
				this.m_popClient.ReadLine();
				this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

				// Check server response
				if (this.CheckLastResponse()) 
				{
					return true;
				}
				else
				{
					throw new POP3Exception(
						string.Format("Unable to execute \"NOOP\" command. Server returned; {0}", this.m_popClient.LastServerResponse)
						);
				}
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (this.m_disableExceptions) 
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Synchronizes asynchronously the POP3 object with the POP3 server by issuing the NOOP (meaning, No Operation) POP3
		/// command.
		/// </summary>
		public IAsyncResult BeginNoop(AsyncCallback callback, object state)
		{
			Pop3AsyncDelegate func = new Pop3AsyncDelegate(this.Noop);
			return func.BeginInvoke(callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginNoop"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginNoop"/> call.</param>
		/// <returns>True if successful.</returns>
		public bool EndNoop(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate func = (Pop3AsyncDelegate) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		/// <summary>
		/// Resets the POP3 object by issuing the POP3 RSET command.
		/// </summary>
		/// <returns>True if the method succeeded, false if it failed.</returns>
		public bool Reset()
		{	
			// The count is invalidated before RSET is sent, so the next access issues STAT again
			// even if RSET fails.
			this.m_numberOfMessages = -1;

			try
			{
				// if not connected
				this.CheckConnection();

				this.m_popClient.SendCommand("RSET");
				this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
				this.m_popClient.ReadLine();
				this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

				// Check server response
				if (this.CheckLastResponse()) 
				{
					// RSET unmarks every deletion on the server. Cached copies lose their deleted
					// flag, and the deletion list and counter are cleared to match.
					for (int i = 0; i < this.m_removedMessages.Count; i++) 
					{
						if(this.HasCacheMessage((int) this.m_removedMessages[i]))
						{
							this.GetCacheMessage((int) this.m_removedMessages[i]).m_pop3MessageDeleted = false;
						}
					}
					this.m_removedMessages.Clear();
					this.m_removedAndCachedCount = 0;
					return true;
				}
				else
				{
					throw new POP3Exception(
						string.Format("Unable to execute \"RSET\" command. Server returned; {0}", this.m_popClient.LastServerResponse)
						);
				}
			}
			catch (Exception ex)
			{
				this.TraceError(ex);
				if (this.m_disableExceptions) 
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Resets asynchronously the POP3 object with the POP3 server by issuing the RSET POP3
		/// command.
		/// </summary>
		public IAsyncResult BeginReset(AsyncCallback callback, object state)
		{
			Pop3AsyncDelegate func = new Pop3AsyncDelegate(this.Reset);
			return func.BeginInvoke(callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginReset"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginReset"/> call.</param>
		/// <returns>True if successful.</returns>
		public bool EndReset(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate func = (Pop3AsyncDelegate) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}


		/// <summary>
		/// Initializes a <see cref="MailMessage"/> instance with a size and id information and return the associated mime raw stream.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <returns>A <see cref="MailMessage"/> mime raw stream containing the message.</returns>
		public MailMessage DownloadMessage(int pop3Index)
		{
			return this.DownloadMessage(pop3Index, true);
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="cacheMessage">True to cache the message in the <see cref="Inbox"/> collection.</param>
		/// <returns>A <see cref="MailMessage"/> mime raw stream containing the message.</returns>
		public MailMessage DownloadMessage(int pop3Index, bool cacheMessage)
		{
			try
			{
				this.CheckPop3MessageIndex(pop3Index);

				// A deleted message can be returned only from the cache. Its cached copy is
				// returned without downloading it again.
				if (this.m_removedMessages.Contains(pop3Index) && !this.HasCacheMessage(pop3Index)) 
				{
					throw new Exception(
						string.Format("Unable to retrieve the message '{0}'. The message has been deleted and does not exist in the local cache.", pop3Index)
						);
				}

				MailMessage message;
				// With cacheMessage true the message is created in the cache if missing. With
				// false, an existing cached copy is still reused, but a new one is not stored.
				if (cacheMessage)
				{
					message = this.GetCacheMessage(pop3Index);
				}
				else if (this.HasCacheMessage(pop3Index))
				{
					message = this.GetCacheMessage(pop3Index);
				}
				else
				{
					message = new MailMessage(this, pop3Index);
				}	

				if (!message.m_pop3MessageDeleted) 
				{
					message.DownloadMessage();
				}

				return message;
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (m_disableExceptions)
				{
					return null;
				}
				else
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server as is.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <returns>A <see cref="string"/> containing the message.</returns>
		public string DownloadRawMessage(int pop3Index)
		{
			StringBuilder contents = new StringBuilder(2048);
			StringWriter writer = new StringWriter(contents);
			bool success = this.DownloadRawMessage(pop3Index, writer);

			if (success)
			{
				return writer.GetStringBuilder().ToString();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server and save it to a stream.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="stream">The stream to store retrieved content.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawMessage(int pop3Index, Stream stream)
		{
			return this.DownloadRawMessage(pop3Index, stream, Encoding.Default);
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server and save it to a stream.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="stream">The stream to store retrieved content.</param>
		/// <param name="encoding">The encoding to be use when saving.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawMessage(int pop3Index, Stream stream, Encoding encoding)
		{
			// The writer is flushed but not closed, so the caller's stream stays open.
			StreamWriter writer = new StreamWriter(stream, encoding);
			bool success = this.DownloadRawMessage(pop3Index, writer);
			writer.Flush();
			return success;
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server and save it to a file.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="fileName">The name of the file to store retrieved content.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawMessage(int pop3Index, string fileName)
		{
			return this.DownloadRawMessage(pop3Index, fileName, Encoding.Default);
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server and save it to a file.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="fileName">The name of the file to store retrieved content.</param>
		/// <param name="encoding">The encoding to be use when saving.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawMessage(int pop3Index, string fileName, Encoding encoding)
		{
			// The file is overwritten, not appended, and is closed even when the download fails.
			StreamWriter writer = new StreamWriter(fileName, false, encoding);
			bool success = this.DownloadRawMessage(pop3Index, writer);
			writer.Close();
			return success;
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server directly to an instance of a object derived from TextWriter.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="writer">The object derived from <see cref="TextWriter"/>, to contain of retrieved raw content.</param>
		/// <returns>True if the method was successful, false if not.</returns>
		public bool DownloadRawMessage(int pop3Index, TextWriter writer)
		{
			try
			{
				// Cleared at the start so that an Abort from an earlier download does not stop
				// this one.
				this.m_aborted = false;

				this.CheckPop3MessageIndex(pop3Index);
					
				// if not connected
				this.CheckConnection();

				this.m_popClient.SendCommand("RETR {0}", pop3Index);
				this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
				this.m_popClient.ReadLine();
				this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

				// Check server response
				if (this.CheckLastResponse()) 
				{
					// Passing 0 makes the size come from the RETR reply.
					this.DownloadMessageContentTo(writer, 0);
					return true;
				}
				else
				{
					throw new POP3Exception(
						string.Format("Unable to retrieve message {0}. Server returned: {1}.", pop3Index, this.m_popClient.LastServerResponse)
						);
				}
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (m_disableExceptions)
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
		}
		
		/// <summary>
		/// Asynchronously downloads a message.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		public IAsyncResult BeginDownloadMessage(int pop3Index, AsyncCallback callback, object state)
		{
			return this.BeginDownloadMessage(pop3Index, true, callback, state);
		}

		/// <summary>
		/// Asynchronously downloads a message.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="cacheMessage">True to cache the message in the <see cref="Inbox"/> collection.</param>
		public IAsyncResult BeginDownloadMessage(int pop3Index, bool cacheMessage, AsyncCallback callback, object state)
		{
			// The delegate type selects which DownloadMessage overload is bound: the public (int,
			// bool) one.
			Pop3AsyncDelegate_Index_YesNo__msg func = new Pop3AsyncDelegate_Index_YesNo__msg(this.DownloadMessage);
			return func.BeginInvoke(pop3Index, cacheMessage, callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginDownloadMessage"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginDownloadMessage"/> call.</param>
		/// <returns>A <see cref="MailMessage"/> instance.</returns>
		public MailMessage EndDownloadMessage(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate_Index_YesNo__msg func = (Pop3AsyncDelegate_Index_YesNo__msg) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		/// <summary>
		/// Asynchronously downloads a raw message.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		public IAsyncResult BeginDownloadRawMessage(int pop3Index, TextWriter writer, AsyncCallback callback, object state)
		{
			// The delegate signature binds the TextWriter overload of DownloadRawMessage.
			Pop3AsyncDelegate_Index_Writer func = new Pop3AsyncDelegate_Index_Writer(this.DownloadRawMessage);
			return func.BeginInvoke(pop3Index, writer, callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginDownloadRawMessage"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginDownloadRawMessage"/> call.</param>
		/// <returns>True if successful.</returns>
		public bool EndDownloadRawMessage(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate_Index_Writer func = (Pop3AsyncDelegate_Index_Writer) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		/// <summary>
		/// Asynchronously downloads a raw message.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		public IAsyncResult BeginDownloadRawMessage(int pop3Index, AsyncCallback callback, object state)
		{
			// The delegate signature binds the overload that returns the message as a string.
			Pop3AsyncDelegate_Index__string func = new Pop3AsyncDelegate_Index__string(this.DownloadRawMessage);
			return func.BeginInvoke(pop3Index, callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginDownloadRawMessage"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginDownloadRawMessage"/> call.</param>
		/// <returns>A string containg the raw message.</returns>
		public string EndDownloadRawMessageString(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate_Index__string func = (Pop3AsyncDelegate_Index__string) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		/// <summary>
		/// Retrieves a previously specified email header from the POP3 server as is.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <returns>A <see cref="string"/> containing the message header.</returns>
		public string DownloadRawHeader(int pop3Index)
		{
			StringBuilder contents = new StringBuilder(512);
			StringWriter writer = new StringWriter(contents);
			bool success = this.DownloadRawHeader(pop3Index, writer);

			if (success)
			{
				return writer.GetStringBuilder().ToString();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Retrieves a previously specified message header from the POP3 server and save it to a stream.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="stream">The stream to store retrieved content.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawHeader(int pop3Index, Stream stream)
		{
			return this.DownloadRawHeader(pop3Index, stream, Encoding.Default);
		}

		/// <summary>
		/// Retrieves a previously specified message header from the POP3 server and save it to a stream.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="stream">The stream to store retrieved content.</param>
		/// <param name="encoding">The encoding to be use when saving.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawHeader(int pop3Index, Stream stream, Encoding encoding)
		{
			StreamWriter writer = new StreamWriter(stream, encoding);
			bool success = this.DownloadRawHeader(pop3Index, writer);
			writer.Flush();
			return success;
		}

		/// <summary>
		/// Retrieves a previously specified message header from the POP3 server and save it to a stream.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="fileName">The name of the file to store retrieved content.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawHeader(int pop3Index, string fileName)
		{
			return this.DownloadRawHeader(pop3Index, fileName, Encoding.Default);
		}

		/// <summary>
		/// Retrieves a previously specified email from the POP3 server and save it to a file.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="fileName">The name of the file to store retrieved content.</param>
		/// <param name="encoding">The encoding to be use when saving.</param>
		/// <returns>True if the message is retrieved, false if not.</returns>
		public bool DownloadRawHeader(int pop3Index, string fileName, Encoding encoding)
		{
			StreamWriter writer = new StreamWriter(fileName, false, encoding);
			bool success = this.DownloadRawHeader(pop3Index, writer);
			writer.Close();
			return success;
		}

		/// <summary>
		/// Retrieves a previously specified message header from the POP3 server directly to an instance of a object derived from TextWriter.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		/// <param name="writer">The object derived from <see cref="TextWriter"/>, to contain the retrieved raw content.</param>
		/// <returns>True if the method was successful, false if not.</returns>
		public bool DownloadRawHeader(int pop3Index, TextWriter writer)
		{
			try
			{
				this.m_aborted = false;

				this.CheckPop3MessageIndex(pop3Index);
					
				// if not connected
				this.CheckConnection();

				// TOP with 0 lines returns the header block only. Its reply usually carries no
				// size, so progress uses the 2048 fallback.
				this.m_popClient.SendCommand("TOP {0} 0", pop3Index);
				this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
				this.m_popClient.ReadLine();
				this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

				// Check server response
				if (this.CheckLastResponse()) 
				{
					this.DownloadMessageContentTo(writer, 0);
					return true;
				}
				else
				{
					throw new POP3Exception(
						string.Format("Unable to retrieve message {0} headers. Server returned; {1}", pop3Index, this.m_popClient.LastServerResponse)
						);
				}
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				if (m_disableExceptions)
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Asynchronously downloads a raw message heasder.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		public IAsyncResult BeginDownloadRawHeader(int pop3Index, TextWriter writer, AsyncCallback callback, object state)
		{
			Pop3AsyncDelegate_Index_Writer func = new Pop3AsyncDelegate_Index_Writer(this.DownloadRawHeader);
			return func.BeginInvoke(pop3Index, writer, callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginDownloadRawHeader"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginDownloadRawHeader"/> call.</param>
		/// <returns>True if successful.</returns>
		public bool EndDownloadRawHeader(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate_Index_Writer func = (Pop3AsyncDelegate_Index_Writer) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}


		/// <summary>
		/// Asynchronously downloads a raw message header.
		/// </summary>
		/// <param name="pop3Index">The index of the message to retrieve.</param>
		public IAsyncResult BeginDownloadRawHeader(int pop3Index, AsyncCallback callback, object state)
		{
			Pop3AsyncDelegate_Index__string func = new Pop3AsyncDelegate_Index__string(this.DownloadRawHeader);
			return func.BeginInvoke(pop3Index, callback, state);
		}

		/// <summary>
		/// Get the results from a previous <see cref="BeginDownloadRawHeader"/>.
		/// </summary>
		/// <param name="ar">An <see cref="IAsyncResult"/> generated from previous <see cref="BeginDownloadRawHeader"/> call.</param>
		/// <returns>A string containg the raw message header.</returns>
		public string EndDownloadRawHeaderString(IAsyncResult ar)
		{
			if (ar == null) throw new ArgumentNullException("ar");
			// wait for result
			if (!ar.IsCompleted) ar.AsyncWaitHandle.WaitOne();
			Pop3AsyncDelegate_Index__string func = (Pop3AsyncDelegate_Index__string) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
			return func.EndInvoke(ar);
		}

		/// <summary>
		/// Aborts the download of a message.
		/// </summary>
		/// <remarks>Call this function from delegate function 
		/// assigned to <see cref="ProgressEventHandler"/> to abort the download
		/// process.</remarks>
		public void Abort()
		{
			this.m_aborted = true;
		}

		/// <summary>
		/// Copies one dot-terminated multi-line reply into the writer and returns the number of
		/// characters written, counting 2 for each CRLF. A messageSize of 0 means the size is read
		/// from the reply line that is already in LastServerResponse. That value is only used as
		/// the total for progress events.
		/// </summary>
		private int DownloadMessageContentTo(TextWriter writer, int messageSize)
		{
			string currentLine = null;
			int position = 0;
			bool complete = false;
			// The reply "+OK 1200 octets" gives 1200. A reply with no second token, such as a bare
			// "+OK" to TOP, fails to parse, so 2048 is used instead.
			if (messageSize == 0)
			{
				try
				{
					messageSize = int.Parse(this.m_popClient.LastServerResponse.Split(' ')[1]);
				}
				catch
				{
					messageSize = 2048;
				}
			}
			// Abort is checked only here, before each line is read. Abort therefore stops the copy
			// at the next line boundary, not in the middle of a line.
			while (!m_aborted) 
			{
				try
				{
					string line = this.m_popClient.ReadLine();
								
					// A lone "." ends the reply. Any other line starting with "." is dot-stuffed,
					// so its first dot is dropped: "..x" becomes ".x".
					if (line.StartsWith(".")) 
					{
						// One line is always held back. This lets the final line be written
						// without a CRLF. For example, lines "a", "bc", "." write "a\r\n"
						// (position 3) and then "bc" (position 5).
						if (line.Length == 1) 
						{
							// Retrieval is complete.
							if (currentLine != null && currentLine.Length > 0)
							{
								// Last line, we do not append CRLF 
								// we report to keep track of size.
								writer.Write(currentLine);
								position += currentLine.Length;
								// The total passed is never smaller than position. Handlers
								// therefore never see position above length, even when the size
								// estimate was too small.
								this.DoOnProgress(position, messageSize >= position ? messageSize : position);
							}
							complete = true;
							break;
						} 
						else 
						{
							//This is byte stuffing, remove the first dot
							//all remaining characters are part of the message.
							//RFC1939 #
							line = line.Substring(1);
						}
					}

					if (currentLine != null)
					{
						writer.WriteLine(currentLine);
						// The 2 counts the CRLF that WriteLine appends to the held line.
						position += currentLine.Length + 2;
						this.DoOnProgress(position, messageSize >= position ? messageSize : position);
					}

					// Hold on to the line so we don't written all lines and CRLFs
					// like this we can remove last line.
					currentLine = line;
				}
				catch (CommunicationException cex)
				{
					// A handler must set WaitForServer to true to retry the read. With no handler
					// the value stays false, and the communication error is rethrown.
					bool waitForServer = false;
					this.DoOnTimeout(ref waitForServer);

					if (waitForServer)
					{
						continue;
					}
					else
					{
						throw cex;
					}
				}
				catch (Exception ex)
				{
					this.TraceError(ex);
					throw ex;
				}
			}

			if (!complete)
			{
				// After Abort, the rest of the reply is read and discarded up to the lone ".",
				// so the next reply is read from its start.
				string rest = this.m_popClient.ReadLine();
				while (rest != null && rest != ".")
				{
					rest = this.m_popClient.ReadLine();
				}
			}

			// The writer is flushed but not closed. Callers own it, and a message's mime stream
			// stays open for parsing.
			writer.Flush();
			return position;
		}

		internal bool InitMessage(MailMessage message)
		{
			this.CheckPop3MessageIndex(message.m_serverIndex);
					
			// if not connected
			this.CheckConnection();

			// LIST n answers "+OK n size", so the size is the third token. A missing or bad size
			// leaves 0, and the RETR reply supplies it later.
			this.m_popClient.SendCommand("LIST {0}", message.m_serverIndex);
			this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
			this.m_popClient.ReadLine();
			this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

			// Check server response
			if (this.CheckLastResponse()) 
			{
				try
				{
					message.m_messageSize = int.Parse(this.m_popClient.LastServerResponse.Split(' ')[2]);
				}
				catch
				{
					message.m_messageSize = 0;
				}
			}
			else
			{
				message.m_messageSize = 0;
			}

			message.m_serverID = "";
			// UIDL n answers "+OK n id". If the id cannot be read, m_serverID stays "".
			this.m_popClient.SendCommand("UIDL {0}", message.m_serverIndex);
			this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
			this.m_popClient.ReadLine();
			this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

			if (this.CheckLastResponse())
			{
				try
				{
					message.m_serverID = this.m_popClient.LastServerResponse.Split(' ')[2];
				}
				catch{}
			}

			// Always reports success, so the message is marked as initiated even when LIST or UIDL
			// failed.
			return true;
		}

		internal bool DownloadMessage(MailMessage message)
		{
			if (!message.m_pop3MessageInitiated)
			{
				message.m_pop3MessageInitiated = this.InitMessage(message);
			}
			else
			{
				this.CheckPop3MessageIndex(message.m_serverIndex);
				this.CheckConnection();
			}

			this.m_aborted = false;
			
			this.m_popClient.SendCommand("RETR {0}", message.m_serverIndex);
			this.WriteLineToLog("{0}\tTx: {1}", DateTime.Now, this.m_popClient.LastClientRequest);
			this.m_popClient.ReadLine();
			this.WriteLineToLog("{0}\tRx: {1}", DateTime.Now, this.m_popClient.LastServerResponse);

			// Check server response
			if (this.CheckLastResponse()) 
			{
				// Rewinds the mime stream so that a repeated download writes from the start.
				message.m_mimeStream.Seek(0, SeekOrigin.Begin);
				StreamWriter streamWriter = new StreamWriter(message.m_mimeStream, message.m_readerEncoding) { NewLine = "\r\n" };
				// The size is replaced by the character count actually written.
				message.m_messageSize = this.DownloadMessageContentTo(streamWriter, message.m_messageSize);
				
				message.m_headerDownloaded = true;
				message.m_messageDownloaded = true;
				message.ParseMessage();
				this.DoOnDownloadMessage(message.POP3MessageIndex, message);
				return true;
			}
			else
			{
				throw new POP3Exception
					(
					string.Format("Unable to retrieve message {0}. Server returned; {1}", message.m_serverIndex, this.m_popClient.LastServerResponse)
					);
			}
		}

		internal bool DownloadHeader(MailMessage message)
		{
			if (!message.m_pop3MessageInitiated)
			{
				message.m_pop3MessageInitiated = this.InitMessage(message);
			}

			try
			{
				this.m_aborted = false;
			
				// DownloadRawHeader returns null only when exceptions are disabled. Otherwise its
				// POP3Exception arrives directly; both paths end in the fallback below.
				string headers = this.DownloadRawHeader(message.m_serverIndex);

				if (headers == null) 
				{
					throw new POP3Exception("Unable to get header!");
				}
				
				StringReader reader = new StringReader(headers);

				message.m_headers.LoadFromTextReader(reader);
				message.m_headerDownloaded = true;
				message.ParseHeaders();
				this.DoOnDownloadHeader(message.POP3MessageIndex, message.m_headers);
				return true;
			}
			catch(POP3Exception ex)
			{
				this.TraceError(ex);
				// When TOP fails, the full message is downloaded instead. That path raises
				// OnDownloadMessage, not OnDownloadHeader.
				return this.DownloadMessage(message);
			}
			catch(Exception ex)
			{
				this.TraceError(ex);
				throw ex;
			}
		}

		////////////////////////////////////////////////////
		// Message Collection Display Functions/Procedures
		/////////////////////////////////////////////

		private void Repaginate()
		{
			// A page size that is zero, negative or larger than the mailbox puts the whole mailbox
			// on one page. Reading NumberOfMessages here can issue STAT.
			if(this.m_pageSize <= 0 || this.m_pageSize > this.NumberOfMessages)
			{
				this.m_pageSize = this.NumberOfMessages;
			}

			this.m_pageCount = this.m_pageSize > 0 ? 
				Convert.ToInt32(Math.Ceiling((double) this.NumberOfMessages / (double) this.m_pageSize)) : 
				0;

			// An out-of-range page falls back to page 1. With an empty mailbox the page count is
			// 0, so the result is page 1 with PageStart 0 and PageEnd -1.
			if(this.m_page <= 0 || this.m_page > this.m_pageCount)
			{
				this.m_page = 1;
			}

			// Start and end are zero-based client indexes. For example, 23 messages with a page
			// size of 10 give 3 pages. Page 3 spans 20 to 29, and the end is clamped to 22 below.
			this.m_pageStart = (this.m_page - 1) * this.m_pageSize;
			this.m_pageEnd = (this.m_page * this.m_pageSize) - 1;

			if(this.m_pageEnd > this.NumberOfMessages - 1)
			{
				this.m_pageEnd = this.NumberOfMessages - 1;
			}
		}

		#endregion

		#region Message Collection Traking Methods

				#region ERROR Methods

		private void TraceError(string errorMessage)
		{
			this.m_lastError = errorMessage;
			// A plain message is wrapped in an Exception so that LastException always matches
			// LastError.
			this.m_lastException = new Exception(errorMessage);
			this.WriteLineToLog("{0}\tERROR: {1}", DateTime.Now, errorMessage);
			this.DoOnError();
		}

		private void TraceError(Exception ex)
		{
			this.m_lastError = ex.Message;
			this.WriteLineToLog("{0}\tERROR: {1}", DateTime.Now, ex.Message);
			this.m_lastException = ex;
			this.DoOnError();
		}

				#endregion

				#region Cache Methods

		private bool HasCacheMessage(int pop3Index)
		{
			return this.m_messagesCache.ContainsKey(pop3Index);
		}

		private MailMessage GetCacheMessage(int pop3Index)
		{
			// The Hashtable indexer yields null for a missing key, so every lookup through this
			// method adds an entry.
			MailMessage message = (MailMessage) this.m_messagesCache[pop3Index];

			if (message == null)
			{
				message = new MailMessage(this, pop3Index);
				this.m_messagesCache[pop3Index] = message;
			}

			return message;
		}

		/// <summary>
		/// Maps a zero-based client index to a one-based POP3 index. Each message deleted in this
		/// session with a POP3 index at or below the running result, and not kept in the cache,
		/// shifts the result up by one. For example, with message 2 deleted and not cached, client
		/// index 1 becomes 2 and then 3. Deleted messages that are still cached keep their place,
		/// which matches Count.
		/// </summary>
		internal int GetMessageIndex(int clientIndex)
		{
			clientIndex++;
			ArrayList removed = (ArrayList) this.m_removedMessages.Clone();
			removed.Sort();
			for (int i = 0; i < removed.Count ; i++)
			{
				// Entries are compared in ascending order, each against the value
				// already advanced by earlier entries.
				if((int) removed[i] <= clientIndex &&
					!this.HasCacheMessage((int) removed[i]))
				{
					clientIndex++;
				}
			}
			return clientIndex;
		}

		private void CheckPop3MessageIndex(int pop3Index)
		{
			if(pop3Index < 1 || pop3Index > this.NumberOfMessages + this.m_removedMessages.Count)
				throw new POP3Exception("No such message exists!");
		}

		private void PurgeCacheMessage(int pop3Index)
		{
			this.m_messagesCache.Remove(pop3Index);
		}

		/// <summary>
		/// No cached deleted copies remain after this, so the counter is reset. The deletion list
		/// is kept, so indexes still skip those messages.
		/// </summary>
		public void ClearMessagesCache()
		{
			this.m_messagesCache.Clear();
			this.m_removedAndCachedCount = 0;
		}

		public void ClearMessagesCache(int pop3Index)
		{
			if (this.HasCacheMessage(pop3Index))
			{
				// Decrements only for an entry that was both cached and deleted, mirroring the
				// increment in DeleteMessage.
				if (this.m_removedMessages.Contains(pop3Index))
				{
					this.m_removedAndCachedCount--;
				}
				this.PurgeCacheMessage(pop3Index);
			}
		}

		public void ClearRemovedMessagesFromCache()
		{
			for (int i = 0 ; i < this.m_removedMessages.Count ; i++)
			{
				this.PurgeCacheMessage((int) this.m_removedMessages[i]);
			}
			this.m_removedAndCachedCount = 0;
		}


				#endregion

				#region Logging Methods

		/// <summary>
		/// The target is chosen once, on the first log write with logging enabled. Changing
		/// MemoryLogging or LogFile later has no effect on an existing logger.
		/// </summary>
		public void CreateLogger()
		{
			if (this.m_memoryLogging)
			{
				this.m_logger = new StringWriter();
			}
			else
			{
				this.m_logger = new StreamWriter(this.m_logFile, this.m_appendLog);
							((StreamWriter) this.m_logger).AutoFlush = true;
			}

			// m_logger is already assigned, so this header line does not call CreateLogger again.
			this.WriteLineToLog(string.Format("devMail.Net ({0}-{1})", 
				Assembly.GetExecutingAssembly().GetName().Version.ToString(), 
				this.LicenseMode));
		}

		public void WriteToLog(string value)
		{
			if (this.m_enableLogging)
			{
				if (this.m_logger == null) this.CreateLogger();
				this.m_logger.Write(value);
			}
		}

		public void WriteToLog(string format, params object[] args)
		{
			if (this.m_enableLogging)
			{
				if (this.m_logger == null) this.CreateLogger();
				this.m_logger.Write(format, args);
			}
		}

		public void WriteLineToLog(string value)
		{
			if (this.m_enableLogging)
			{
				if (this.m_logger == null) this.CreateLogger();
				this.m_logger.WriteLine(value);
			}
		}

		public void WriteLineToLog(string format, params object[] args)
		{
			if (this.m_enableLogging)
			{
				if (this.m_logger == null) this.CreateLogger();
				this.m_logger.WriteLine(format, args);
			}
		}

		public string GetLog()
		{
			if (this.m_logger != null)
			{
				if (this.m_logger is StringWriter) 
				{
					return ((StringWriter) this.m_logger).GetStringBuilder().ToString();
				}
				else
				{
					// FileShare.ReadWrite allows reading while the log writer holds the file open.
					using (StreamReader logReader = new StreamReader(new FileStream(m_logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
					{
						return logReader.ReadToEnd();
					}
				}
			}
			else
			{
				// Returns an empty string until the first entry has been logged.
				return string.Empty;
			}
		}
				#endregion
		#endregion

		#region Nested Types

		internal class Pop3Enumerator : IEnumerator
		{
			private POP3 m_pop3;
			private int m_index = 0;

			internal Pop3Enumerator(POP3 pop3)
			{
				this.m_pop3 = pop3;
			}

			public object Current
			{
				// m_index is already a one-based POP3 index. Reading Current creates a cache
				// entry.
				get { return this.m_pop3.GetCacheMessage(this.m_index); }
			}

			public bool MoveNext()
			{
				// Starts from 0 and increments before testing, so the first position is POP3 index
				// 1. The bound adds deleted messages back because NumberOfMessages shrinks with
				// each DELE.
				while (++this.m_index <= this.m_pop3.NumberOfMessages + this.m_pop3.m_removedMessages.Count)
				{
					// Skip messages removed from the server unless they are still cached.
					if (!this.m_pop3.m_removedMessages.Contains(this.m_index) || this.m_pop3.HasCacheMessage(this.m_index))
					{
						break;
					}
				}
				return this.m_index <= this.m_pop3.NumberOfMessages + this.m_pop3.m_removedMessages.Count;
			}

			public void Reset()
			{
				this.m_index = 0;
			}
		}

		internal delegate bool Pop3AsyncDelegate();
		internal delegate bool Pop3AsyncDelegate_Index(int index);
		internal delegate bool Pop3AsyncDelegate_Index_Writer(int index, TextWriter writer);
		internal delegate bool Pop3AsyncDelegate_Index_YesNo(int index, bool yesNo);
		internal delegate MailMessage Pop3AsyncDelegate_Index_YesNo__msg(int index, bool yesNo);
		internal delegate string Pop3AsyncDelegate_Index__string(int index);
		internal delegate bool Pop3AsyncDelegate_YesNo(bool yesNo);

		#endregion

	}
}
