// Stand-in for the absent Internet Explorer ActiveX browser control (there is no browser engine
// here): a plain stand-in that shows the text of the HTML file it is given, and prints, previews
// and sets up pages of that text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.InternetExplorer.Interop;

namespace Microsoft.InternetExplorer.ActiveX
{
    public class WebBrowserControl : Control, ISupportInitialize, IWebBrowser2
    {
        private readonly TextBox _text = new TextBox();
        private readonly PrintDocument _document = new PrintDocument();
        private string[] _lines = new string[0];
        private int _nextLine;

        public WebBrowserControl()
        {
            _text.Multiline = true;
            _text.ReadOnly = true;
            _text.ScrollBars = ScrollBars.Both;
            _text.WordWrap = true;
            _text.Dock = DockStyle.Fill;
            _text.BackColor = SystemColors.Window;
            Controls.Add(_text);
            _document.BeginPrint += delegate { _nextLine = 0; };
            _document.PrintPage += Document_PrintPage;
        }

        /// <summary>Kept for the designer; the stand-in has no ActiveX state.</summary>
        public AxHost.State OcxState { get; set; }

        public string LocationURL { get; private set; }

        /// <summary>Shows the text of the HTML file as a page shows it: tags (and the title) dropped, entities decoded.</summary>
        public void Navigate(string url)
        {
            string html = File.ReadAllText(url);
            html = Regex.Replace(html, @"<(script|style|title)[^>]*>.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<(br|/p|/tr|/div|/h\d|/li|/table)[^>]*>", "\n", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"</t[dh]>", "\t", RegexOptions.IgnoreCase);
            string text = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty));
            text = Regex.Replace(text, @"[ \t\r]*\n[\s]*\n+", "\n\n");
            _lines = text.Trim().Split('\n');
            _text.Lines = _lines;
            LocationURL = url;
        }

        /// <summary>Print, print preview and page setup of the text shown.</summary>
        public void ExecWB(OLECMDID command, OLECMDEXECOPT option, ref object input, ref object output)
        {
            switch (command)
            {
                case OLECMDID.OLECMDID_PRINT:
                    using (PrintDialog dialog = new PrintDialog { Document = _document, UseEXDialog = true })
                        if (option == OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER || dialog.ShowDialog(this) == DialogResult.OK)
                            _document.Print();
                    break;
                case OLECMDID.OLECMDID_PRINTPREVIEW:
                    using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = _document })
                        dialog.ShowDialog(this);
                    break;
                case OLECMDID.OLECMDID_PAGESETUP:
                    using (PageSetupDialog dialog = new PageSetupDialog { Document = _document })
                        dialog.ShowDialog(this);
                    break;
            }
        }

        public object GetOcx()
        {
            return this;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font font = _text.Font;
            float lineHeight = font.GetHeight(e.Graphics);
            float y = e.MarginBounds.Top;
            while (_nextLine < _lines.Length && y + lineHeight <= e.MarginBounds.Bottom)
            {
                e.Graphics.DrawString(_lines[_nextLine++], font, Brushes.Black, e.MarginBounds.Left, y);
                y += lineHeight;
            }
            e.HasMorePages = _nextLine < _lines.Length;
        }
    }
}
