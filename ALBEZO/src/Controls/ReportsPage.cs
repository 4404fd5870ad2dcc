/*
 * Lists the saved reports: item 0 is a fixed entry for making a new report, and each later item is
 * a .xml file in the reports folder under the current directory, shown without its extension.
 * Activating an item opens the wizard or generates and displays that report. The list is rebuilt
 * from disk after a delete and whenever the watcher sees a new .xml file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using ALBEZO.Reports;
using System.IO;
using System.Runtime.InteropServices;
using System.Resources;

namespace ALBEZO.Controls
{
	public class ReportsPage : System.Windows.Forms.UserControl, IMainPage
	{
		/// <summary>
		/// Shared wizard shown modally when item 0 is activated and exposed through ReportsWizard;
		/// the context menu's create command opens a separate one instead.
		/// </summary>
		private ReportsWizard _reportWizard = new ReportsWizard();
		private System.Windows.Forms.ListView _lstvPage;
		private System.Windows.Forms.ImageList _imgListReports;
		private System.ComponentModel.IContainer components;
		private System.IO.FileSystemWatcher _watcher;

		/// <summary>
		/// Win32 DeleteFile, which returns false rather than throwing when the file cannot be
		/// removed.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint= "DeleteFile")]
		public extern static bool DeleteFile(String fileName);

		public ReportsPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent, which creates item 0, and come before the scan so
			// the fixed entry stays first.
			AdditionalInitComponent();
			AddAllReportItems();
			_watcher = new System.IO.FileSystemWatcher();
			_watcher.Path = Environment.CurrentDirectory + @"\reports\";
			// Marshals watcher events onto this control's UI thread, so the handler may touch the
			// list view directly.
			_watcher.SynchronizingObject = this;
			_watcher.Created += new FileSystemEventHandler(OnReportFileCreated);
			_watcher.Filter = "*.xml";

			// Begin watching.
			_watcher.EnableRaisingEvents = true; 
		}

		public string PageName
		{
			get
			{
				return GetString("PageName");
			}
		}

		public ListView ListViewPage
		{
			get{return _lstvPage;} set{_lstvPage = value;}
		}

		public ReportsWizard ReportsWizard
		{
			get{return _reportWizard;}
		}

		private void AdditionalInitComponent() 
		{
			// Replaces the caption that InitializeComponent gave item 0 with the localized one;
			// OnMouseDown later compares item text against this same string.
			_lstvPage.Items[0].Text = GetString("CreateNewReportItem");
		}

		public void SetSize()
		{
			this.SuspendLayout();
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BringToFront();
			this.ResumeLayout(false); 
		}

		private string GetString(string name)
		{
			return Globalizator.GetString(this, name);
		}

		private void OnReportFileCreated(object source, FileSystemEventArgs e)
		{
			string name = e.Name;
			// Clear removes every item, so item 0 is saved first and put back before the rescan.
			ListViewItem item = _lstvPage.Items[0]; 
			_lstvPage.Clear();
			_lstvPage.Items.Add(item);
			AddAllReportItems();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ListViewItem item;
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportsPage));
			this._lstvPage = new System.Windows.Forms.ListView();
			this._imgListReports = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// _lstvPage
			// 
			this._lstvPage.BackColor = System.Drawing.Color.Beige;
			this._lstvPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lstvPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lstvPage.FullRowSelect = true;
			item = new System.Windows.Forms.ListViewItem(new System.String[] {
																				 "Create a new report"}, 0, System.Drawing.Color.Empty, System.Drawing.Color.Empty, new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204))));
			this._lstvPage.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																					   item});
			this._lstvPage.LargeImageList = this._imgListReports;
			this._lstvPage.Location = new System.Drawing.Point(0, 0);
			this._lstvPage.MultiSelect = false;
			this._lstvPage.Name = "_lstvPage";
			this._lstvPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lstvPage.Size = new System.Drawing.Size(496, 464);
			this._lstvPage.TabIndex = 0;
			this._lstvPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this._lstvPage.ItemActivate += new System.EventHandler(this.OnItemClicked);
			// 
			// _imgListReports
			// 
			this._imgListReports.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this._imgListReports.ImageSize = new System.Drawing.Size(48, 48);
			this._imgListReports.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgListReports.ImageStream")));
			this._imgListReports.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ReportsPage
			// 
			this.BackColor = System.Drawing.Color.Beige;
			this.Controls.Add(this._lstvPage);
			this.Name = "ReportsPage";
			this.Size = new System.Drawing.Size(496, 464);
			this.Load += new System.EventHandler(this.ReportsPage_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnItemClicked(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so the first selected item is the activated one; index 0 opens
			// the wizard modally, and any other item's text is the report name.
			ListView view = sender as ListView;
			ListView.SelectedListViewItemCollection  item = view.SelectedItems;
			ListViewItem reportItem = item[0];
			if (reportItem.Index == 0)
			{
				_reportWizard.ShowDialog();
				return;
			}
			GenerateAndOpenReport(reportItem.Text);
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			ListViewItem treeItem = _lstvPage.GetItemAt(e.X, e.Y);
			// Sets the context menu from what is under the pointer: none over item 0, a create
			// command over empty space, and on a right click over another item either create or
			// open and delete, chosen by comparing its caption with the localized create text.
			if (treeItem != null && treeItem.Index == 0)
			{
				_lstvPage.ContextMenu = null;
				return;
			}
			else if (treeItem == null)
			{
				ContextMenu contentMenu = new ContextMenu();
				MenuItem newReportItem = new MenuItem(GetString("CreateNewReportItem"));
				newReportItem.Click +=new EventHandler(CreateNewReport);
				contentMenu.MenuItems.Add(newReportItem);        
				_lstvPage.ContextMenu = contentMenu;
			}

			if(e.Button == MouseButtons.Right)
			{
				ContextMenu contentMenu = new ContextMenu();
				if (treeItem != null)
				{
					if (treeItem.Text == GetString("CreateNewReportItem"))
					{
						MenuItem newReportItem = new MenuItem(GetString("CreateNewReportItem"));
						newReportItem.Click +=new EventHandler(CreateNewReport);
						contentMenu.MenuItems.Add(newReportItem);        
					}
					else
					{
						MenuItem openReportItem = new MenuItem(GetString("OpenReportItem"));
						openReportItem.Click +=new EventHandler(OpenReport);
						// Add a couple of new menu items.
						MenuItem deleteReportItem = new MenuItem(GetString("DeleteReportItem"));
						deleteReportItem.Click +=new EventHandler(DeleteReport);
						contentMenu.MenuItems.AddRange(
							new MenuItem[] {openReportItem, deleteReportItem});        
					}
					_lstvPage.ContextMenu = contentMenu;
				}
			}
		}
		
		private void CreateNewReport(object sender, EventArgs e)
		{
			ReportsWizard report = new ReportsWizard();
			report.Show();
		}

		private void OpenReport(object sender, EventArgs e)
		{
			ListViewItem item = _lstvPage.SelectedItems[0];
			GenerateAndOpenReport(item.Text);

		}

		private void GenerateAndOpenReport(string path)
		{
			// The name maps to reports\<name>.xml, the report's metadata; restoring yields null
			// when it refers to objects that no longer exist, and then nothing is generated or
			// shown.
			HtmlViewer hw = new HtmlViewer(path);

			string absolutePath = Environment.CurrentDirectory + @"\reports" + @"\" + path + @".xml";
			ReportRestorer reportRestorer = ReportRestorerFactory.CreateRestorer(absolutePath);
			Report report = reportRestorer.RestoreFromMetaData();
			if (report == null)
			{
				MessageBox.Show("This report contains references to the objects that no longer exist. Please re-create this report", "ALBEZO .NET", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			IReportGenerator reportGenerator = ReportGeneratorFacory.CreateForReport(report);
			reportGenerator.GenerateReport(report);
			hw.OpenFile(Environment.CurrentDirectory + @"\reports\staticdata\" + report.FileName + ".xml");
			hw.ShowDialog();
		}

		private void DeleteReport(object sender, EventArgs e)
		{
			ListViewItem item = _lstvPage.SelectedItems[0];
			String path = Environment.CurrentDirectory + @"\reports\";
			String fileName = path + item.Text + ".xml";
			// Only an OK answer deletes; afterwards the list is rebuilt from disk the same way as
			// when a file is created.
			DialogResult result = MessageBox.Show(GetString("DeleteConfirmation"), "ALBEZO .NET", 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
			if (result == DialogResult.Cancel)
				return;
			DeleteFile(fileName);
			ListViewItem curItem = _lstvPage.Items[0]; 
			_lstvPage.Clear();
			_lstvPage.Items.Add(curItem);
			AddAllReportItems();

		}

		private void AddAllReportItems()
		{
			// Takes files whose name contains .xml after the first character and cuts the first
			// .xml: Sales.xml becomes Sales, while a file named just .xml is skipped. Throws if
			// the folder is missing.
			String path = Environment.CurrentDirectory + @"\reports";
			DirectoryInfo di = new DirectoryInfo(path);
			FileInfo[] rgFiles = di.GetFiles();
			int i=0;
			foreach(FileInfo fi in rgFiles)
			{

				int xmlIndex = fi.Name.IndexOf(@".xml");
				if ( xmlIndex > 0)
				{
					string name = fi.Name.Remove(xmlIndex, 4);
					if(i%7!=0 && i!=8)
						_lstvPage.Items.Add(new ListViewItem(""));
					ListViewItem item = new ListViewItem(name, 0);
					// Setting ImageIndex after the constructor overrides its index 0, so report
					// items use image 1 of _imgListReports.
					item.ImageIndex = 1;
					_lstvPage.Items.Add(item);
				}
			}
		}

		private void ReportsPage_Load(object sender, System.EventArgs e)
		{
			Globalizator.Translate(this);
		}

		void IMainPage.Hide()
		{
			this.Hide();
		}

		void IMainPage.Show()
		{
			this.Show();
		}
		#region IMainPage Members
		#endregion

	}
}
