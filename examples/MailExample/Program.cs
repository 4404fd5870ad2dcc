// Example for the mail library (jallaTia.Net.Mail): sends a message with an attachment through SMTP and
// downloads it back through POP3. Arguments: [host [smtpPort [pop3Port [user [password]]]]],
// defaults 127.0.0.1 2525 2110 demo demo (those of stubs/MailServer).
using System;
using System.IO;
using System.Text;
using jallaTia.Net.Mail;

public static class Program
{
	public static int Main(string[] args)
	{
		// Arguments are positional, so a later one can be given only together with every earlier
		// one; int.Parse throws on a port that is not a number.
		string host = args.Length > 0 ? args[0] : "127.0.0.1";
		int smtpPort = args.Length > 1 ? int.Parse(args[1]) : 2525;
		int pop3Port = args.Length > 2 ? int.Parse(args[2]) : 2110;
		string user = args.Length > 3 ? args[3] : "demo";
		string password = args.Length > 4 ? args[4] : "demo";

		// The message is built in memory, and the attachment comes from a MemoryStream holding two
		// CSV lines, so no file is read.
		MailMessage message = new MailMessage();
		message.From = new Address("Demo", "demo@example.com");
		message.To.Add("Demo", "demo@example.com");
		message.Subject = "Report for this week";
		message.PlainMessage.Body = "The report is attached.";
		message.AttachFile(new MemoryStream(Encoding.UTF8.GetBytes("Task;Hours\r\nDesign;12.5\r\n")), "report.csv");
		message.SMTPServer = new SMTP(host, smtpPort, user, password);
		// Send returns false on failure, and the reason is left in the SMTP object's LastError.
		if (!message.Send())
		{
			Console.WriteLine("Sending failed: " + message.SMTPServer.LastError);
			return 1;
		}
		Console.WriteLine("Sent \"{0}\" with {1} attachment(s) via SMTP {2}:{3}", message.Subject, message.Attachments.Count, host, smtpPort);

		POP3 pop3 = new POP3(host, pop3Port, user, password);
		if (!pop3.Connect())
		{
			Console.WriteLine("POP3 login failed: " + pop3.LastError);
			return 1;
		}
		Console.WriteLine("POP3 {0}:{1} holds {2} message(s)", host, pop3Port, pop3.NumberOfMessages);
		// POP3 numbers messages from 1, so NumberOfMessages names the last message in the mailbox,
		// which is expected to be the one just sent.
		MailMessage received = pop3.DownloadMessage(pop3.NumberOfMessages);
		Console.WriteLine("Downloaded \"{0}\" from {1}", received.Subject, received.From);
		Console.WriteLine(received.PlainMessage.Body);
		foreach (Attachment attachment in received.Attachments)
			Console.WriteLine("Attachment {0} ({1} bytes):\n{2}", attachment.ProposedFilename, attachment.FileSize, Encoding.UTF8.GetString(attachment.GetBinaryData()));
		// Disconnect is reached only on the success path; both early returns leave before it.
		pop3.Disconnect();
		return 0;
	}
}
