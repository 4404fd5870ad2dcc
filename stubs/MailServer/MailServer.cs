// Stand-in for the SMTP and POP3 servers the mail library (jallaTia.Net.Mail) talks to: a small working
// server on one address, that stores in memory what SMTP receives (AUTH LOGIN checked against
// the configured user) and serves it to that user over POP3.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MailServer
{
	/// <summary>
	/// Runs one SMTP and one POP3 listener, each on a background thread that starts a further
	/// background thread per connection, reading and writing Latin-1 text with CRLF line ends. Both
	/// protocols share m_messages under a lock. SMTP appends each DATA body with the next uid, but
	/// only after the configured user has passed AUTH LOGIN. POP3 works on a copy of the list taken
	/// at a successful PASS, and removes the messages marked by DELE only at QUIT.
	/// </summary>
	public class MailServer
	{
		private readonly string m_user;
		private readonly string m_password;
		private readonly TcpListener m_smtp;
		private readonly TcpListener m_pop3;
		private readonly List<KeyValuePair<int, string>> m_messages = new List<KeyValuePair<int, string>>();
		private volatile bool m_running;
		private int m_lastUid;

		/// <summary>Port 0 takes a free port; SmtpPort and Pop3Port tell which.</summary>
		public MailServer(IPAddress address, int smtpPort, int pop3Port, string user, string password)
		{
			m_user = user;
			m_password = password;
			m_smtp = new TcpListener(address, smtpPort);
			m_pop3 = new TcpListener(address, pop3Port);
		}

		public int SmtpPort { get { return ((IPEndPoint)m_smtp.LocalEndpoint).Port; } }
		public int Pop3Port { get { return ((IPEndPoint)m_pop3.LocalEndpoint).Port; } }

		/// <summary>The stored messages, as received after DATA (dots unstuffed, CRLF line ends).</summary>
		public string[] Messages
		{
			get { lock (m_messages) return m_messages.ConvertAll(m => m.Value).ToArray(); }
		}

		public void Start()
		{
			m_running = true;
			m_smtp.Start();
			m_pop3.Start();
			Accept(m_smtp, Smtp);
			Accept(m_pop3, Pop3);
		}

		public void Stop()
		{
			m_running = false;
			m_smtp.Stop();
			m_pop3.Stop();
		}

		private void Accept(TcpListener listener, Action<TextReader, TextWriter> session)
		{
			Thread t = new Thread(() =>
			{
				while (m_running)
				{
					TcpClient client;
					try { client = listener.AcceptTcpClient(); }
					catch (SocketException) { return; }
					catch (ObjectDisposedException) { return; }
					Thread s = new Thread(() =>
					{
						using (client)
						using (NetworkStream ns = client.GetStream())
						{
							Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
							StreamWriter w = new StreamWriter(ns, latin1) { NewLine = "\r\n", AutoFlush = true };
							try { session(new StreamReader(ns, latin1), w); }
							catch (IOException) { }
						}
					});
					s.IsBackground = true;
					s.Start();
				}
			});
			t.IsBackground = true;
			t.Start();
		}

		private static string Decode64(string s)
		{
			try { return Encoding.UTF8.GetString(Convert.FromBase64String(s.Trim())); }
			catch (FormatException) { return null; }
		}

		private void Smtp(TextReader r, TextWriter w)
		{
			bool authenticated = false;
			string from = null;
			int recipients = 0;
			w.WriteLine("220 127.0.0.1 ESMTP MailServer");
			string line;
			while ((line = r.ReadLine()) != null)
			{
				string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
				if (cmd == "EHLO")
				{
					w.WriteLine("250-127.0.0.1");
					w.WriteLine("250-AUTH LOGIN");
					w.WriteLine("250 8BITMIME");
				}
				else if (cmd == "HELO")
					w.WriteLine("250 127.0.0.1");
				else if (line.ToUpperInvariant() == "AUTH LOGIN")
				{
					w.WriteLine("334 VXNlcm5hbWU6");
					string user = Decode64(r.ReadLine() ?? "");
					w.WriteLine("334 UGFzc3dvcmQ6");
					string password = Decode64(r.ReadLine() ?? "");
					authenticated = user == m_user && password == m_password;
					w.WriteLine(authenticated ? "235 2.7.0 Authentication successful" : "535 5.7.8 Authentication credentials invalid");
				}
				else if (cmd == "AUTH")
					w.WriteLine("504 5.5.4 Only AUTH LOGIN is supported");
				else if (cmd == "MAIL")
				{
					if (!authenticated)
						w.WriteLine("530 5.7.0 Authentication required");
					else
					{
						from = line;
						recipients = 0;
						w.WriteLine("250 2.1.0 OK");
					}
				}
				else if (cmd == "RCPT")
				{
					if (from == null)
						w.WriteLine("503 5.5.1 MAIL first");
					else
					{
						// Unlike a real mail server, RCPT addresses are only counted and never
						// kept, so every message lands in the one mailbox that the configured user
						// reads over POP3.
						recipients++;
						w.WriteLine("250 2.1.5 OK");
					}
				}
				else if (cmd == "DATA")
				{
					if (recipients == 0)
					{
						w.WriteLine("503 5.5.1 RCPT first");
						continue;
					}
					w.WriteLine("354 End data with <CR><LF>.<CR><LF>");
					StringBuilder message = new StringBuilder();
					while ((line = r.ReadLine()) != null && line != ".")
						message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
					lock (m_messages)
						m_messages.Add(new KeyValuePair<int, string>(++m_lastUid, message.ToString()));
					from = null;
					w.WriteLine("250 2.0.0 Queued");
				}
				else if (cmd == "RSET")
				{
					from = null;
					w.WriteLine("250 2.0.0 OK");
				}
				else if (cmd == "NOOP")
					w.WriteLine("250 2.0.0 OK");
				else if (cmd == "QUIT")
				{
					w.WriteLine("221 2.0.0 Bye");
					return;
				}
				else
					w.WriteLine("502 5.5.2 Command not recognized");
			}
		}

		private void Pop3(TextReader r, TextWriter w)
		{
			string user = null;
			bool authenticated = false;
			List<KeyValuePair<int, string>> box = null;
			bool[] deleted = null;
			w.WriteLine("+OK MailServer POP3 ready");
			string line;
			while ((line = r.ReadLine()) != null)
			{
				string[] args = line.Split(' ');
				string cmd = args[0].ToUpperInvariant();
				int n = 0;
				bool hasN = args.Length > 1 && int.TryParse(args[1], out n);
				bool valid = authenticated && hasN && n >= 1 && n <= box.Count && !deleted[n - 1];
				if (cmd == "QUIT")
				{
					if (authenticated)
						lock (m_messages)
							for (int i = box.Count - 1; i >= 0; i--)
								if (deleted[i])
									m_messages.Remove(box[i]);
					w.WriteLine("+OK Bye");
					return;
				}
				else if (!authenticated)
				{
					if (cmd == "USER" && args.Length > 1)
					{
						user = line.Substring(5);
						w.WriteLine("+OK");
					}
					else if (cmd == "PASS" && user != null)
					{
						if (user == m_user && line.Substring(5) == m_password)
						{
							authenticated = true;
							lock (m_messages)
								box = new List<KeyValuePair<int, string>>(m_messages);
							deleted = new bool[box.Count];
							w.WriteLine("+OK Logged in");
						}
						else
							w.WriteLine("-ERR Invalid login");
					}
					else
						w.WriteLine("-ERR Not logged in");
				}
				else if (cmd == "STAT")
				{
					int count = 0, size = 0;
					for (int i = 0; i < box.Count; i++)
						if (!deleted[i]) { count++; size += box[i].Value.Length; }
					w.WriteLine("+OK {0} {1}", count, size);
				}
				else if ((cmd == "LIST" || cmd == "UIDL") && args.Length == 1)
				{
					w.WriteLine("+OK");
					for (int i = 0; i < box.Count; i++)
						if (!deleted[i])
							w.WriteLine("{0} {1}", i + 1, cmd == "LIST" ? box[i].Value.Length : box[i].Key);
					w.WriteLine(".");
				}
				else if ((cmd == "LIST" || cmd == "UIDL") && valid)
					w.WriteLine("+OK {0} {1}", n, cmd == "LIST" ? box[n - 1].Value.Length : box[n - 1].Key);
				else if ((cmd == "RETR" || cmd == "TOP") && valid)
				{
					int bodyLines = int.MaxValue;
					if (cmd == "TOP" && (args.Length < 3 || !int.TryParse(args[2], out bodyLines)))
					{
						w.WriteLine("-ERR Usage: TOP msg n");
						continue;
					}
					w.WriteLine("+OK {0} octets", box[n - 1].Value.Length);
					bool inBody = false;
					StringReader text = new StringReader(box[n - 1].Value);
					string l;
					while ((l = text.ReadLine()) != null && (!inBody || bodyLines-- > 0))
					{
						w.WriteLine(l.StartsWith(".") ? "." + l : l);
						inBody |= l.Length == 0;
					}
					w.WriteLine(".");
				}
				else if (cmd == "DELE" && valid)
				{
					deleted[n - 1] = true;
					w.WriteLine("+OK Marked for deletion");
				}
				else if (cmd == "RSET")
				{
					deleted = new bool[box.Count];
					w.WriteLine("+OK");
				}
				else if (cmd == "NOOP")
					w.WriteLine("+OK");
				else
					w.WriteLine("-ERR No such message or command");
			}
		}
	}
}
