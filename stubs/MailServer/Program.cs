// Stand-in mail server program: runs the SMTP and POP3 stand-in on 127.0.0.1 until stopped.
using System;
using System.Net;
using System.Threading;

namespace MailServer
{
	public static class Program
	{
		/// <summary>Arguments: [smtpPort [pop3Port [user [password]]]], defaults 2525 2110 demo demo.</summary>
		public static void Main(string[] args)
		{
			MailServer server = new MailServer(IPAddress.Loopback,
				args.Length > 0 ? int.Parse(args[0]) : 2525,
				args.Length > 1 ? int.Parse(args[1]) : 2110,
				args.Length > 2 ? args[2] : "demo",
				args.Length > 3 ? args[3] : "demo");
			server.Start();
			Console.WriteLine("SMTP on 127.0.0.1:{0}, POP3 on 127.0.0.1:{1}", server.SmtpPort, server.Pop3Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
