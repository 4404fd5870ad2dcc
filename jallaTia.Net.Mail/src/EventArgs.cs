/*
 * Delegates and event-argument classes for the SMTP and POP3 clients: each delegate names the
 * argument type its handlers receive. Most argument objects are read-only snapshots set in the
 * constructor. SMTPLoginEventArgs.Action, SMTPBeforeSendEventArgs.AllowSend and
 * POP3TimeoutEventArgs.WaitForServer have setters, so a handler can hand a decision back through
 * the same object it was given.
 */
using System;
using System.Data;
using System.IO;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// Connect and disconnect handlers get a plain EventArgs, so they learn nothing beyond the
	/// sender.
	/// </summary>
	public delegate void SMTPConnectEventHandler(object sender, EventArgs e);
	public delegate void SMTPDisconnectEventHandler(object sender, EventArgs e);
	public delegate void SMTPLoginEventHandler(object sender, SMTPLoginEventArgs e);
	/// <summary>
	/// ErrorEventArgs comes from System.IO through the using above; handlers get the failure
	/// through its GetException().
	/// </summary>
	public delegate void SMTPErrorEventHandler(object sender, ErrorEventArgs e);
	public delegate void SMTPBeforeSendEventHandler(object sender, SMTPBeforeSendEventArgs e);
	public delegate void SMTPAfterSendEventHandler(object sender, SMTPAfterSendEventArgs e);
	public delegate void SMTPMergeCompleteEventHandler(object sender, SMTPMergeCompleteEventArgs e);

	/// <summary>
	/// Result of an SMTP login; after a failure the handler may change the Action taken next.
	/// </summary>
	public class SMTPLoginEventArgs : EventArgs
	{
		private bool m_loginWasSuccessful;
		private SMTPLoginAction m_action;

		/// <summary>
		/// With only the success flag given, Action starts as TryToSend.
		/// </summary>
		public SMTPLoginEventArgs(bool loginWasSuccessful) : this(loginWasSuccessful, SMTPLoginAction.TryToSend) {}

		public SMTPLoginEventArgs(bool loginWasSuccessful, SMTPLoginAction action)
		{
			m_loginWasSuccessful = loginWasSuccessful;
			m_action = action;
		}

		public bool LoginWasSuccessful { get { return m_loginWasSuccessful; } }

		/// <summary>
		/// Action is the only writable member; LoginWasSuccessful stays as constructed.
		/// </summary>
		public SMTPLoginAction Action
		{
			get { return m_action; }
			set { m_action = value; }
		}
	}

	/// <summary>
	/// Raised before a message (or one merge row) is sent; clearing AllowSend skips it.
	/// </summary>
	public class SMTPBeforeSendEventArgs : EventArgs
	{
		private bool m_allowSend;
		private MailMessage m_message;
		private DataRow m_mergingRow;
		private int m_rowIndex;

		/// <summary>
		/// The merge row and its index travel together, so a handler can tell which row of a mail
		/// merge is about to go out.
		/// </summary>
		public SMTPBeforeSendEventArgs(bool allowSend, MailMessage message, DataRow mergingRow, int rowIndex)
		{
			m_allowSend = allowSend;
			m_message = message;
			m_mergingRow = mergingRow;
			m_rowIndex = rowIndex;
		}

		public bool AllowSend
		{
			get { return m_allowSend; }
			set { m_allowSend = value; }
		}
		public MailMessage Message { get { return m_message; } }
		public DataRow MergingRow { get { return m_mergingRow; } }
		public int RowIndex { get { return m_rowIndex; } }
	}

	/// <summary>
	/// Mirrors the before-send arguments, but the outcome is read-only, so after-send handlers can
	/// only observe the result.
	/// </summary>
	public class SMTPAfterSendEventArgs : EventArgs
	{
		private bool m_successfullySent;
		private MailMessage m_message;
		private DataRow m_mergingRow;
		private int m_rowIndex;

		public SMTPAfterSendEventArgs(bool successfullySent, MailMessage message, DataRow mergingRow, int rowIndex)
		{
			m_successfullySent = successfullySent;
			m_message = message;
			m_mergingRow = mergingRow;
			m_rowIndex = rowIndex;
		}

		public bool SuccessfullySent { get { return m_successfullySent; } }
		public MailMessage Message { get { return m_message; } }
		public DataRow MergingRow { get { return m_mergingRow; } }
		public int RowIndex { get { return m_rowIndex; } }
	}

	/// <summary>
	/// Carries the whole merge table and a status text, so a handler can inspect every row once the
	/// merge has finished.
	/// </summary>
	public class SMTPMergeCompleteEventArgs : EventArgs
	{
		private bool m_mergeHasErrors;
		private MailMessage m_message;
		private DataTable m_mergeTable;
		private string m_status;

		public SMTPMergeCompleteEventArgs(bool mergeHasErrors, MailMessage message, DataTable mergeTable, string status)
		{
			m_mergeHasErrors = mergeHasErrors;
			m_message = message;
			m_mergeTable = mergeTable;
			m_status = status;
		}

		public bool MergeHasErrors { get { return m_mergeHasErrors; } }
		public MailMessage Message { get { return m_message; } }
		public DataTable MergeTable { get { return m_mergeTable; } }
		public string Status { get { return m_status; } }
	}

	/// <summary>
	/// A read from the POP3 server failed; setting WaitForServer retries the read.
	/// </summary>
	public class POP3TimeoutEventArgs : EventArgs
	{
		private bool m_waitForServer;

		/// <summary>
		/// The constructor sets the initial answer; a handler overwrites it through WaitForServer.
		/// </summary>
		public POP3TimeoutEventArgs(bool waitForServer)
		{
			m_waitForServer = waitForServer;
		}

		public bool WaitForServer
		{
			get { return m_waitForServer; }
			set { m_waitForServer = value; }
		}
	}

	public class POP3LoginEventArgs : EventArgs
	{
		private bool m_loginWasSuccessful;

		public POP3LoginEventArgs(bool loginWasSuccessful)
		{
			m_loginWasSuccessful = loginWasSuccessful;
		}

		public bool LoginWasSuccessful { get { return m_loginWasSuccessful; } }
	}

	/// <summary>
	/// Holds only the parsed MessageHeaders, not a MailMessage, so handlers can look at headers
	/// alone.
	/// </summary>
	public class POP3DownloadHeaderEventArgs : EventArgs
	{
		private int m_pop3MessageIndex;
		private MessageHeaders m_headers;

		public POP3DownloadHeaderEventArgs(int pop3MessageIndex, MessageHeaders headers)
		{
			m_pop3MessageIndex = pop3MessageIndex;
			m_headers = headers;
		}

		public int POP3MessageIndex { get { return m_pop3MessageIndex; } }
		public MessageHeaders Headers { get { return m_headers; } }
	}

	/// <summary>
	/// Pairs the downloaded MailMessage with the same kind of message index as the header event.
	/// </summary>
	public class POP3DownloadMessageEventArgs : EventArgs
	{
		private int m_pop3MessageIndex;
		private MailMessage m_message;

		public POP3DownloadMessageEventArgs(int pop3MessageIndex, MailMessage message)
		{
			m_pop3MessageIndex = pop3MessageIndex;
			m_message = message;
		}

		public int POP3MessageIndex { get { return m_pop3MessageIndex; } }
		public MailMessage Message { get { return m_message; } }
	}
}
