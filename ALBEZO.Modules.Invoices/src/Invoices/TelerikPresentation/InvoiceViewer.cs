/*
 * Window that renders a Telerik report to plain text once, shows it in a read-only monospace box
 * and prints it. The constructor renders the report through ReportProcessor in the TEXT format and
 * normalises its line breaks for the text box. Printing copies the box's lines into _printLines
 * and resets _printLine, then PrintDocument raises PrintPage once per page. Each call resumes from
 * _printLine, so these two fields carry the position from one page to the next.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using ReportProcessor = Telerik.Reporting.Processing.ReportProcessor;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.TelerikPresentation
{
	/// <summary>
	/// The print-friendly view of an invoice: the rendered report, which can be printed.
	/// </summary>
	public class InvoiceViewer : Form
	{
		private readonly TextBox _txtReport = new TextBox();
		private readonly Button _btnPrint = new Button();
		/// <summary>
		/// Lines being printed and the index of the next one; both are set just before Print and
		/// read by document_PrintPage.
		/// </summary>
		private string[] _printLines;
		private int _printLine;

		public InvoiceViewer(Telerik.Reporting.Report report)
		{
			Text = GetString("FormCaption");
			_txtReport.Multiline = true;
			_txtReport.ReadOnly = true;
			_txtReport.ScrollBars = ScrollBars.Both;
			_txtReport.WordWrap = false;
			_txtReport.Dock = DockStyle.Fill;
			// A fixed-width font keeps columns that the text report builds with spaces aligned on
			// screen and in print.
			_txtReport.Font = new Font(FontFamily.GenericMonospace, 9);
			_txtReport.BackColor = Color.White;
			_btnPrint.Text = GetString("Print");
			_btnPrint.Dock = DockStyle.Bottom;
			_btnPrint.Click += _btnPrint_Click;
			Controls.Add(_txtReport);
			Controls.Add(_btnPrint);
			Size = new Size(700, 600);
			StartPosition = FormStartPosition.CenterScreen;

			byte[] bytes = new ReportProcessor().RenderReport("TEXT", report, null).DocumentBytes;
			// Each \r\n is first reduced to \n and each \n then widened to \r\n, so bare and mixed
			// line feeds all show as breaks; for example "a\r\nb\nc" becomes "a\r\nb\r\nc".
			_txtReport.Text = Encoding.UTF8.GetString(bytes).Replace("\r\n", "\n").Replace("\n", "\r\n");
			// Puts the caret at the start with nothing selected once the form is shown.
			Shown += delegate { _txtReport.Select(0, 0); };
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(InvoiceViewer), name);
		}

		private void _btnPrint_Click(object sender, EventArgs e)
		{
			using (PrintDocument document = new PrintDocument())
			using (PrintDialog dialog = new PrintDialog())
			{
				dialog.Document = document;
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// The lines are taken only after the dialog is confirmed, and _printLine is reset,
				// so every print starts at the first line.
				_printLines = _txtReport.Lines;
				_printLine = 0;
				document.PrintPage += document_PrintPage;
				try
				{
					document.Print();
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void document_PrintPage(object sender, PrintPageEventArgs e)
		{
			float y = e.MarginBounds.Top;
			float lineHeight = _txtReport.Font.GetHeight(e.Graphics);
			// A line is drawn only if it fits wholly above the bottom margin; with a line height
			// of 15 and 100 units between margins, lines start at offsets 0 to 75, so six fit per
			// page.
			while (_printLine < _printLines.Length && y + lineHeight <= e.MarginBounds.Bottom)
			{
				e.Graphics.DrawString(_printLines[_printLine++], _txtReport.Font, Brushes.Black, e.MarginBounds.Left, y);
				y += lineHeight;
			}
			// Another page is requested while lines remain, so PrintPage runs again and continues
			// from _printLine.
			e.HasMorePages = _printLine < _printLines.Length;
		}
	}
}
