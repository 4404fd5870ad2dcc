/*
 * Drives the exception report form, the feedback sender and the uninstall survey form against a
 * local feedback server, and reads the program's own config in a separate application domain.
 * xUnit builds a new instance for each test, so each test gets its own server, its own folder of
 * received messages and a settings URL pointing at that server. Dispose restores the URL, stops
 * the server and deletes the folder. Received waits for the messages the server writes into the
 * folder, so the assertions read what actually arrived.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ALBEZO.TALDANEX.ClientForms;
using ALBEZO.TALDANEX.UIHelper;
using FeedbackService;
using Xunit;

namespace ALBEZO.Tests.StartAux
{
    /// <summary>
    /// Exception reports and feedback go to the feedback service stand-in on 127.0.0.1.
    /// </summary>
    public class TaldanexTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "albezo-feedback-" + Guid.NewGuid().ToString("N"));
        private readonly FeedbackServer _server;
        /// <summary>
        /// Read when the instance is built, before the constructor replaces the setting.
        /// </summary>
        private readonly string _otherUrl = TALDANEX.Properties.Settings.Default.FeedbackServiceUrl;

        public TaldanexTests()
        {
            _server = new FeedbackServer(0, _folder);
            _server.Start();
            TALDANEX.Properties.Settings.Default.FeedbackServiceUrl = _server.Url;
        }

        public void Dispose()
        {
            TALDANEX.Properties.Settings.Default.FeedbackServiceUrl = _otherUrl;
            _server.Stop();
            Directory.Delete(_folder, true);
        }

        private string[] Received(int count)
        {
            // Polls up to 100 times at 100 ms, about 10 seconds, until the folder holds count
            // files. If they never come, it returns whatever is there, and the caller's Single
            // then fails.
            for (int i = 0; i < 100 && Directory.GetFiles(_folder).Length < count; i++)
                Thread.Sleep(100);
            // Sorted by file name, so the order does not depend on how the file system lists the
            // folder.
            return Directory.GetFiles(_folder).OrderBy(f => f).Select(File.ReadAllText).ToArray();
        }

        /// <summary>
        /// The program's config file points the feedback service and the FreshBooks API at this
        /// machine, read as the program reads them.
        /// </summary>
        [Fact]
        public void TheProgramsConfigPointsTheServiceAddressesAtThisMachine()
        {
            // The new domain loads ALBEZO.exe.config as its configuration, so settings read there
            // come from the program's file and not from the test assembly's.
            AppDomain domain = AppDomain.CreateDomain("program config", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ALBEZO.exe.config")
            });
            try
            {
                // DoCallBack runs the static method inside the new domain. Because the method is
                // static, no test instance has to cross domains. The string array comes back
                // through the domain's data slot.
                domain.DoCallBack(ReadServiceAddresses);
                Assert.Equal(new[] { "http://127.0.0.1:8090/ALBEZOFeedback/ALBEZOService.asmx", "http://127.0.0.1:8093/api/2.1/xml-in" },
                    (string[])domain.GetData("result"));
            }
            finally
            {
                // Unloaded in finally, so a failed assertion does not leave the domain loaded.
                AppDomain.Unload(domain);
            }
        }

        private static void ReadServiceAddresses()
        {
            AppDomain.CurrentDomain.SetData("result", new[] { TALDANEX.Properties.Settings.Default.FeedbackServiceUrl,
                ALBEZO.Common.Properties.FreshBooksSettings.Default.ServerURL });
        }

        [Fact]
        public void ExceptionReportShowsTheErrorAndSubmitsIt()
        {
            Exception error;
            // throw null guarantees the catch runs even if the read were to succeed, so error
            // always ends up holding an exception.
            try { File.ReadAllText(Path.Combine(_folder, "missing.txt")); throw null; }
            catch (Exception ex) { error = ex; }

            // Controls are looked up by name among the form's direct children, so these keys must
            // match the designer's control names.
            using (ExceptionForm form = new ExceptionForm(new ExceptionInfo(error, "ALBEZO 6.1")))
            {
                // Show displays the form without a modal loop, so the test keeps control and can
                // fill the fields.
                form.Show();
                Assert.Contains("Message: " + error.Message, form.Controls["_txtErrorDescription"].Text);
                form.Controls["_txtUserComments"].Text = "it broke";
                form.Controls["tbEmail"].Text = "user@example.org";
                ((Button)form.Controls["_btnSubmit"]).PerformClick();

                string report = Received(1).Single();
                Assert.Contains("<message>" + error.Message + "</message>", report);
                Assert.Contains("<productName>ALBEZO 6.1</productName>", report);
                // The user's comment and the email are joined by a CRLF, with the email written as
                // a mailto line.
                Assert.Contains("it broke\r\nmailto:user@example.org", report);
            }
        }

        [Fact]
        public void FeedbackArrivesAndIsConfirmed()
        {
            // Either outcome sets the event. A failure therefore ends the wait at once, and its
            // message, prefixed with "failed:", appears in the equality assertion.
            ManualResetEvent done = new ManualResetEvent(false);
            string message = null;
            ServerProcessing processing = new ServerProcessing(new FeedbackInfo("ALBEZO", "a@b.c", "Ann", "Lee", "Nice program"));
            processing.ProcessingCompleted += (s, e) => { message = e.Message; done.Set(); };
            processing.ProcessingFailed += (s, e) => { message = "failed: " + e.Message; done.Set(); };
            processing.HandleProcessing();

            // Waits up to 10 seconds for either event.
            Assert.True(done.WaitOne(10000));
            Assert.Equal("Your message was sent successfully", message);
            string feedback = Received(1).Single();
            Assert.Contains("<lastName>Lee</lastName><firstName>Ann</firstName><description>Nice program</description>", feedback);
        }

        [Fact]
        public void UninstallSurveyArrives()
        {
            using (UninstallReasonForm form = new UninstallReasonForm())
            {
                form.Show();
                form.Controls["_txtName"].Text = "Ann";
                form.Controls["_txtMessage"].Text = "No longer needed";
                ((Button)form.Controls["_btnSubmit"]).PerformClick();

                // No email was typed, so the survey carries an empty email element.
                Assert.Contains("<name>Ann</name><email /><message>No longer needed</message>", Received(1).Single());
            }
        }
    }
}
