/*
 * Shows a report file in a hosted ActiveX web browser and drives it from a toolbar. OpenFile
 * navigates the browser and records the path. The toolbar handler routes each tool key to a
 * browser print, preview or page-setup command, to the report helper's invoiced action, or to mail
 * sending. Sending saves the loaded page as an MHT archive beside the file, then attaches it to a
 * mail popup addressed from the current report. Exceptions from a tool click appear in an
 * exception form, but preview errors show in a message box instead.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using ALBEZO.Controls.EmailUtility;
using Microsoft.InternetExplorer.Interop;
using ALBEZO.Controls.MHT;
using ALBEZO.Common;
using ALBEZO.Localization;
using ALBEZO.TALDANEX.UIHelper;
using ALBEZO.TALDANEX.ClientForms;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Summary description for HTMLViewer.
	/// </summary>
	public class HtmlViewer : System.Windows.Forms.Form
	{
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private PrintPreviewDialog _printPreview;
		/// <summary>
		/// Path of the file last passed to OpenFile, null until then; print-page drawing and mail
		/// sending read it.
		/// </summary>
		private string _path=null;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private System.Windows.Forms.Panel HtmlViewer_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HtmlViewer_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HtmlViewer_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HtmlViewer_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HtmlViewer_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// Browser whose current document is the target of every ExecWB command and of the MHT
		/// save.
		/// </summary>
		private Microsoft.InternetExplorer.ActiveX.WebBrowserControl _webBrowser;
        private System.ComponentModel.IContainer components;

		public HtmlViewer(string caption)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            GlobalizatorRegisrty.Globalizator.Translate(this);
			// The Caption resource is a format string whose {0} receives the caption; setting it
			// after Translate leaves this title on the form.
			this.Text =string.Format(GetString("Caption"),caption);
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing, the designer container is released, and the toolbars manager was
			// created inside it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlViewer));
            Infragistics.Win.UltraWinToolbars.UltraToolbar _HtmlViewer_Toolbars_Dock_Area_Top_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Report");
            Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("_Print");
            Infragistics.Win.UltraWinToolbars.LabelTool _labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("|");
            Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("_Preview");
            Infragistics.Win.UltraWinToolbars.LabelTool _labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("|");
            Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("_Setup");
            Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SendMail");
            Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Invoiced");
            Infragistics.Win.UltraWinToolbars.ButtonTool _toolInvoiced = new Infragistics.Win.UltraWinToolbars.ButtonTool("Invoiced");
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar1_Tools_ButtonTool_e = new Infragistics.Win.UltraWinToolbars.ButtonTool("_Setup");
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar1_Tools_ButtonTool_f = new Infragistics.Win.UltraWinToolbars.ButtonTool("_Preview");
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar1_Tools_ButtonTool_g = new Infragistics.Win.UltraWinToolbars.ButtonTool("_Print");
            Infragistics.Win.UltraWinToolbars.LabelTool ultraToolbar1_Tools_LabelTool = new Infragistics.Win.UltraWinToolbars.LabelTool("|");
            Infragistics.Win.UltraWinToolbars.ButtonTool _tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SendMail");
            Infragistics.Win.UltraWinToolbars.LabelTool _tool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelTool1");
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this._printPreview = new System.Windows.Forms.PrintPreviewDialog();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.HtmlViewer_Fill_Panel = new System.Windows.Forms.Panel();
            this._webBrowser = new Microsoft.InternetExplorer.ActiveX.WebBrowserControl();
            this._HtmlViewer_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._HtmlViewer_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._HtmlViewer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._HtmlViewer_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.HtmlViewer_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._webBrowser)).BeginInit();
            this.SuspendLayout();
            // 
            // menuItem1
            // 
            this.menuItem1.Index = -1;
            this.menuItem1.Text = "";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = -1;
            this.menuItem2.Text = "";
            // 
            // _printPreview
            // 
            this._printPreview.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._printPreview.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._printPreview.ClientSize = new System.Drawing.Size(400, 300);
            this._printPreview.Enabled = true;
            this._printPreview.Icon = ((System.Drawing.Icon)(resources.GetObject("_printPreview.Icon")));
            this._printPreview.Name = "_printPreview";
            this._printPreview.Visible = false;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            _HtmlViewer_Toolbars_Dock_Area_Top_Toolbar.DockedColumn = 0;
            _HtmlViewer_Toolbars_Dock_Area_Top_Toolbar.DockedRow = 0;
            _HtmlViewer_Toolbars_Dock_Area_Top_Toolbar.IsMainMenuBar = true;
            _HtmlViewer_Toolbars_Dock_Area_Top_Toolbar.Text = "Report";
            _buttonTool1.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            _buttonTool2.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            _buttonTool3.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            _HtmlViewer_Toolbars_Dock_Area_Top_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _buttonTool1,
            _labelTool1,
            _buttonTool2,
            _labelTool2,
            _buttonTool3,
            _buttonTool4,
            _buttonTool5});
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _HtmlViewer_Toolbars_Dock_Area_Top_Toolbar});
            ultraToolbar1_Tools_ButtonTool_e.SharedProps.Caption = "Page &setup";
            ultraToolbar1_Tools_ButtonTool_f.SharedProps.Caption = "Print &preview";
            ultraToolbar1_Tools_ButtonTool_g.SharedProps.Caption = "&Print";
            ultraToolbar1_Tools_LabelTool.SharedProps.Caption = "|";
            ultraToolbar1_Tools_LabelTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            _tool.SharedProps.Caption = "Send(Outlook)";
            _tool.SharedProps.CustomizerCaption = "Send mail";
            _tool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            _toolInvoiced.SharedProps.Caption = "Mark as &invoiced";
            // Only an invoice's expenses are marked as invoiced.
            _toolInvoiced.SharedProps.Visible = ReportHelper.Instance.CurrentReport is ALBEZO.Reports.IInvoice;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ultraToolbar1_Tools_ButtonTool_e,
            ultraToolbar1_Tools_ButtonTool_f,
            ultraToolbar1_Tools_ButtonTool_g,
            ultraToolbar1_Tools_LabelTool,
            _tool,
            _tool1,
            _toolInvoiced});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // HtmlViewer_Fill_Panel
            // 
            this.HtmlViewer_Fill_Panel.Controls.Add(this._webBrowser);
            this.HtmlViewer_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.HtmlViewer_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HtmlViewer_Fill_Panel.Location = new System.Drawing.Point(0, 47);
            this.HtmlViewer_Fill_Panel.Name = "HtmlViewer_Fill_Panel";
            this.HtmlViewer_Fill_Panel.Size = new System.Drawing.Size(696, 498);
            this.HtmlViewer_Fill_Panel.TabIndex = 0;
            // 
            // _webBrowser
            // 
            this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._webBrowser.Enabled = true;
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_webBrowser.OcxState")));
            this._webBrowser.Size = new System.Drawing.Size(696, 498);
            this._webBrowser.TabIndex = 0;
            // 
            // _HtmlViewer_Toolbars_Dock_Area_Left
            // 
            this._HtmlViewer_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._HtmlViewer_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._HtmlViewer_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._HtmlViewer_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._HtmlViewer_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 47);
            this._HtmlViewer_Toolbars_Dock_Area_Left.Name = "_HtmlViewer_Toolbars_Dock_Area_Left";
            this._HtmlViewer_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 498);
            this._HtmlViewer_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _HtmlViewer_Toolbars_Dock_Area_Right
            // 
            this._HtmlViewer_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._HtmlViewer_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._HtmlViewer_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._HtmlViewer_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._HtmlViewer_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(696, 47);
            this._HtmlViewer_Toolbars_Dock_Area_Right.Name = "_HtmlViewer_Toolbars_Dock_Area_Right";
            this._HtmlViewer_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 498);
            this._HtmlViewer_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _HtmlViewer_Toolbars_Dock_Area_Top
            // 
            this._HtmlViewer_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._HtmlViewer_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._HtmlViewer_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._HtmlViewer_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._HtmlViewer_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._HtmlViewer_Toolbars_Dock_Area_Top.Name = "_HtmlViewer_Toolbars_Dock_Area_Top";
            this._HtmlViewer_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(696, 47);
            this._HtmlViewer_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _HtmlViewer_Toolbars_Dock_Area_Bottom
            // 
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 545);
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.Name = "_HtmlViewer_Toolbars_Dock_Area_Bottom";
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(696, 0);
            this._HtmlViewer_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // HtmlViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(696, 545);
            this.Controls.Add(this.HtmlViewer_Fill_Panel);
            this.Controls.Add(this._HtmlViewer_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._HtmlViewer_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._HtmlViewer_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._HtmlViewer_Toolbars_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HtmlViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ALBEZO Report Viewer";
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.HtmlViewer_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._webBrowser)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		public void OpenFile(string path)
		{
			this._webBrowser.Navigate(path);
			// Stored only after Navigate returns, so a failing navigation keeps the previous path.
			this._path=path;
		}
		private void menuItem2_Click(object sender, EventArgs e)
		{
			
			// ExecWB takes its in and out arguments by reference, so placeholder objects are
			// passed.
			object empty=new object();
			object empty2=new object();
			// Preview failures are reported here in a message box, so they never reach the toolbar
			// handler's exception form.
			try
			{
				// DODEFAULT leaves it to the browser whether to prompt, so preview opens with the
				// browser's own settings.
				this._webBrowser.ExecWB(Microsoft.InternetExplorer.Interop.OLECMDID.OLECMDID_PRINTPREVIEW,Microsoft.InternetExplorer.Interop.OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT,ref empty,ref empty2);
			}
			catch(Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
			
		}



		#region Custom Events
		/// <summary>
		/// Draws the text lines of the file at _path in 10-point Arial, starting at the top margin
		/// with one line per font height, until the page is full or the file ends.
		/// </summary>
		private void pd_PrintPage(object sender, PrintPageEventArgs ev) 
		{
			float linesPerPage = 0;
			float yPos = 0;
			int count = 0;
			float leftMargin = ev.MarginBounds.Left;
			float topMargin = ev.MarginBounds.Top;
			string Line=null;
			Font printFont=new Font("Arial",10);
			StreamReader streamToPrint =new StreamReader(_path);
			linesPerPage = ev.MarginBounds.Height/ printFont.GetHeight(ev.Graphics);
			// Lines per page is the margin height over the font line height; a 900-unit margin
			// with 15-unit lines gives 60 lines.
			while(count < linesPerPage &&((Line=streamToPrint.ReadLine()) != null)) 
			{
				// Each line sits one font height below the last; with a top margin of 100 and
				// 15-unit lines, the third line (count 2) lands at 130.
				yPos= topMargin +(count * printFont.GetHeight(ev.Graphics));
				ev.Graphics.DrawString(Line,printFont, Brushes.Black,leftMargin,yPos, new StringFormat());
				count++;
			}
			// Line is non-null only when the loop stopped at the page limit, because the limit
			// check comes first and skips the read; an empty file leaves it null and prints one
			// blank page.
			if(Line != null)
				ev.HasMorePages = true;
			else
				ev.HasMorePages = false;
		
		}



		#endregion


		/// <summary>
		/// Returns the address for the mail popup: for both invoice report types it is the first
		/// customer's Email, and for any other report, or an empty Email, it is placeholder text.
		/// </summary>
		string GetMail()
		{
			string mailAdress=string.Empty;
			if(ReportHelper.Instance.CurrentReport is ALBEZO.Reports.SummaryInvoice ||
				ReportHelper.Instance.CurrentReport is ALBEZO.Reports.DetailedInvoice)
			{
				// Takes the first customer of the report; an empty customer list throws on the
				// index.
				mailAdress=((ALBEZO.BusinessLogic.Entities.Customer)((ArrayList)((ALBEZO.Reports.Report)ReportHelper.Instance.CurrentReport).GetAllCustomers())[0]).Email;
				if(mailAdress==string.Empty)
					mailAdress="customer's email goes here";
			}
			else
			{
				mailAdress="customer's email goes here";
			}
			return mailAdress;
		}
		string GenerateMht(string htmlPath, string reportName)
		
		{
			SaveAsWebbrowser sa = new SaveAsWebbrowser();
			// The archive is written beside the HTML file and named after the report: folder D
			// with report name Sales gives D\Sales.mht.
			string mht = System.IO.Path.Combine(Path.GetDirectoryName(htmlPath),String.Format("{0}.mht",reportName));
			// Saves the document currently loaded in the browser, so OpenFile must have run first.
			IWebBrowser2 wb2 = (IWebBrowser2)this._webBrowser.GetOcx();
			// The archive save type selects the single-file MHT format that SaveAsMHT writes to
			// the mht path.
			sa.Init( (IWebBrowser2)wb2, mht, SaveType.SAVETYPE_ARCHIVE );
			sa.SaveAsMHT();
			return mht;
		}

		/// <summary>
		/// Builds a mail with the archive attached and one To recipient, then shows it as a popup,
		/// passing empty strings as its two arguments.
		/// </summary>
		void SendReportByEMail(string mhtFilePath, string mailAddress)
		{
			SendMailTo send = new SendMailTo();
			send.AddAttachment(mhtFilePath);
			send.AddRecipientTo(mailAddress);
			send.SendMailPopup("","");
		}

		/// <summary>
		/// Dispatches on the clicked tool's key; keys that match no branch, such as the separator
		/// labels, do nothing.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				// Keys must match the tool keys set in InitializeComponent exactly, including
				// case.
				if(String.Compare(e.Tool.Key,"_Preview")==0)
					this.menuItem2_Click(null,EventArgs.Empty);
				else
				{
					if(String.Compare(e.Tool.Key,"_Print")==0)
					{
						object empty=new object();
						object empty2=new object();
                        this._webBrowser.ExecWB(OLECMDID.OLECMDID_PRINT, OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref empty, ref empty2);
					}
					else
					{
						if(String.Compare(e.Tool.Key,"_Setup")==0)
						{
							object empty=new object();
							object empty2=new object();
							this._webBrowser.ExecWB(OLECMDID.OLECMDID_PAGESETUP, OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref empty, ref empty2);
						}
						else
						{
							if(0 == String.Compare(e.Tool.Key,"Invoiced"))
							{
								ReportHelper.Instance.Invoiced();
							}
							else
							{
								if(String.Compare(e.Tool.Key,"SendMail")==0)
								{
									// The report name is the file name without its extension, so
									// C:\R\Sales.htm yields C:\R\Sales.mht; the archive is built
									// before the address is looked up.
									SendReportByEMail(GenerateMht(_path, Path.GetFileNameWithoutExtension(_path)), GetMail());
                                }
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure in the dispatch, including mail and invoicing errors, lands here and
				// is shown modally with the application name.
				ALBEZO.TALDANEX.ClientForms.ExceptionForm frm = new ALBEZO.TALDANEX.ClientForms.ExceptionForm(new ExceptionInfo(ex,ApplicationInfo.ApplicationName));
				frm.ShowDialog();
			}
		}
		private static string GetString(string name)
		{
            // Looks up a localized string by this form's type and the resource name; the
            // constructor uses it for the Caption format.
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(HtmlViewer), name);
		}
	}
}
