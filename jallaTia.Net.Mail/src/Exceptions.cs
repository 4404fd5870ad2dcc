/*
 * Exception types for the mail clients. SMTPException and POP3Exception are bases for their
 * protocol's connection, login or authentication, and transaction or disconnection failures, so
 * catching a base covers all of that protocol. CommunicationException stands apart from both and
 * covers a connection that closed or timed out.
 */
using System;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// The connection to a server failed while reading or writing (closed or timed out).
	/// </summary>
	public class CommunicationException : Exception
	{
		public CommunicationException(string message) : base(message) {}
		public CommunicationException(string message, Exception inner) : base(message, inner) {}
	}

	public class SMTPException : Exception
	{
		public SMTPException(string message) : base(message) {}
	}

	public class SMTPConnectionException : SMTPException
	{
		public SMTPConnectionException(string message) : base(message) {}
	}

	public class SMTPAuthException : SMTPException
	{
		public SMTPAuthException(string message) : base(message) {}
	}

	public class SMTPTransactionException : SMTPException
	{
		public SMTPTransactionException(string message) : base(message) {}
	}

	public class POP3Exception : Exception
	{
		public POP3Exception(string message) : base(message) {}
		/// <summary>
		/// The inner overload keeps the lower-level cause, such as a socket error, for the handler
		/// to inspect.
		/// </summary>
		public POP3Exception(string message, Exception inner) : base(message, inner) {}
	}

	public class POP3ConnectionException : POP3Exception
	{
		public POP3ConnectionException(string message) : base(message) {}
		public POP3ConnectionException(string message, Exception inner) : base(message, inner) {}
	}

	public class POP3LoginException : POP3Exception
	{
		/// <summary>
		/// Only a message constructor exists, so a login failure never carries a wrapped cause.
		/// </summary>
		public POP3LoginException(string message) : base(message) {}
	}

	public class POP3DisconnectionException : POP3Exception
	{
		/// <summary>
		/// Has no message-only constructor, so every disconnection failure has to pass along the
		/// exception that caused it.
		/// </summary>
		public POP3DisconnectionException(string message, Exception inner) : base(message, inner) {}
	}
}
