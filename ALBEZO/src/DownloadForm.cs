/*
 * Lets the user start a download from a given URL to a given local file and follows its progress.
 * The OK button disables itself, builds a DotNetFileDownloader and subscribes to its status
 * events; each event updates the status, progress and byte labels. Error or NoFile re-enables OK
 * so a retry builds a new downloader, Successful closes the form, and Cancel aborts any started
 * download before closing.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Localization;

namespace ALBEZO.GUI
{
    public partial class DownloadForm : Form
    {
        private string m_Title = "";
        private string m_URL = "";
        private string m_fileName = "";
        private DotNetFileDownloader _FileDownloader = null;

        public DownloadForm(string title, string URL, string fileName)
        {
            InitializeComponent();

            // Translation runs before the title is assigned, so the caller's title replaces
            // whatever text the translation gave the form.
            GlobalizatorRegisrty.Globalizator.Translate(this);

            m_URL = URL;
            m_fileName = fileName;
            m_Title = title;
            this.Text = m_Title;
        }

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(DownloadForm), name);
        }


        private void _btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _btnOK.Enabled = false;
                _FileDownloader = new DotNetFileDownloader(this);

                _FileDownloader.URLDownload = m_URL;
                _FileDownloader.LocalFilePath = m_fileName;
                _FileDownloader.UpdateStatusEvent += new UpdateDelegate(_FileDownloader_UpdateStatusEvent);
                _FileDownloader.Start();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            if (_FileDownloader != null)
                _FileDownloader.Abort();
            Close();
        }

        private void _FileDownloader_UpdateStatusEvent(String Message, DStatus Status, long FullSize, long CurrentBytes, TimeSpan EstimatedTimeLeft)
        {
            try
            {
                _lbStatus.Text = Status.ToString();

                // A size of 0 or -1 skips the progress update, which avoids dividing by zero; for
                // 512 of 2048 the bar shows (512 / 2048) * 100 = 25.
                if (FullSize != 0 && FullSize != -1)
                {
                    progressBar1.Value = (int)(((double)CurrentBytes / FullSize) * 100.00);

                    label_curr_bytes.Text = CurrentBytes.ToString() + " Kb of " + FullSize.ToString() + " Kb";
                }

                _lbPathTo.Text = "Download to file: " + m_fileName;

                if (Status == DStatus.Error || Status == DStatus.NoFile)
                {
                    _btnOK.Enabled = true;
                    // Removing a new delegate for the same method and target detaches the existing
                    // subscription, so this downloader sends no further events to the form.
                    _FileDownloader.UpdateStatusEvent -= new UpdateDelegate(_FileDownloader_UpdateStatusEvent);
                    MessageBox.Show(GetString("Failed"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (Status == DStatus.Successful)
                {
                    _FileDownloader.UpdateStatusEvent -= new UpdateDelegate(_FileDownloader_UpdateStatusEvent);
                    MessageBox.Show(GetString("Complete"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Close();
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
