/*
 * Runs the mail library end to end against a MailServer on the loopback address that accepts the
 * account ann with the password secret. xUnit builds a new instance for each test, so each test
 * starts its own server in the constructor and stops it in Dispose, and its stored messages start
 * empty. Messages go out through SMTP and land in server.Messages. From there they come back
 * through POP3, or a raw multipart text is parsed and saved back.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using jallaTia.Net.Mail;
using Xunit;

namespace ALBEZO.Tests.Mail
{
    public class MailTests : IDisposable
    {
        /// <summary>
        /// The SMTP and POP3 ports are not fixed here; the tests read them back from SmtpPort and
        /// Pop3Port once the server runs.
        /// </summary>
        private readonly MailServer.MailServer server = new MailServer.MailServer(IPAddress.Loopback, 0, 0, "ann", "secret");

        public MailTests()
        {
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Builds a message with a plain body, an HTML body and one attachment. The plain body
        /// holds a line made only of a dot, and the attachment has a line that starts with a dot;
        /// these are the cases where SMTP data needs dot stuffing.
        /// </summary>
        private MailMessage NewMessage(string subject)
        {
            MailMessage message = new MailMessage();
            message.From = new Address("Ann", "ann@example.com");
            message.To.Add("Bob", "bob@example.com");
            message.Subject = subject;
            message.PlainMessage.Body = "Hours attached.\r\n.\r\nAnn";
            message.HTMLMessage.Body = "<html><body>Hours attached.</body></html>";
            message.AttachFile(new MemoryStream(Encoding.ASCII.GetBytes("Task;Hours\r\n.Design;2\r\n")), "hours.csv");
            return message;
        }

        private SMTP Smtp(string password)
        {
            // Only the password varies, so "wrong" gives the same account with a login the server
            // refuses.
            return new SMTP("127.0.0.1", server.SmtpPort, "ann", password);
        }

        [Fact]
        public void SmtpSendsAfterAuthLoginAndNotWithARejectedLogin()
        {
            MailMessage message = NewMessage("Week 12");
            message.SMTPServer = Smtp("secret");
            Assert.True(message.Send(), message.SMTPServer.LastError);
            // Assert.Single fails unless exactly one message was stored, and it returns that
            // message's raw text.
            string stored = Assert.Single(server.Messages);
            Assert.Contains("Subject: Week 12", stored);
            Assert.Contains("To: \"Bob\" <bob@example.com>", stored);
            // The lone dot of the text goes over SMTP stuffed, so the data does not end there.
            Assert.Contains("\r\n.\r\nAnn", stored);
            // The attachment goes out base64 encoded, so its bytes appear in that form in the
            // stored text.
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("Task;Hours\r\n.Design;2\r\n")), stored);
            // Without a licence key the library runs unlicensed: its footer goes into the text.
            Assert.Contains("Powered by devMail.Net (Free Version)", stored);

            // This is nullable so that Assert.False below also fails when OnLogin is never raised,
            // not only when the login reports success.
            bool? loggedIn = null;
            SMTP refused = Smtp("wrong");
            refused.OnLogin += (s, e) => loggedIn = e.LoginWasSuccessful;
            message.SMTPServer = refused;
            Assert.False(message.Send());
            Assert.False(loggedIn);
            Assert.Contains("refused", refused.LastError);
            // The refused send stores nothing, so the count stays at the one message from before.
            Assert.Single(server.Messages);
        }

        [Fact]
        public void Pop3ListsDownloadsAndDeletes()
        {
            foreach (string subject in new[] { "First", "Second" })
            {
                MailMessage m = NewMessage(subject);
                m.SMTPServer = Smtp("secret");
                Assert.True(m.Send());
            }

            Assert.False(new POP3("127.0.0.1", server.Pop3Port, "ann", "wrong").Connect());

            POP3 pop3 = new POP3("127.0.0.1", server.Pop3Port, "ann", "secret");
            Assert.True(pop3.Connect(), pop3.LastError);
            Assert.Equal(2, pop3.NumberOfMessages);
            // Messages are numbered from 1 in the order sent, so message 1 is the one titled
            // First.
            Assert.True(pop3[1].MessageSize > 0);
            MailMessage first = pop3.DownloadMessage(1);
            Assert.Equal("First", first.Subject);
            Assert.Equal("ann@example.com", first.From.EMail);
            // StartsWith is used because the unlicensed footer is appended after the text.
            Assert.StartsWith("Hours attached.\r\n.\r\nAnn", first.PlainMessage.Body);
            // Unlicensed, the HTML text gets the footer before its end tag.
            Assert.StartsWith("<html><body>Hours attached.<br><hr><br><font face=Verdana size=2>Powered by", first.HTMLMessage.Body);
            Assert.Equal(1, first.Attachments.Count);
            Attachment attachment = first.Attachments[0];
            Assert.Equal("hours.csv", attachment.ProposedFilename);
            // Only the start of the downloaded attachment data is compared with the bytes that
            // were attached.
            Assert.StartsWith("Task;Hours\r\n.Design;2\r\n", Encoding.ASCII.GetString(attachment.GetBinaryData()));

            // The deletion shows at once in the count. After the reconnect it still holds, and the
            // remaining message is renumbered to 1.
            Assert.True(pop3.DeleteMessage(1, true));
            Assert.Equal(1, pop3.NumberOfMessages);
            Assert.True(pop3.Disconnect());

            Assert.True(pop3.Connect());
            Assert.Equal(1, pop3.NumberOfMessages);
            Assert.Equal("Second", pop3.DownloadMessage(1).Subject);
            pop3.Disconnect();
        }

        /// <summary>
        /// A raw message the parser must decode. It has encoded words in B and Q form in two
        /// charsets, and an address list that mixes a bare address with a quoted name. It also has
        /// a Content-Type header folded onto a tab-indented line, a preamble, a quoted-printable
        /// text part with a soft line break, and a base64 attachment.
        /// </summary>
        private const string Multipart =
            "From: =?utf-8?B?SsO2cmcgTcO8bGxlcg==?= <joerg@example.com>\r\n" +
            "To: ann@example.com, \"Bob B.\" <bob@example.com>\r\n" +
            "Subject: =?iso-8859-1?Q?Caf=E9_costs?= for =?utf-8?Q?M=C3=A4rz?=\r\n" +
            "MIME-Version: 1.0\r\n" +
            "Content-Type: multipart/mixed;\r\n\tboundary=\"XYZ\"\r\n" +
            "\r\n" +
            "Preamble.\r\n" +
            "--XYZ\r\n" +
            "Content-Type: text/plain; charset=iso-8859-1\r\n" +
            "Content-Transfer-Encoding: quoted-printable\r\n" +
            "\r\n" +
            "Caf=E9 bill, see the =\r\nattachment.\r\n" +
            "--XYZ\r\n" +
            "Content-Type: application/pdf; name=\"bill.pdf\"\r\n" +
            "Content-Disposition: attachment; filename=\"bill.pdf\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n" +
            "\r\n" +
            "JVBERi0xLjQK\r\nAAEC/w==\r\n" +
            "--XYZ--\r\n";

        [Fact]
        public void MultipartMessageIsParsedAndSavedBack()
        {
            MailMessage message = new MailMessage();
            message.LoadMessageFromStream(new MemoryStream(Encoding.ASCII.GetBytes(Multipart)));

            Assert.Equal("Café costs for März", message.Subject);
            Assert.Equal("Jörg Müller", message.From.Name);
            Assert.Equal(2, message.To.Count);
            Assert.Equal("Bob B.", message.To[1].Name);
            // The soft line break, an equals sign at the end of a line, is removed, so the two
            // lines join into one sentence.
            Assert.StartsWith("Café bill, see the attachment.\r\n", message.PlainMessage.Body);
            Assert.Equal(1, message.Attachments.Count);
            Attachment bill = message.Attachments[0];
            Assert.Equal("bill.pdf", bill.FileName);
            Assert.Equal("application/pdf", bill.ContentType);
            // These are the bytes the base64 part is expected to decode to; only that many leading
            // bytes of the attachment data are compared.
            byte[] pdf = { 0x25, 0x50, 0x44, 0x46, 0x2D, 0x31, 0x2E, 0x34, 0x0A, 0x00, 0x01, 0x02, 0xFF };
            Assert.Equal(pdf, Prefix(bill.GetBinaryData(), pdf.Length));

            // A non-ASCII subject forces the save to encode it, which the 7-bit check and the
            // reload then verify.
            message.Subject = "Costs in März";
            MemoryStream saved = new MemoryStream();
            message.SaveMessageToStream(saved);
            // Encoded words, quoted-printable and base64 leave a 7-bit message.
            Assert.DoesNotContain(saved.ToArray(), b => b > 127);
            // The stream is rewound, because writing left its position at the end.
            saved.Position = 0;
            MailMessage again = new MailMessage();
            again.LoadMessageFromStream(saved);
            Assert.Equal("Costs in März", again.Subject);
            Assert.Equal("Jörg Müller", again.From.Name);
            Assert.StartsWith("Café bill", again.PlainMessage.Body);
            Assert.Equal(1, again.Attachments.Count);
            Assert.Equal(pdf, Prefix(again.Attachments[0].GetBinaryData(), pdf.Length));
        }

        /// <summary>
        /// Copies the first min(length, data.Length) bytes. Short data yields a shorter array,
        /// which fails the equality check instead of throwing; with length 13 and 20 bytes of data,
        /// the first 13 come back.
        /// </summary>
        private static byte[] Prefix(byte[] data, int length)
        {
            byte[] prefix = new byte[System.Math.Min(length, data.Length)];
            Array.Copy(data, prefix, prefix.Length);
            return prefix;
        }
    }
}
