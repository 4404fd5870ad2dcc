/*
 * Static helpers for sync history. They show a log in a modal ViewLogForm, or package logs and
 * open an email window with them attached. SubmitLog wraps a single log in a collection and goes
 * through SubmitLogs. SubmitLogs calls ZipLogs, which writes one file per log into a time-stamped
 * temp folder, zips that folder into the temp directory, removes the folder and returns the zip
 * path. SubmitLogs then attaches the zip, shows the mail popup and deletes the zip once the popup
 * returns.
 */
namespace ALBEZO.Plugins.Synchronization.SyncHistory
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    using ALBEZO.BusinessLogic.Entities;
    using ALBEZO.Common;
    using ALBEZO.Controls;
    using ALBEZO.Controls.EmailUtility;
    using ALBEZO.Plugins.Synchronization.SyncHistory.Forms;

    class Utils
    {
        public static void ViewSyncLog(SyncLog log)
        {
            var viewLogForm = new ViewLogForm(log);
            viewLogForm.ShowDialog();
        }

        public static void SubmitLogs(SyncLogCollection syncLogs)
        {
            var zippedFile = ZipLogs(syncLogs);
            var sendMail = new SendMailTo();
            sendMail.AddAttachment(zippedFile);
            sendMail.AddRecipientTo("support@vendor.example");
            // A return value above 1 is treated as failure and the mail helper's last error is
            // shown; other values pass silently.
            if (sendMail.SendMailPopup("", "") > 1)
            {
                MessageBox.Show(sendMail.GetLastError(), "", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached only if nothing above throws, so an exception leaves the zip in the temp
            // folder.
            File.Delete(zippedFile);
        }

        public static void SubmitLog(SyncLog syncLog)
        {
            SubmitLogs(new SyncLogCollection{syncLog});
        }

        private static string ZipLogs(SyncLogCollection syncLogs)
        {
            var logFilePaths = new List<string>();
            // ToFileTime yields the current time in 100-nanosecond ticks, so each call gets its
            // own folder name, and the zip later takes the same name with a .zip extension.
            var logFolderName = "WlSyncLogs_" + DateTime.Now.ToFileTime();
            var directoryFullPath = Path.Combine(Path.GetTempPath(), logFolderName);
            Directory.CreateDirectory(directoryFullPath);
            if (Directory.Exists(directoryFullPath))
            {
                foreach (SyncLog syncLog in syncLogs)
                {
                    var logFileFullPath = Path.Combine(directoryFullPath,
                        "WebLoggerSynchronization " + syncLog.EntryTime.ToString("yyyy.MM.dd HH.mm.ss") + ".log");
                    var logFile = new StreamWriter(logFileFullPath);
                    logFile.Write(syncLog.Log);
                    logFile.Close();
                    logFilePaths.Add(logFileFullPath);
                }
                var zipFilePath = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(logFolderName, "zip"));
                // Zips the folder's files into the temp directory; the folder is then deleted so
                // only the zip remains.
                ZipUtil.ZipFiles(directoryFullPath, Path.GetDirectoryName(zipFilePath), Path.GetFileName(zipFilePath), null);
                Directory.Delete(directoryFullPath, true);
                return zipFilePath;
            }
            // Thrown only when the folder still does not exist after CreateDirectory.
            throw new Exception("Can't create directory");
        }
    }
}
