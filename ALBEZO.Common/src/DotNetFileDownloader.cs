/*
 * Streams a web resource into a local file on a background thread while reporting progress to
 * subscribers. Start clears the abort flag and launches Download; Abort only sets that flag, which
 * the copy loop checks before each read. Every step goes through Report, which posts the event to
 * the owner control's thread when that control's handle exists.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace ALBEZO.Common
{
    /// <summary>
    /// Downloads URLDownload to LocalFilePath on a background thread and reports each step
    /// (connecting, downloading with the bytes so far, then Successful, NoFile, Error or aborted)
    /// through UpdateStatusEvent, raised on the owner control's thread.
    /// </summary>
    public class DotNetFileDownloader
    {
        private readonly Control _owner;
        private Thread _thread;
        /// <summary>
        /// Written by Abort on the caller's thread and read by the download thread, so it is
        /// volatile.
        /// </summary>
        private volatile bool _aborted;

        public event UpdateDelegate UpdateStatusEvent;

        public DotNetFileDownloader(Control owner)
        {
            _owner = owner;
        }

        public string URLDownload { get; set; }

        public string LocalFilePath { get; set; }

        public void Start()
        {
            _aborted = false;
            _thread = new Thread(Download);
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Stops the download; the part already written is deleted.
        /// </summary>
        public void Abort()
        {
            _aborted = true;
        }

        private void Download()
        {
            DateTime started = DateTime.Now;
            // fullSize stays -1 until a response arrives, and ContentLength is -1 when the server
            // sends no length.
            long fullSize = -1, current = 0;
            try
            {
                Report("Connecting", DStatus.connecting, fullSize, current, TimeSpan.Zero);
                using (WebResponse response = WebRequest.Create(URLDownload).GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(LocalFilePath))
                {
                    fullSize = response.ContentLength;
                    byte[] buffer = new byte[8192];
                    int read;
                    while (!_aborted && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        current += read;
                        // Remaining time scales the elapsed time by bytes left over bytes read: 10
                        // s for 2 of 8 MB gives 10 × 6 / 2 = 30 s; current is positive here
                        // because read was.
                        TimeSpan left = fullSize > 0
                            ? TimeSpan.FromTicks((DateTime.Now - started).Ticks * (fullSize - current) / current)
                            : TimeSpan.Zero;
                        Report("Downloading", DStatus.downloading, fullSize, current, left);
                    }
                }
                // The using blocks have closed the file by now, so the partial download can be
                // deleted.
                if (_aborted)
                {
                    File.Delete(LocalFilePath);
                    Report("Aborted", DStatus.aborted, fullSize, current, TimeSpan.Zero);
                }
                else
                    Report("Complete", DStatus.Successful, fullSize, current, TimeSpan.Zero);
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                // An HTTP 404 is reported as NoFile; any other failure is reported as Error.
                bool noFile = response != null && response.StatusCode == HttpStatusCode.NotFound;
                Report(e.Message, noFile ? DStatus.NoFile : DStatus.Error, fullSize, current, TimeSpan.Zero);
            }
            catch (Exception e)
            {
                Report(e.Message, DStatus.Error, fullSize, current, TimeSpan.Zero);
            }
        }

        private void Report(string message, DStatus status, long fullSize, long currentBytes, TimeSpan estimatedTimeLeft)
        {
            UpdateDelegate handler = UpdateStatusEvent;
            if (handler == null)
                return;
            // BeginInvoke queues the handler on the owner's thread without waiting; with no handle
            // yet, the handler runs on the download thread.
            if (_owner != null && _owner.IsHandleCreated)
                _owner.BeginInvoke(handler, message, status, fullSize, currentBytes, estimatedTimeLeft);
            else
                handler(message, status, fullSize, currentBytes, estimatedTimeLeft);
        }
    }
}
