/*
 * Renders a Telerik report into a file in one of three formats and records where that file went.
 * On Load the dialog starts a background worker, which switches to the UI thread to ask for a save
 * location, then renders the report and writes its bytes to the chosen stream. Completion sets
 * DialogResult and closes the form. ExportToTmp is a separate synchronous path that writes to the
 * temp folder without any prompt. CreatedFilePath is the shared result: it is set once a target is
 * chosen and emptied again on a render failure or on Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Report = Telerik.Reporting.Report;
using System.IO;

namespace ALBEZO.Modules.Invoices.TelerikPresentation
{
    public partial class InvoiceExportDialog : Form
    {
        /// <summary>
        /// Pairs the file extension with the format name passed to RenderReport; only GetExtension
        /// builds one.
        /// </summary>
        private class InvoiceRenderingExtensions
        {
            public string Extension { get; set; }
            public string Name { get; set; }
        }
        #region Private fields
        private ExportTypes _exportType;
        private Report _invoice;
        /// <summary>
        /// Null until a target is chosen; an empty string after a failed render or after Cancel.
        /// </summary>
        private string _createdFilePath;
        private string _invoiceName;
        #endregion

        #region Ctor
        public InvoiceExportDialog(Report invoice, ExportTypes exportType, string invoiceName)
        {
            InitializeComponent();
            _exportType = exportType;
            _invoice = invoice;
            _invoiceName = invoiceName;
        }
        #endregion

        #region Properties
        public string CreatedFilePath
        {
            get
            {
                return _createdFilePath;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Export to TeMP file.
        /// </summary>
        public void ExportToTmp()
        {
            // An unsupported export type throws here, before any file exists, and the exception
            // reaches the caller because it is outside the try.
            InvoiceRenderingExtensions extension = GetExtension(_exportType);
            FileStream fs = GetTmpFileStream(extension.Extension, _invoiceName);
            if (fs != null)
            {
                try
                {
                    CreateFile(fs, extension);
                }
                catch (Exception ex)
                {
                    // CreateFile has cleared the path, so the caller sends nothing.
                    MessageBox.Show(ex.Message, ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _createdFilePath = fs.Name;
            }

        }
        FileStream GetTmpFileStream(string extension, string invoiceName)
        {
            string tempFile=Path.Combine(Path.GetTempPath(), string.Format("{0}.{1}",invoiceName , extension));
          
            // FileMode.Create overwrites an earlier export with the same name and extension, for
            // example Inv1.pdf in the temp folder.
            FileStream tempStream = new FileStream(tempFile, FileMode.Create);
            return tempStream;
         
        }
        #endregion
        
        #region Event handlers
        private void InvoiceExportDialog_Load(object sender, EventArgs e)
        {
            // The name travels as the worker argument and DoWork reads it back from e.Argument.
            _bgWorker.RunWorkerAsync(_invoiceName);
        }
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // Emptied so that a caller reading CreatedFilePath after Cancel gets no file.
            _createdFilePath = string.Empty;
            _bgWorker.CancelAsync();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private Stream PromptSaveFile(string extension, string invoiceName)
        {
            string output = invoiceName;

            string filters = "";
            // With extension "pdf" and name "Inv1" the filter becomes "Inv1 (*.pdf)|*.pdf|AllFiles
            // (*.*)|*.*" and the suggested name "Inv1.pdf"; with no extension only the all-files
            // filter is offered.
            if (!String.IsNullOrEmpty(extension))
            {
                filters += string.Format("{0} (*.{1})|*.{1}|", output, extension);
                output = output + "." + extension;
            }
            filters += string.Format("{0} (*.*)|*.*", "AllFiles");

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = filters;

            // If setting the suggested name raises a SecurityException, it is ignored and the
            // dialog opens without that name.
            try { dlg.FileName = output; }
            catch (System.Security.SecurityException) { }

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {

                // The path is recorded before the file is written; it is cleared again if rendering
                // later fails.
                _createdFilePath = dlg.FileName;
                return dlg.OpenFile();
            }
            else
            {
                // Null means the user declined; CreateFile then writes nothing, and the worker
                // still completes with OK.
                return null;
            }
        }
        private InvoiceRenderingExtensions GetExtension(ExportTypes exportType)
        {
            switch (exportType)
            {
                case ExportTypes.PDF:
                    return new InvoiceRenderingExtensions() { Extension = "pdf", Name = "PDF" };
                case ExportTypes.TIFF:
                    return new InvoiceRenderingExtensions() { Extension = "tif", Name = "IMAGE" };
                case ExportTypes.WebArchive:
                    return new InvoiceRenderingExtensions() { Extension = "mhtml", Name = "MHTML" };

                // Any other ExportTypes value throws; inside the worker this arrives as e.Error
                // and gives an Abort result.
                default:
                    throw new NotImplementedException();

            }
        }
        private void _bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string invoiceName = e.Argument as string;
            InvoiceRenderingExtensions extension = GetExtension(_exportType);
            // PromptSaveFile shows a modal dialog, so it runs on the UI thread through Invoke
            // while the worker thread waits for the stream.
            Stream stream = (Stream)Invoke(new Func<Stream>(() => PromptSaveFile(extension.Extension, invoiceName)));


            CreateFile(stream, extension);
        }
        private void CreateFile(Stream stream, InvoiceRenderingExtensions invoiceExtension)
        {
            // A null resource is allowed in using; otherwise the stream is disposed after writing,
            // whether or not rendering succeeded.
            using (stream)
            {
                if (null != stream)
                {
                    try
                    {
                        ReportProcessor reportProcessor = new ReportProcessor();
                        // The whole document is rendered into memory before anything is written,
                        // so a render failure leaves the newly created file empty.
                        byte[] reportBytes = reportProcessor.RenderReport(invoiceExtension.Name, _invoice, null).DocumentBytes;
                        stream.Write(reportBytes, 0, reportBytes.Length);

                    }
                    catch (Exception)
                    {
                        // Clearing the path before rethrowing keeps callers from using an empty or
                        // partly written file.
                        _createdFilePath = string.Empty;
                        throw;
                    }
                }
            }
        }
        private void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // OK is reported unless rendering or writing the file failed; a failure is shown.
            if (e.Error != null)
                MessageBox.Show(this, e.Error.Message, ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.DialogResult = e.Error != null ? DialogResult.Abort : DialogResult.OK;
            this.Close();
        }
        private void InvoiceExportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion
    }
}
