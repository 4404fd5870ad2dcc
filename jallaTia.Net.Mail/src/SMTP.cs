/*
 * Runs an SMTP client session over a ClientSocket: connect and read the greeting, send EHLO or
 * HELO, optionally authenticate, send each message with MAIL FROM, RCPT TO and DATA, then send
 * QUIT. SendMessage wraps one whole session around a single send, or around one send per row of a
 * merge DataTable. Callers can also run the same steps by hand with TransactionStart, then
 * TransmitMessage, then TransactionEnd. Every server reply passes through ReadResponse, which
 * stores the reply in shared state that the checks and error texts then read. Failures go through
 * TraceError into LastError and LastException; when DisableExceptions is set, the public methods
 * return false instead of throwing. Begin/End pairs run the blocking methods on delegate threads.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Threading;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.ComponentModel;

using jallaTia.Net.Mail.Utils;
using jallaTia.Net.Mail.IO;
using jallaTia.Net.Mail.Codecs;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// LicenseManager.Validate in the constructor resolves the license through this provider.
	/// </summary>
	[LicenseProvider(typeof(DevMailLicenseProvider))]
	public class SMTP : IDisposable
	{
		/// <summary>
		/// Shared by every instance. The first constructor to run validates and stores it, and
		/// later instances reuse it. MachineCode, DemoMode and LicenseMode read it, and SendMessage
		/// refuses a merge table while its DemoMode is set.
		/// </summary>
		private static DevMailLicenseProvider.devMailLicense m_license = null;

		/// <summary>
		/// These three delegate types match the signatures of
		/// TransactionStart/TransactionEnd/Reset, the public TransmitMessage and
		/// SendMessage(message, table). This lets BeginInvoke run those methods, and lets the End
		/// methods recover the same delegate from the AsyncResult.
		/// </summary>
		internal delegate bool TransactionCallback();
		internal delegate bool TransmitCallback(MailMessage message);
		internal delegate bool SendMessageCallback(MailMessage message, DataTable mergeTable);

		#region Smtp Events
	
		/// <summary>
		/// Fires every time a SMTP object connects to a server.
		/// </summary>
		public event SMTPConnectEventHandler OnConnect;

		/// <summary>
		/// Fires after a SMTP object disconnects from a server.
		/// </summary>
		public event SMTPDisconnectEventHandler OnDisconnect;

		/// <summary>
		/// Fires after SMTP object tries to login.
		/// </summary>
		public event SMTPLoginEventHandler  OnLogin;

		/// <summary>
		/// Fires when an error occurs.
		/// </summary>
		public event SMTPErrorEventHandler OnError;

		/// <summary>
		/// Fires before a message is sent.
		/// </summary>
		public event SMTPBeforeSendEventHandler OnBeforeSend;

		/// <summary>
		/// Fires after a message is sent.
		/// </summary>
		public event SMTPAfterSendEventHandler OnAfterSend;

		/// <summary>
		/// SendMessage raises this once per merge run, after the row loop or from one of its error
		/// paths, with the merge table and the ExpandedErrors text.
		/// </summary>
		public event SMTPMergeCompleteEventHandler OnMergeComplete;

		/// <summary>
		/// TransmitMessage raises this with position 0 before DATA content is written, and again
		/// after each line of the MIME stream, always with the stream length as the total.
		/// </summary>
		public event ProgressEventHandler OnProgress;
		#endregion
	
		/// <summary>
		/// AuthLogin turns a null value into an empty string before it sends anything, so null
		/// credentials are sent as empty ones.
		/// </summary>
		private string m_username = null;
		private string m_password = null;

		private string m_hostname = "localhost";
		private int m_port = 25;

		/// <summary>
		/// EstablishSocket replaces this for each transaction. It is set to null by TransactionEnd,
		/// by an abort during DATA and by Dispose, and CheckConnection treats null as not
		/// connected.
		/// </summary>
		private ClientSocket m_smtpClient = null;
		/// <summary>
		/// Reported through Connected only; CheckConnection asks the socket itself and does not
		/// read this flag.
		/// </summary>
		private bool m_connected = false;

		/// <summary>
		/// These four values are copied onto the socket only when EstablishSocket creates it, so a
		/// change takes effect on the next connection.
		/// </summary>
		private int m_sendTimeout = 10000;
		private int m_receiveTimeout = 60000;
		private int m_sendBufferSize = 4196;
		private int m_receiveBufferSize = 128;

		/// <summary>
		/// With the default true, TransactionStart, TransactionEnd, Reset, TransmitMessage and
		/// SendMessage report failure by returning false and keep the error in LastError and
		/// LastException.
		/// </summary>
		private bool m_disableExceptions = true;
		private Exception m_lastException = null;
		private string m_lastError = string.Empty;

		private AddressCollection m_acceptedRecipients = null;
		private AddressCollection m_refusedRecipients = null;
		private AddressCollection m_testModeRecipients = null;

		/// <summary>
		/// Abort may set this from another thread. It is cleared at the start of SendMessage and of
		/// each internal TransmitMessage, so an Abort made before those calls is lost. It is
		/// checked before each DATA line and between merge rows.
		/// </summary>
		private bool m_aborted = false;

		// New string initialized to the DNS host name for the local machine        
		private string m_helloString = System.Net.Dns.GetHostName();

		/// <summary>
		/// The logging fields are read only when the first write creates m_logger. Changing
		/// MemoryLogging, LogFile or AppendLog later has no effect on the logger already in use.
		/// </summary>
		private string m_logFile = null;
		private TextWriter m_logger = null;
		private bool m_memoryLogging = true;
		private bool m_enableLogging = false;
		private bool m_appendLog = true;

		/// <summary>
		/// Holds the full reply from ReadResponse, every line followed by a line break.
		/// ClientSocket.LastServerResponse holds only the last line read.
		/// </summary>
		private string m_lastResponse = string.Empty;
		/// <summary>
		/// The merge loop sets this after a row fails, so that the next TransmitMessage first sends
		/// RSET to clear the half-finished mail transaction on the server. A row that succeeds
		/// clears it again.
		/// </summary>
		private bool m_useReset = false;
		/// <summary>
		/// When false, a single refused recipient makes TransmitMessage reset the transaction and
		/// throw, even if other recipients were accepted.
		/// </summary>
		private bool m_allowRefusedRecipients = true;

		/// <summary>
		/// Specifies what is to be performed after an SMTP authentication error occurs. This is also used to initialize
		/// Action property of an SMTPLoginEventArgs object.
		/// </summary>
		private SMTPLoginAction m_defaultLoginAction = SMTPLoginAction.TryToSend;

		public SMTP() : this("localhost", 25, null, null) 
		{
		}

		public SMTP(string host, int port) : this(host, port, null, null) 
		{
		}

		public SMTP(string username, string password) : this("localhost", 25, username, password) 
		{
		}

		/// <summary>
		/// No connection is made here; EstablishSocket connects later using these values. The
		/// shorter constructors supply "localhost", port 25 and null credentials.
		/// </summary>
		public SMTP(string host, int port, string username, string password) 
		{
			if(m_license == null)
			{
				m_license = (DevMailLicenseProvider.devMailLicense)
					LicenseManager.Validate(this.GetType(), this);
			}

			m_hostname = host;
			m_port = port;
			m_username = username;
			m_password = password;
		}

		/// <summary>
		/// Dispose(false) closes nothing, because only the disposing path touches the socket.
		/// </summary>
		~SMTP()
		{
			Dispose(false);
		}

		public bool DisableExceptions
		{
			get
			{
				return m_disableExceptions;
			}
			set
			{
				m_disableExceptions = value;
			}
		}

		public string Host
		{
			get
			{
				return m_hostname;
			}
			set
			{
				m_hostname = value;
			}
		}

		public int Port
		{
			get
			{
				return m_port;
			}
			set
			{
				m_port = value;
			}
		}

		public string Username
		{
			get
			{
				return m_username;
			}
			set
			{
				m_username = value;
			}
		}

		public string Password
		{
			get
			{
				return m_password;
			}
			set
			{
				m_password = value;
			}
		}

		public SMTPLoginAction DefaultLoginAction
		{
			get
			{
				return m_defaultLoginAction;
			}
			set
			{
				m_defaultLoginAction = value;
			}
		}

		private SMTPAuthenticationMode m_authenticationMode = SMTPAuthenticationMode.Login;
		public SMTPAuthenticationMode AuthenticationMode
		{
			get
			{
				return m_authenticationMode;
			}
			set
			{
				m_authenticationMode = value;
			}
		}

		private bool m_tryLoginAuthentication = true;
		public bool TryLoginAuthentication
		{
			get
			{
				return m_tryLoginAuthentication;
			}
			set
			{
				m_tryLoginAuthentication = value;
			}
		}

		/// <summary>
		/// Stays null until a transaction starts, and is null again after TransactionEnd, an abort
		/// or Dispose.
		/// </summary>
		public ClientSocket Client
		{
			get
			{
				return m_smtpClient;
			}
		}

		public int SendBufferSize
		{
			get
			{
				return m_sendBufferSize;
			}
			set
			{
				m_sendBufferSize = value;
			}
		}

		public int ReceiveBufferSize
		{
			get
			{
				return m_receiveBufferSize;
			}
			set
			{
				m_receiveBufferSize = value;
			}
		}

		public int SendTimeout
		{
			get
			{
				return m_sendTimeout;
			}
			set
			{
				m_sendTimeout = value;
			}
		}

		public int ReceiveTimeout
		{
			get
			{
				return m_receiveTimeout;
			}
			set
			{
				m_receiveTimeout = value;
			}
		}

		public bool Connected
		{
			get
			{
				return m_connected;
			}
		}

		public Exception LastException
		{
			get
			{
				return m_lastException;
			}
			set
			{
				m_lastException = value;
			}
		}

		public string LastError
		{
			get
			{
				return m_lastError;
			}
			set
			{
				m_lastError = value;
			}
		}

		/// <summary>
		/// Joins the messages of LastException and its chain of inner exceptions, with a line break
		/// between messages and none after the last. For example, outer "A" wrapping inner "B"
		/// gives "A", a line break, then "B".
		/// </summary>
		public string ExpandedErrors
		{
			get
			{
				if(m_lastException != null)
				{
					StringWriter stringWriter = new StringWriter();
					Exception e = m_lastException;
					while(e != null)
					{
						if(e.InnerException != null)
							stringWriter.WriteLine(e.Message);
						else
							stringWriter.Write(e.Message);

						e = e.InnerException;
					}
					stringWriter.Flush();
					return stringWriter.GetStringBuilder().ToString();
				}

				return string.Empty;
			}
		}

		public bool AllowRefusedRecipients
		{
			get
			{
				return m_allowRefusedRecipients;
			}
			set
			{
				m_allowRefusedRecipients = value;
			}
		}

		/// <summary>
		/// The getter creates the collection on first use. TransmitMessage clears it after MAIL
		/// FROM and fills it from the RCPT TO replies, so it describes only the latest message.
		/// </summary>
		public AddressCollection AcceptedRecipients
		{
			get
			{
				if(m_acceptedRecipients == null)
					m_acceptedRecipients = new AddressCollection();

				return m_acceptedRecipients;
			}
		}

		public AddressCollection RefusedRecipients
		{
			get
			{
				if(m_refusedRecipients == null)
					m_refusedRecipients = new AddressCollection();

				return m_refusedRecipients;
			}
		}

		/// <summary>
		/// While this holds any address, TransmitMessage sends only to these recipients and ignores
		/// To, Cc and Bcc. In a merge, only the first row is sent.
		/// </summary>
		public AddressCollection TestModeRecipients
		{
			get
			{
				if(m_testModeRecipients == null)
					m_testModeRecipients = new AddressCollection();

				return m_testModeRecipients;
			}
		}

		/// <summary>
		/// Gets or sets the SMTP Hello String to be sent to server when EHLO or HELO command is issued.
		/// </summary>
		public string HelloString
		{
			get
			{
				return m_helloString;
			}
			set
			{
				m_helloString = value;
			}
		}

		public string MachineCode
		{
			get
			{
				return m_license.MachineCode;
			}
		}

		public bool DemoMode
		{
			get
			{
				return m_license.DemoMode;
			}
		}

		public int LicenseMode
		{
			get
			{
				return m_license.LicenceMode;
			}
		}

		public string LogFile
		{
			get 
			{
				return m_logFile;
			}
			set 
			{
				m_logFile = value;
			}
		}

		public bool MemoryLogging
		{
			get 
			{
				return m_memoryLogging;
			}
			set 
			{
				m_memoryLogging = value;
			}
		}

		public bool EnableLogging
		{
			get 
			{
				return m_enableLogging;
			}
			set 
			{
				m_enableLogging = value;
			}
		}

		public bool AppendLog
		{
			get 
			{
				return m_appendLog;
			}
			set 
			{
				m_appendLog = value;
			}
		}


		/// <summary>
		/// Each event raiser takes lock(this). While a MessagerThread holds that lock for a whole
		/// send, other threads that raise events on the same object wait until the send ends.
		/// </summary>
		protected virtual void DoOnConnect()
		{
			lock(this)
			{
				if(OnConnect != null)
					OnConnect(this, EventArgs.Empty);
			}
		}

		protected virtual void DoOnDisconnect()
		{
			lock(this)
			{
				if(OnDisconnect != null)
					OnDisconnect(this, EventArgs.Empty);
			}
		}

		protected virtual void DoOnLogin(bool loginWasSuccessful)
		{
			lock(this)
			{
				if(OnLogin != null)
					OnLogin(this, new SMTPLoginEventArgs(loginWasSuccessful));
			}
		}

		/// <summary>
		/// Handlers receive args whose Action starts as the given action and may change it. The
		/// caller reads the returned Action to decide whether to retry the login.
		/// </summary>
		protected virtual SMTPLoginEventArgs DoOnLogin(bool loginWasSuccessful, SMTPLoginAction action)
		{
			lock(this)
			{
				SMTPLoginEventArgs args = new SMTPLoginEventArgs(loginWasSuccessful, action);
				if(OnLogin != null)
					OnLogin(this, args);

				return args;
			}
		}

		protected virtual void DoOnError()
		{
			lock(this)
			{
				if(OnError != null)
					OnError(this, new ErrorEventArgs(m_lastException));			
			}
		}

		/// <summary>
		/// Handlers may veto the send by clearing AllowSend on the args; the final value is copied
		/// back into allowSend.
		/// </summary>
		protected virtual void DoBeforeSend(ref bool allowSend, MailMessage message, DataRow mergingRow, int rowIndex)
		{
			lock(this)
			{	
				if(OnBeforeSend != null)
				{
					SMTPBeforeSendEventArgs args = new SMTPBeforeSendEventArgs(allowSend, message, mergingRow, rowIndex);
					OnBeforeSend(this, args);
					allowSend = args.AllowSend;
				}
			
			}
		}
	
		protected virtual void DoAfterSend(bool successfullySent, MailMessage message, DataRow mergingRow, int rowIndex)
		{
			lock(this)
			{			
				if(OnAfterSend != null)
					OnAfterSend(this, new SMTPAfterSendEventArgs(successfullySent, message, mergingRow, rowIndex));			
			}
		}
	
		protected virtual void DoMergeComplete(bool mergeHasErrors, MailMessage message, DataTable mergeTable, string status)
		{
			lock(this)
			{			
				if(OnMergeComplete != null)
					OnMergeComplete(this, new SMTPMergeCompleteEventArgs(mergeHasErrors, message, mergeTable, status));			
			}
		}

		protected virtual void DoOnProgress(int position, int length)
		{
			lock(this)
			{			
				if(OnProgress != null)
					OnProgress(this, new ProgressEventArgs(position, length));			
			}
		}

		/// <summary>
		/// Wraps the text in a plain Exception, so LastException then carries no inner exception or
		/// original type.
		/// </summary>
		private void TraceError(string errorMessage)
		{
			m_lastError = errorMessage;
			WriteLineToLog("{0}\tError: {1}.",DateTime.Now, errorMessage);
			m_lastException = new Exception(errorMessage);
			DoOnError();
		}

		/// <summary>
		/// Records the error, logs it when logging is enabled, then raises OnError, which reads
		/// m_lastException. The order matters: OnError must see the new exception.
		/// </summary>
		private void TraceError(Exception e)
		{
			m_lastError = e.Message;
			WriteLineToLog("{0}\tError: {1}.",DateTime.Now, e.Message);
			m_lastException = e;
			DoOnError();
		}

		/// <summary>
		/// Checks & returns true if responseLine starts with the given reply.
		/// </summary>
		/// <param name="responseLine">Response string received from the SMTP server.</param>
		/// <param name="reply">Reply to check with the response string.</param>
		/// <returns>True if responseLine starts with the given reply.</returns>
		private bool CheckLine(string responseLine, ReplyConstants reply)
		{
			// Compares against the decimal digits of the enum's integer value. For example, a
			// reply value of 250 makes "250-SIZE" and "250 OK" match and "550 denied" fail. Null
			// or empty lines never match.
			string replyString = ((int)reply).ToString();
			return responseLine != null && responseLine != "" && responseLine.StartsWith(replyString);
		}

		private static bool ContainsLineBreak(string value)
		{
			// Addresses are written straight into command lines, so any CR or LF in them would end
			// the command early.
			return value != null && value.IndexOfAny(new char[] { '\r', '\n' }) >= 0;
		}

		private bool CheckLine(string responseLine, string startsWith)
		{
			return responseLine != null && responseLine != "" && responseLine.StartsWith(startsWith);
		}

		/// <summary>
		/// Throws a plain Exception naming the expected prefix and the line actually received.
		/// </summary>
		private void CheckForError(string responseLine, ReplyConstants reply)
		{
			string replyString = ((int)reply).ToString();
			if(!CheckLine(responseLine, replyString))
				throw new Exception(string.Format("Error: {0} was expected, but {1} is received instead.", replyString, responseLine));
		}

		private void CheckForError(string responseLine, string startsWith)
		{
			if(!CheckLine(responseLine, startsWith))
				throw new Exception(string.Format("Error: {0} was expected, but {1} is received instead.", startsWith, responseLine));
		}
	
		/// <summary>
		/// Only sets the flag. The DATA loop and the merge loop notice it at their next check.
		/// </summary>
		public void Abort()
		{
			m_aborted = true;
		}
	
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Closes the socket only when it is still connected, then drops the reference so later
		/// calls see no connection.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing && m_smtpClient != null)
			{
				if(m_smtpClient.Client.Connected)
					m_smtpClient.Close();

				m_smtpClient = null;
			}
		}

		/// <summary>
		/// This function is reserved for internal routines and should not be called by users.
		/// It reads server responses until there is any.
		/// </summary>
		/// <returns>Server response.</returns>
		private string ReadResponse()
		{
			StringWriter responseStringWriter = new StringWriter();
			m_smtpClient.ReadLine();
			responseStringWriter.WriteLine(m_smtpClient.LastServerResponse); 
			WriteLineToLog("{0}\tRx: {1}",DateTime.Now,m_smtpClient.LastServerResponse); 

			// In a multi-line SMTP reply, every line but the last has '-' right after the
			// three-digit code. For example, "250-AUTH LOGIN" keeps the loop reading, and "250 OK"
			// ends it.
			while(m_smtpClient.LastServerResponse.IndexOf('-') == 3)
			{
				m_smtpClient.ReadLine();
				responseStringWriter.WriteLine(m_smtpClient.LastServerResponse); 
				WriteLineToLog("{0}\tRx: {1}",DateTime.Now,m_smtpClient.LastServerResponse); 
			}
			responseStringWriter.Flush();

			// Callers check m_lastResponse, which starts with the first line's code. For example,
			// EHLO's "250-..." is matched through its first line, and its AUTH lines are found
			// inside the whole text.
			m_lastResponse = responseStringWriter.GetStringBuilder().ToString(); 
			return m_lastResponse;
		}

		/// <summary>
		/// This function is reserved for internal routines and should not be called by users.
		/// It establishes the connection between the client and the server.
		/// </summary>
		private void EstablishSocket()
		{
			// Create the Socket for the SMTP server - Start
			if (m_smtpClient != null && m_smtpClient.Client.Connected)
			{
				// A socket left from an earlier transaction is closed, so each TransactionStart
				// opens a fresh connection.
				m_smtpClient.Close();
				m_connected = false;
			}

			m_smtpClient = new ClientSocket();
			m_smtpClient.ReceiveBufferSize = m_receiveBufferSize;
			m_smtpClient.SendBufferSize = m_sendBufferSize;
			m_smtpClient.ReceiveTimeout = m_receiveTimeout;
			m_smtpClient.SendTimeout = m_sendTimeout;

			// Connect to the server
			try
			{
				m_smtpClient.Connect(m_hostname, m_port);
				m_smtpClient.CreateReaders();

				WriteLineToLog("{0}\tConnected to server {1} at port {2}.",DateTime.Now, m_hostname, m_port); 			
			
				// A missing or slow greeting is only logged. The EHLO exchange that follows
				// decides whether the session works.
				try
				{
					ReadResponse();
				}
				catch(Exception e)
				{
					WriteLineToLog("{0}\tError: {1}.",DateTime.Now, e);
					WriteLineToLog("{0}\tError: Unable to read the initial response from the server. Try to increase ReceiveTimeout value. Attempting to continue anyway.",DateTime.Now);
				}

				m_connected = true;
				DoOnConnect();
			}
			catch(Exception e)
			{
				// The original error reaches LastException and OnError through TraceError. Callers
				// catch only SMTPConnectionException, which SendMessage handles without trying
				// QUIT.
				TraceError(e);
				throw new SMTPConnectionException(string.Format("Unable to connect to server {0} at port {1}.", m_hostname, m_port));
			}
		}

		/// <summary>
		/// This function is reserved for internal routines and should not be called by users.
		/// Checks if the client is connected to the server and generates an error if not.
		/// </summary>
		private void CheckConnection()
		{
			// Uses the underlying socket's Connected state, so a connection the server has dropped
			// also counts as not connected.
			if (m_smtpClient == null || !m_smtpClient.Client.Connected)
				throw new SMTPException("Not connected to the server.");
		}

		/// <summary>
		/// This function is reserved for internal routines and should not be called by users.
		/// Tries to login the server with AUTH LOGIN command.
		/// </summary>
		/// <returns>True if there is no authentication error.</returns>
		private bool AuthLogin()
		{
			CheckConnection();

			// Make username and password string empty if they are null just to be sure
			m_username = m_username + "";
			m_password = m_password + "";

			// CRAM-MD5 is tried only when chosen. If the server does not answer with a challenge
			// and TryLoginAuthentication is true, control falls through to AUTH LOGIN below;
			// otherwise the login fails at once.
			if(m_authenticationMode == SMTPAuthenticationMode.CRAM_MD5)
			{
				string challenge;
				m_smtpClient.SendCommand("AUTH CRAM-MD5");
				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
				ReadResponse();
				if(!CheckLine(m_lastResponse, ReplyConstants.ServerChallenge))
				{
					if(!m_tryLoginAuthentication)
						throw new SMTPAuthException(string.Format("Unable to login. Server does not accept user {0}. Server response: {1}.", m_username, m_lastResponse.Replace("\r\n","")));
				}
				else
				{
					// The challenge follows the three-digit code: it is trimmed and
					// base64-decoded. The answer sent back is base64 of the username, a space and
					// CramMD5Encoder's digest of the password over that challenge.
					challenge = m_lastResponse.Substring(3);
					challenge = challenge.Trim(' ', '\r', '\n');
					challenge = Encoding.Default.GetString(Convert.FromBase64String(challenge));
					challenge = Convert.ToBase64String(Encoding.Default.GetBytes(m_username + " " + CramMD5Encoder.ComputeDigest(m_password, challenge)));

					m_smtpClient.SendCommand(challenge);
					WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
					ReadResponse();
					if(!CheckLine(m_lastResponse, ReplyConstants.AuthSuccessfull))
						throw new SMTPAuthException(string.Format("Unable to login. Server does not accept the password. Server response: {0}.", m_lastResponse.Replace("\r\n","")));

					return true;
				}
			}

			// AUTH LOGIN runs as three exchanges: the command, the base64 username, then the
			// base64 password. Each step must get the expected reply, or an SMTPAuthException is
			// thrown.
			m_smtpClient.SendCommand("AUTH LOGIN");
			WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
			ReadResponse();
			if(CheckLine(m_lastResponse, ReplyConstants.ServerChallenge))
			{
				// After the server accepts AUTH LOGIN, the mode is switched to Login, so later
				// transactions on this object skip CRAM-MD5.
				m_authenticationMode = SMTPAuthenticationMode.Login;
				m_smtpClient.SendCommand(Convert.ToBase64String(Encoding.Default.GetBytes(m_username)));
				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
				ReadResponse();
				if(!CheckLine(m_lastResponse, ReplyConstants.ServerChallenge))
					throw new SMTPAuthException(string.Format("Unable to login. Server does not accept user {0}. Server response: {1}.", m_username, m_lastResponse.Replace("\r\n","")));

				m_smtpClient.SendCommand(Convert.ToBase64String(Encoding.Default.GetBytes(m_password +"")));
				// The password line is logged as asterisks rather than as LastClientRequest, which
				// would hold the encoded password.
				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,"**********");
				ReadResponse();
				if(!CheckLine(m_lastResponse, ReplyConstants.AuthSuccessfull))
					throw new SMTPAuthException(string.Format("Unable to login. Server does not accept the password. Server response: {0}.", m_lastResponse.Replace("\r\n",""))); 

				return true;
			}
			else
			{
				throw new SMTPAuthException(string.Format("Unable to login. Server does not accept AUTH LOGIN command. Server response: {0}.", m_lastResponse.Replace("\r\n",""))); 
			}
		}

		/// <summary>
		/// Same wrapper pattern as the other public methods: on failure it runs TraceError, then
		/// returns false or rethrows depending on DisableExceptions.
		/// </summary>
		public bool TransactionStart()
		{
			try
			{
				return InternalTransactionStart();
			}
			catch(Exception e)
			{
				TraceError(e);
				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
		}

		internal bool InternalTransactionStart()
		{
			bool authRequired, loopAuthentication;
			SMTPLoginEventArgs args;

			// Opens a new socket first, so a call made while a transaction is already open drops
			// that one.
			EstablishSocket();
			CheckConnection(); 
			m_smtpClient.SendCommand("EHLO {0}",m_helloString);
			WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
			ReadResponse();

			// A reply starting with "5" means EHLO was refused, so HELO is tried next. Whichever
			// reply comes last must match OK.
			if(CheckLine(m_lastResponse, "5"))
			{
				m_smtpClient.SendCommand("HELO {0}",m_helloString);
				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
				ReadResponse();
			}

			if(!CheckLine(m_lastResponse, ReplyConstants.OK))
				throw new SMTPTransactionException(string.Format("Unable to start transaction with server {0}. Server response: {1}.", m_hostname, m_lastResponse.Replace("\r\n","")));
			
			// Authentication is attempted only when the EHLO reply lists AUTH; a HELO reply
			// carries no such line.
			authRequired = (m_lastResponse.IndexOf(((int)ReplyConstants.OK).ToString() + "-AUTH") >= 0) ||  // plain SMTP, AUTH is after 250-
							  (m_lastResponse.IndexOf(((int)ReplyConstants.OK).ToString() + " AUTH") >= 0);      // Postfix SMTP, AUTH is after 250

			if(authRequired && m_authenticationMode != SMTPAuthenticationMode.None)
			{
				loopAuthentication = true;
				// The loop ends when a login succeeds or a handler picks TryToSend. TryToLogin
				// repeats AuthLogin, so a handler can change the credentials before the next
				// attempt. Any other action rethrows.
				while(loopAuthentication)
				{
					try
					{
						AuthLogin();
						DoOnLogin(true);
						loopAuthentication = false;
					}
					catch(SMTPAuthException e)
					{
						args = DoOnLogin(false, m_defaultLoginAction);
						switch(args.Action)
						{
							// TryToSend goes on without authentication, leaving it to the server
							// to accept or refuse MAIL FROM.
							case SMTPLoginAction.TryToSend:
								WriteLineToLog("{0}\tAuthentication failed for {1}. Trying to send the message anyway. Exception returned: {2}", DateTime.Now, m_username, e.Message); 
								loopAuthentication = false;
								break;

							case SMTPLoginAction.TryToLogin:
								WriteLineToLog("{0}\tAuthentication failed for {1}. Trying to login again. Exception returned: {2}", DateTime.Now, m_username, e.Message); 
								// With no OnLogin handler, nothing could change the credentials
								// between attempts, so the failure is rethrown instead of retried.
								if(OnLogin == null)
									throw e;
								break;

							default:
								throw e;
						}
					}
					catch(Exception e)
					{
						throw e;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// BeginInvoke runs the public TransactionStart, wrapper included, on a thread-pool thread.
		/// EndTransactionStart returns its result.
		/// </summary>
		public IAsyncResult BeginTransactionStart(AsyncCallback callback, object state)
		{
			SMTP.TransactionCallback transactionDelegate = new SMTP.TransactionCallback(this.TransactionStart);
			IAsyncResult asyncResult = transactionDelegate.BeginInvoke(callback, state);
			return asyncResult;
		}

		public bool EndTransactionStart(IAsyncResult ar)
		{
			if (ar == null) 
			{
				throw new ArgumentNullException("ar");
			}

			if (!ar.IsCompleted) 
			{
				ar.AsyncWaitHandle.WaitOne();
			}

			// The cast to AsyncResult works only for results returned by the matching Begin
			// method, since they come from delegate BeginInvoke.
			AsyncResult result = ((AsyncResult)ar);
			SMTP.TransactionCallback transactionDelegate = ((SMTP.TransactionCallback)result.AsyncDelegate);

			return transactionDelegate.EndInvoke(ar);
		}

		public bool TransactionEnd()
		{
			try
			{
				return InternalTransactionEnd();
			}
			catch(Exception e)
			{
				TraceError(e);
				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
		}

		private bool InternalTransactionEnd()
		{
			CheckConnection(); 
			m_smtpClient.SendCommand("QUIT");
			WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);

			// Some servers close the connection after QUIT before or while replying. A
			// CommunicationException here is only logged, so the local close and OnDisconnect
			// still happen.
			try
			{
				ReadResponse();
				CheckForError(m_smtpClient.LastServerResponse, ReplyConstants.Quit);
			}
			catch(CommunicationException e)
			{
				WriteLineToLog("{0}\tError: Server closed the connection. {1}.",DateTime.Now, e.Message);
			}
			catch(Exception e)
			{
				throw e;
			}

			// The socket is closed and released even if the server's QUIT reply was missing.
			m_smtpClient.Close();
			m_connected = false;
			m_smtpClient = null;
			DoOnDisconnect();
			return true;
		}

		public IAsyncResult BeginTransactionEnd(AsyncCallback callback, object state)
		{
			SMTP.TransactionCallback transactionDelegate = new SMTP.TransactionCallback(this.TransactionEnd);
			IAsyncResult asyncResult = transactionDelegate.BeginInvoke(callback, state);
			return asyncResult;
		}

		public bool EndTransactionEnd(IAsyncResult ar)
		{
			if (ar == null) 
			{
				throw new ArgumentNullException("ar");
			}

			if (!ar.IsCompleted) 
			{
				ar.AsyncWaitHandle.WaitOne();
			}

			AsyncResult result = ((AsyncResult)ar);
			SMTP.TransactionCallback transactionDelegate = ((SMTP.TransactionCallback)result.AsyncDelegate);

			return transactionDelegate.EndInvoke(ar);
		}

		/// <summary>
		/// Transmits a message without accessing any transaction methods. Assumes that SMTP transaction was previously started manually with a call to TransactionStart.
		/// </summary>
		public bool TransmitMessage(MailMessage message)
		{
			try
			{
				// Calls the internal overload without a merge row. The caller must have started a
				// transaction first, or CheckConnection throws.
				return TransmitMessage(message, null, 0);
			}
			catch(Exception e)
			{
				TraceError(e);
				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
		}
  
		public IAsyncResult BeginTransmitMessage(MailMessage message, AsyncCallback callback,object state)
		{
			SMTP.TransmitCallback transmitDelegate = new SMTP.TransmitCallback(this.TransmitMessage);
			IAsyncResult asyncResult = transmitDelegate.BeginInvoke(message, callback, state);
			return asyncResult;
		}

		public bool EndTransmitMessage(IAsyncResult ar)
		{
			if (ar == null) 
			{
				throw new ArgumentNullException("ar");
			}

			if (!ar.IsCompleted) 
			{
				ar.AsyncWaitHandle.WaitOne();
			}

			AsyncResult result = ((AsyncResult)ar);
			SMTP.TransmitCallback transmitDelegate = ((SMTP.TransmitCallback)result.AsyncDelegate);

			return transmitDelegate.EndInvoke(ar);
		}

		/// <summary>
		/// Sends one message over an open transaction. Its steps are the BeforeSend veto, optional
		/// RSET, MAIL FROM, RCPT TO for each recipient, DATA with the MIME stream, and the final
		/// dot. It returns true whenever no exception escapes, including a vetoed send, so failures
		/// appear only as exceptions.
		/// </summary>
		internal bool TransmitMessage(MailMessage message, DataRow dataRow, int rowIndex)
		{
			CheckConnection();

			m_aborted = false;

			bool allowSending = true;
			DoBeforeSend(ref allowSending, message, dataRow, rowIndex);
			if(allowSending)
			{
				MessageReader mimeStreamReader;
				string readStr;
				int bytesRead = 0;
				bool headerCR = false;
				bool skipBcc = false;

				string lastEnd;

				// SendMessage has already called ReStructureMessage once, before the first row;
				// merge rows reuse that structure and change only CurrentRow.
				if(dataRow != null)
					message.m_supressRestructure = true;

				// RSET clears what a failed previous row may have left on the server; m_useReset
				// is set only by the merge loop.
				if(m_useReset)
				{
					m_smtpClient.SendCommand("RSET");
					WriteLineToLog("{0}\tTx: {1}",DateTime.Now, m_smtpClient.LastClientRequest);
					ReadResponse();
				}

				message.CurrentRow = dataRow;
				message.Modified = true;
			
				string from = string.Empty;
				// Picks the envelope sender: ReturnPath if it has an address, otherwise the merged
				// From address. When both are empty, it uses eight hex characters from a new GUID,
				// "@" and the local host name.
				if(message.ReturnPath != null && message.ReturnPath.EMail != null && message.ReturnPath.EMail != "")
					from = message.ReturnPath.MergedEMail(message);
				else if(message.From.EMail != null && message.From.MergedEMail(message) != "")  // if no ReturnPath is empty, use the From 
					from = message.From.MergedEMail(message);
				else  // both are empty, don't let it crash
					from = string.Format("{0}@{1}", System.Guid.NewGuid().ToString().Substring(0,8), System.Net.Dns.GetHostName());

				if(ContainsLineBreak(from))
					throw new SMTPTransactionException(string.Format("The message could not be sent because sender address '{0}' contains a line break.", from));

				m_smtpClient.SendCommand("MAIL FROM: <{0}>", from);

				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
				ReadResponse();
				if(!CheckLine(m_lastResponse,ReplyConstants.OK))
					throw new SMTPTransactionException(string.Format("The message could not be sent because sender '{0}' is refused by the server.", from));

				// Cleared only after MAIL FROM succeeds, so a refused sender leaves the previous
				// message's lists in place.
				AcceptedRecipients.Clear();
				RefusedRecipients.Clear();
			
				// Test-mode recipients replace To, Cc and Bcc entirely, so the real recipients get
				// no RCPT TO.
				if(m_testModeRecipients != null && m_testModeRecipients.Count > 0)
				{
					//send message to the people in test mode list instead of To.
					SendRecipientList(message, m_testModeRecipients);
				}
				else
				{
					SendRecipientList(message, message.m_to);
					SendRecipientList(message, message.m_cc);
					SendRecipientList(message, message.m_bcc);
				}

				// Both failures send RSET, so that the open transaction can take the next message.
				// Reset itself swallows its errors when DisableExceptions is set.
				if(!m_allowRefusedRecipients && RefusedRecipients.Count > 0)
				{
					Reset();
					throw new SMTPTransactionException(string.Format("The message could not be sent because some of the recipients are not accepted by the server. Refused Recipients: {0}.", m_refusedRecipients.ToString()));
				}
				else if(AcceptedRecipients.Count == 0)
				{
					Reset();
					throw new SMTPTransactionException(string.Format("The message could not be sent because none of the recipients are accepted by the server. Refused Recipients: {0}.", m_refusedRecipients.ToString()));
				}

				m_smtpClient.SendCommand("DATA");
				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);

				ReadResponse();
				// Checks LastServerResponse, the last line only, which matters when the reply
				// spans several lines.
				if(!CheckLine(m_smtpClient.LastServerResponse, ReplyConstants.StartInput))
					throw new SMTPTransactionException(string.Format("Server did not accept DATA command! Server response: {0}",m_lastResponse.Replace("\r\n",""))); 

				// The MIME stream is rewound, so the same message can be sent again for each merge
				// row.
				message.MimeStream.Seek(0, System.IO.SeekOrigin.Begin);
				mimeStreamReader = new MessageReader(message.m_mimeStream, Encoding.Default);

				bytesRead = 0;
				DoOnProgress(bytesRead, (int)message.m_mimeStream.Length);
				// headerCR is true while still inside the top-level header. The first empty line
				// ends the header, and that empty line is itself sent.
				headerCR = true;
				skipBcc = false;
				lastEnd = "";
				while(mimeStreamReader.Peek() > -1)
				{
					if(m_aborted)
						break;

					readStr = mimeStreamReader.ReadLine();

					if(headerCR && readStr.Length == 0)
						headerCR = false;

					// Progress counts two bytes per line ending whatever the real ending is. For
					// example, "Subject: Hi" is 11 characters and adds 13.
					bytesRead += (readStr.Length + 2);
					DoOnProgress(bytesRead, (int)message.m_mimeStream.Length);

					// Bcc and Return-Path headers are dropped, compared without regard to case.
					// Folded continuation lines, which start with a space or tab, are dropped with
					// them while skipBcc is set.
					if(headerCR)
					{
						if(readStr.ToLower().StartsWith("bcc") ||
							readStr.ToLower().StartsWith("return-path"))
						{
							skipBcc = true;
							continue;
						}
						else if((readStr.StartsWith(" ") || readStr.StartsWith("\t")) && skipBcc)
							continue;
					}

					skipBcc = false;

					// Dot-stuffing: a line that starts with "." after a CRLF and ends in CRLF gets
					// an extra "." so the server does not read it as the end of DATA. For example,
					// ".x" is sent as "..x".
					if(lastEnd == "\r\n" && readStr.StartsWith(".") && mimeStreamReader.LineEnd == "\r\n")
						m_smtpClient.WriteLine(".{0}",readStr);
					else 
					{
						// Other lines go out with their own line ending, so bare CR or LF endings
						// in the stream are passed through unchanged.
						m_smtpClient.Writer.Write(readStr);
						m_smtpClient.Writer.Write(mimeStreamReader.LineEnd);
					}

					lastEnd = mimeStreamReader.LineEnd;
				}
				// The DATA stream was cut off mid-message, so the connection is closed rather than
				// finished. The thrown exception then reaches the caller or the merge loop.
				if(m_aborted)
				{
					m_smtpClient.Close();
					m_connected = false;
					m_smtpClient = null;
					throw new SMTPTransactionException("Sending has been manually aborted.");
				}
				// The extra line break ensures the terminating "." sits on its own line even when
				// the last content line had no ending.
				m_smtpClient.Writer.WriteLine();
				m_smtpClient.SendCommand(".");
				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);

				// ResolveRaw is called on all three lists before the reply to the final dot is
				// read.
				AcceptedRecipients.ResolveRaw(message);
				RefusedRecipients.ResolveRaw(message);
				TestModeRecipients.ResolveRaw(message);

				ReadResponse();
				if(!CheckLine(m_smtpClient.LastServerResponse, ReplyConstants.OK))
					throw new SMTPTransactionException(string.Format("Server rejected the message. Server response: {0}.",m_lastResponse.Replace("\r\n",""))); 

				// If Abort was called while the final reply was awaited, RSET is sent after the
				// accepted message.
				if(m_aborted)
				{
					m_smtpClient.SendCommand("RSET");
					WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
					ReadResponse();
				}
			}
			else
			{
				// A vetoed merge row is marked through RowError; no command is sent for it.
				if(dataRow != null)
					dataRow.RowError = "Not allowed to send, skipping.";
			}

			// Reports success only when the send was allowed and not aborted. A vetoed send
			// therefore raises OnAfterSend with false, although the method returns true.
			DoAfterSend(allowSending && !m_aborted, message, dataRow, rowIndex);
			
			return true;
		}

		/// <summary>
		/// Lets the merge loop go on past a failed row: other errors are traced and turned into
		/// false, while CommunicationException escapes and ends the whole merge in SendMessage.
		/// </summary>
		private bool GracefullyTransmitMessage(MailMessage message, DataRow dataRow, int rowIndex)
		{
			try
			{
				return TransmitMessage(message, dataRow, rowIndex);
			}
			catch(CommunicationException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				TraceError(e);
				return false;
			}
		}

		private void SendRecipientList(MailMessage message, AddressCollection recipients)
		{
			CheckConnection();

			if(recipients == null)
				return;

			string eMail;

			// Merge fields in the recipient list are resolved for the current row, so one entry
			// may yield several addresses.
			AddressCollection resolvedRecipients = recipients.ResolveMergedRaw(message);

			for(int i = 0; i < resolvedRecipients.Count; i++)
			{
				// Prefixing "" turns a null address into an empty string, and empty addresses are
				// skipped without being counted as refused.
				if((eMail = "" + resolvedRecipients[i].MergedEMail(message)).Length > 0)
				{
					// An address with a line break is counted as refused and never sent, so it
					// cannot split the RCPT TO command.
					if(ContainsLineBreak(eMail))
					{
						RefusedRecipients.Add(resolvedRecipients[i].MergedName(message), eMail);
						WriteLineToLog("{0}\tError: Recipient address '{1}' contains a line break and was not sent to the server.",DateTime.Now, eMail);
						continue;
					}

					m_smtpClient.SendCommand("RCPT TO: <{0}>", eMail);
					WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
					ReadResponse();
					// Any reply other than OK refuses the address, and a refused address does not
					// stop the loop. TransmitMessage later decides whether the refusals are fatal.
					if(CheckLine(m_lastResponse, ReplyConstants.OK))
						AcceptedRecipients.Add(resolvedRecipients[i].MergedName(message), eMail);
					else
					{
						RefusedRecipients.Add(resolvedRecipients[i].MergedName(message), eMail);
						WriteLineToLog("{0}\tError: Server refused the recipient '{1}'. Server response: {2}.",DateTime.Now, eMail, m_lastResponse.Replace("\r\n",""));
					}
				}
			}
		}

		/// <summary>
		/// Resets the SMTP server's state of the session. This terminates the current session and removes any stored information on the server.
		/// </summary>
		public bool Reset()
		{
			// RSET ends only the current mail transaction; the connection and login stay open.
			try
			{
				CheckConnection();

				m_smtpClient.SendCommand("RSET");
				WriteLineToLog("{0}\tTx: {1}",DateTime.Now,m_smtpClient.LastClientRequest);
				ReadResponse();
				CheckForError(m_lastResponse, ReplyConstants.OK);

				return true;
			}
			catch(Exception e)
			{
				TraceError(e);
				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
		}

		/// <summary>
		/// Runs the public Reset on a thread-pool thread; EndReset waits for it and returns its
		/// result.
		/// </summary>
		public IAsyncResult BeginReset(AsyncCallback callback,object state)
		{
			SMTP.TransactionCallback resetDelegate = new SMTP.TransactionCallback(this.Reset);
			IAsyncResult asyncResult = resetDelegate.BeginInvoke(callback, state);
			return asyncResult;
		}

		public bool EndReset(IAsyncResult ar)
		{
			if (ar == null) 
			{
				throw new ArgumentNullException("ar");
			}

			if (!ar.IsCompleted) 
			{
				ar.AsyncWaitHandle.WaitOne();
			}

			AsyncResult result = ((AsyncResult)ar);
			SMTP.TransactionCallback resetDelegate = ((SMTP.TransactionCallback)result.AsyncDelegate);

			return resetDelegate.EndInvoke(ar);
		}
	
		/// <summary>
		/// Sends a MailMessage object to its recipients with automatic connect/login/disconnect. Mail merge data must be provided via a DataTable object. Mail merging will not work if the email body and/or attachment data is dynamic (e.g. attach as base 64).
		/// </summary>
		/// <param name="message">MailMessage object to be transmitted.</param>
		public bool SendMessage(MailMessage message)
		{
			return SendMessage(message, null);
		}

		public bool SendMessage(MailMessage message, DataTable mergeTable)
		{
			try
			{
				// Clears any earlier Abort, so only an Abort made during this call stops it.
				m_aborted = false;

				InternalTransactionStart();

				bool sendSuccessful = true;
				if(mergeTable != null)
				{
					bool testModeFirst = false;

					// Merge tables are refused while the license is in demo mode. The exception
					// goes to the general catch, which tries QUIT.
					if(m_license.DemoMode)
						throw new Exception("Your devMail.Net copy is either expired or not licensed. Mail Merging is only available in Licensed mode. You can get a free trial license at http://www.mailcomponent.example.");

					for(int i = 0; i < mergeTable.Rows.Count; i++)
					{
						// Stops the merge when the running thread has a pending abort request,
						// instead of starting another row.
						if(!Thread.CurrentThread.IsAlive || (Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
						{
							Thread.CurrentThread.Abort();
							break;
						}
						else if(m_aborted)
							break;

						// The message structure is rebuilt once, before the first row;
						// TransmitMessage then keeps it fixed for the later rows.
						if(i == 0)
							message.ReStructureMessage();

						// In test mode only the first row is sent, merged with that row's data, to
						// the test recipients. Every other row gets a RowError note instead, and
						// testModeFirst is set even when that single send fails.
						if(m_testModeRecipients != null && m_testModeRecipients.Count > 0)
						{
							//send message to the people in test mode list instead of To.
							if(!testModeFirst)
							{
								if(!GracefullyTransmitMessage(message, mergeTable.Rows[i], i))
								{
									sendSuccessful = false;
									mergeTable.Rows[i].RowError = ExpandedErrors;
									m_useReset = true;
								}
								else
								{
									mergeTable.Rows[i].RowError = "Test mode: Email was sent to the test recipient instead of this one.";
									m_useReset = false;
								}
								testModeFirst = true;
							}
							else
								mergeTable.Rows[i].RowError = "Test mode: Skipping this one because the email was already sent to the test recipient.";
						}
						else if(!GracefullyTransmitMessage(message, mergeTable.Rows[i], i))
						{
							// The failed row keeps the full error text, and m_useReset makes the
							// next row begin with RSET.
							sendSuccessful = false;
							mergeTable.Rows[i].RowError = ExpandedErrors;
							m_useReset = true;
						}
						else
							m_useReset = false;
					}

					// The merge status is ExpandedErrors, which holds the last traced error; a
					// failed early row followed by good rows still reports that error.
					DoMergeComplete(!sendSuccessful, message, mergeTable, ExpandedErrors);
				}
				else
					sendSuccessful = TransmitMessage(message, null, 0);

				// QUIT is sent before the abort check below, so an aborted merge still closes the
				// session properly.
				InternalTransactionEnd();
							
				if(m_aborted)
					throw new SMTPTransactionException("Sending has been manually aborted.");
					
				return sendSuccessful;

			}
			catch(CommunicationException e)
			{
				// A communication or connection failure leaves no usable session, so these two
				// handlers skip QUIT and only report.
				TraceError(e);
				if(mergeTable != null)
					DoMergeComplete(true, message, mergeTable, ExpandedErrors);

				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
			catch(SMTPConnectionException e)
			{
				TraceError(e);
				if(mergeTable != null)
					DoMergeComplete(true, message, mergeTable, ExpandedErrors);

				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
			catch(Exception e)
			{
				TraceError(e);
				// Other failures still try QUIT. If QUIT fails too, its error replaces
				// LastException, and the merge-complete status then shows the QUIT error.
				try
				{
					InternalTransactionEnd();
				}
				catch(Exception e1)
				{
					TraceError(e1);
				}

				if(mergeTable != null)
					DoMergeComplete(true, message, mergeTable, ExpandedErrors);

				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
		}
  
		public IAsyncResult BeginSendMessage(MailMessage message, AsyncCallback callback,object state)
		{
			return BeginSendMessage(message, null, callback, state);
		}

		/// <summary>
		/// Runs the public SendMessage on a thread-pool thread. EndSendMessage blocks until it
		/// finishes and returns its result.
		/// </summary>
		public IAsyncResult BeginSendMessage(MailMessage message, DataTable mergeTable, AsyncCallback callback,object state)
		{
			SMTP.SendMessageCallback sendMessageDelegate = new SMTP.SendMessageCallback(this.SendMessage);
			IAsyncResult asyncResult = sendMessageDelegate.BeginInvoke(message, mergeTable, callback, state);
			return asyncResult;
		}

		public bool EndSendMessage(IAsyncResult ar)
		{
			if (ar == null) 
			{
				throw new ArgumentNullException("ar");
			}

			if (!ar.IsCompleted) 
			{
				ar.AsyncWaitHandle.WaitOne();
			}

			AsyncResult result = ((AsyncResult)ar);
			SMTP.SendMessageCallback sendMessageDelegate = ((SMTP.SendMessageCallback)result.AsyncDelegate);

			return sendMessageDelegate.EndInvoke(ar);
		}

		/// <summary>
		/// Builds a one-recipient message whose body is HTML or plain text. The async path starts a
		/// background send and returns true at once, without waiting for the result.
		/// </summary>
		private bool SendMessage(string fromName, string fromAddress, string toName, string toAddress, string subject, string messageText, bool asHTML, bool async, DataTable mergeTable) 
		{ 
			try
			{
				MailMessage message = new MailMessage();
				message.Subject = subject;
				message.From.Name = fromName;
				message.From.EMail = fromAddress;

				message.To.Add(toName, toAddress);

				// Content - Start
				if(asHTML)
					message.HTMLMessage.Body = messageText;
				else
					message.PlainMessage.Body = messageText;
				// Content - End

				if(async)
					SendMessageAsync(message, mergeTable);
				else
					return SendMessage(message, mergeTable);

				return true;
			}
			catch(Exception e)
			{
				TraceError(e);
				if(m_disableExceptions)
					return false;
				else
					throw e;
			}
		}

		public bool SendTextMessage(string fromName, string fromAddress, string toName, string toAddress, string subject, string message) 
		{ 
			return SendTextMessage(fromName, fromAddress, toName, toAddress, subject, message, null);
		}

		public bool SendTextMessage(string fromName, string fromAddress, string toName, string toAddress, string subject, string message, DataTable mergeTable) 
		{ 
			return SendMessage(fromName, fromAddress, toName, toAddress, subject, message, false, false, mergeTable);
		}

		public bool SendTextMessageAsync(string fromName, string fromAddress, string toName, string toAddress, string subject, string message) 
		{ 
			return SendTextMessageAsync(fromName, fromAddress, toName, toAddress, subject, message, null);
		}

		public bool SendTextMessageAsync(string fromName, string fromAddress, string toName, string toAddress, string subject, string message, DataTable mergeTable) 
		{ 
			return SendMessage(fromName, fromAddress, toName, toAddress, subject, message, false, true, mergeTable);
		}

		public bool SendHTMLMessage(string fromName, string fromAddress, string toName, string toAddress, string subject, string message) 
		{ 
			return SendHTMLMessage(fromName, fromAddress, toName, toAddress, subject, message, null);
		}

		public bool SendHTMLMessage(string fromName, string fromAddress, string toName, string toAddress, string subject, string message, DataTable mergeTable) 
		{ 
			return SendMessage(fromName, fromAddress, toName, toAddress, subject, message, true, false, mergeTable);
		}

		public bool SendHTMLMessageAsync(string fromName, string fromAddress, string toName, string toAddress, string subject, string message) 
		{ 
			return SendHTMLMessageAsync(fromName, fromAddress, toName, toAddress, subject, message, null);
		}

		public bool SendHTMLMessageAsync(string fromName, string fromAddress, string toName, string toAddress, string subject, string message, DataTable mergeTable) 
		{ 
			return SendMessage(fromName, fromAddress, toName, toAddress, subject, message, true, true, mergeTable);
		}

		public void SendMessageAsync(MailMessage message)
		{
			SendMessageAsync(message, null);
		}

		/// <summary>
		/// Carries a message and merge table onto a new thread. It holds the owner's lock for the
		/// whole send, so background sends on one SMTP object run one at a time.
		/// </summary>
		private class MessagerThread
		{
			private SMTP m_owner = null;
			internal MailMessage m_message;
			internal DataTable m_mergeTable;

			internal MessagerThread(SMTP owner, MailMessage message, DataTable mergeTable)
			{
				m_owner = owner;
				m_message = message;
				m_mergeTable = mergeTable;
			}

			internal void SendMessage()
			{
				lock(m_owner) 
				{
					try
					{
						// SendMessage reports its own errors; the catch only traces what escapes
						// when DisableExceptions is false.
						m_owner.SendMessage(m_message, m_mergeTable);
					}
					catch(Exception e)
					{
						m_owner.TraceError(e);
					}
				}
			}
		}

		/// <summary>
		/// Starts the send on a new foreground thread and returns once that thread has left the
		/// Unstarted state. The caller learns the outcome only through events or LastError.
		/// </summary>
		public void SendMessageAsync(MailMessage message, DataTable mergeTable)
		{
			SMTP.MessagerThread r = new SMTP.MessagerThread(this, message, mergeTable);
			Thread thread = new Thread(new ThreadStart(r.SendMessage));
			thread.Start();
			while((thread.ThreadState & System.Threading.ThreadState.Unstarted) != 0);
			Thread.Sleep(1);
		}
	
		/// <summary>
		/// Memory logging keeps the text in a StringWriter. Otherwise a StreamWriter opens LogFile,
		/// appending or overwriting per AppendLog, and AutoFlush makes each line reach the file at
		/// once.
		/// </summary>
		public void CreateLogger()
		{
			if(m_memoryLogging)
			{
				m_logger = new StringWriter();
			}
			else
			{
				m_logger = new StreamWriter(m_logFile, m_appendLog);
				((StreamWriter)m_logger).AutoFlush = true;
			}
		}

		/// <summary>
		/// All four writers do nothing unless EnableLogging is set, and create the logger on the
		/// first write.
		/// </summary>
		public void WriteToLog(string value)
		{
			if(m_enableLogging)
			{
				if(m_logger == null)
					CreateLogger();

				m_logger.Write(value);
			}
		}

		public void WriteToLog(string format, params Object[] args)
		{
			if(m_enableLogging)
			{
				if(m_logger == null)
					CreateLogger();

				m_logger.Write(format, args);
			}
		}

		public void WriteLineToLog(string value)
		{
			if(m_enableLogging)
			{
				if(m_logger == null)
					CreateLogger();
				
				m_logger.WriteLine(value);
			}
		}

		public void WriteLineToLog(string format, params Object[] args)
		{
			if(m_enableLogging)
			{
				if(m_logger == null)
					CreateLogger();

				m_logger.WriteLine(format, args);
			}
		}

		/// <summary>
		/// Returns the in-memory text, or the whole log file read back from LogFile. Before
		/// anything has been logged it returns an empty string.
		/// </summary>
		public string GetLog()
		{
			if(m_logger != null)
			{
				if(m_logger is StringWriter)
					return ((StringWriter)m_logger).GetStringBuilder().ToString();
				else
				{
					MessageReader r = new MessageReader(m_logFile);
					return r.ReadToEnd();
				}
			}
			else
				return string.Empty;
		}
	}
}
