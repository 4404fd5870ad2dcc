using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using jallaTia.Net.Mail.Utils;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// The line-based TCP connection of the SMTP and POP3 clients: commands go out as lines
	/// ending in CRLF, replies come in line by line. The socket stays reachable after Close, so
	/// Client.Connected tells whether the connection is still up.
	/// </summary>
	public class ClientSocket
	{
		private Socket m_socket;
		private NetworkStream m_stream;
		private StreamReader m_reader;
		private StreamWriter m_writer;
		private string m_lastServerResponse = "";
		private string m_lastClientRequest = "";

		private int m_receiveBufferSize = 8192;
		private int m_sendBufferSize = 8192;
		private int m_receiveTimeout = 0;
		private int m_sendTimeout = 0;

		public Socket Client
		{
			get { return m_socket; }
		}

		public int ReceiveBufferSize
		{
			get { return m_receiveBufferSize; }
			set { m_receiveBufferSize = value; }
		}

		public int SendBufferSize
		{
			get { return m_sendBufferSize; }
			set { m_sendBufferSize = value; }
		}

		/// <summary>Milliseconds a read may wait; 0 waits forever.</summary>
		public int ReceiveTimeout
		{
			get { return m_receiveTimeout; }
			set { m_receiveTimeout = value; }
		}

		/// <summary>Milliseconds a write may wait; 0 waits forever.</summary>
		public int SendTimeout
		{
			get { return m_sendTimeout; }
			set { m_sendTimeout = value; }
		}

		public string LastServerResponse
		{
			get { return m_lastServerResponse; }
		}

		public string LastClientRequest
		{
			get { return m_lastClientRequest; }
		}

		public TextWriter Writer
		{
			get { return m_writer; }
		}

		public void Connect(string host, int port)
		{
			SocketException failure = null;
			foreach (IPAddress address in Dns.GetHostAddresses(host))
			{
				m_socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				m_socket.ReceiveBufferSize = m_receiveBufferSize;
				m_socket.SendBufferSize = m_sendBufferSize;
				m_socket.ReceiveTimeout = m_receiveTimeout;
				m_socket.SendTimeout = m_sendTimeout;
				try
				{
					m_socket.Connect(address, port);
					return;
				}
				catch (SocketException e)
				{
					failure = e;
					m_socket.Close();
				}
			}
			throw failure ?? new SocketException((int)SocketError.HostNotFound);
		}

		/// <summary>
		/// Opens the reader and writer on the connected socket.
		/// </summary>
		public void CreateReaders()
		{
			m_stream = new NetworkStream(m_socket, false);
			Encoding encoding = MailUtils.GetEncoding(Encoding.Default.WebName);
			m_reader = new StreamReader(m_stream, encoding, false);
			m_writer = new StreamWriter(m_stream, encoding);
			m_writer.NewLine = "\r\n";
		}

		/// <summary>
		/// Reads one reply line; a closed or timed-out connection throws CommunicationException.
		/// </summary>
		public string ReadLine()
		{
			string line;
			try
			{
				line = m_reader.ReadLine();
			}
			catch (IOException e)
			{
				throw new CommunicationException("Unable to read from the server: " + e.Message, e);
			}
			if (line == null)
				throw new CommunicationException("The server closed the connection.");
			return m_lastServerResponse = line;
		}

		/// <summary>
		/// Sends one command line and everything written to Writer before it.
		/// </summary>
		public void SendCommand(string format, params object[] args)
		{
			m_lastClientRequest = args.Length > 0 ? string.Format(format, args) : format;
			WriteLine(m_lastClientRequest);
		}

		public void WriteLine(string format, params object[] args)
		{
			try
			{
				m_writer.Write(args.Length > 0 ? string.Format(format, args) : format);
				m_writer.Write("\r\n");
				m_writer.Flush();
			}
			catch (IOException e)
			{
				throw new CommunicationException("Unable to write to the server: " + e.Message, e);
			}
		}

		public void Close()
		{
			try
			{
				if (m_writer != null)
					m_writer.Flush();
			}
			catch (IOException)
			{
			}
			if (m_stream != null)
				m_stream.Close();
			if (m_socket != null)
				m_socket.Close();
		}
	}
}
