/*
 * Lists the saved report definitions (the .xml files in the reports subfolder of the working
 * folder) as large icons, after a fixed first item that opens the report wizard. The constructor
 * fills the list once, and a FileSystemWatcher rebuilds it when a new .xml file appears. Deleting
 * a report rebuilds the list the same way: keep item 0, clear the list, then re-add every report.
 * Opening a report restores it from its XML, generates an HTML file and shows that file in a modal
 * HtmlViewer. The viewer's bounds are read from and saved back to Config.Instance.ReportSettings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rensatix.Windows.UI.Framework;

using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Localization;
using System.IO;

using ALBEZO.Reports;
using ALBEZO.Controls;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;


namespace ALBEZO.Modules
{

	public class ReportsView:SinglepaneView
	{
		#region Contols
		/// <summary>
		/// Item 0 is always the "create new report" entry; every other item's text is a report file
		/// name without ".xml", and the code rebuilds the file path from that text.
		/// </summary>
		private ListView _lstvPage;
		private ImageList _imgListReports;
		FileSystemWatcher _watcher;
		/// <summary>
		/// Looks up a localized string by key, scoped to the ReportsView type.
		/// </summary>
		private static string GetString( string name )
		{
			return GlobalizatorRegisrty.Globalizator.GetString( typeof( ReportsView ), name );
		}

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// One wizard instance, reused whenever Enter or a double-click hits item 0; the
		/// context-menu create command builds a fresh wizard each time instead.
		/// </summary>
		ReportsWizard _reportWizard = new ReportsWizard();
		#region Constructor

		public ReportsView()
		{

			this.Name = ReportsView.GetString( "PageName" );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Globalization
			GlobalizatorRegisrty.Globalizator.Translate( this );

			//	ReportsView
			this._lstvPage.Items.Add( "Create a new report", 0 );
			// The English caption added above is replaced at once by the localized one; image
			// index 0 marks this as the create entry.
			this._lstvPage.Items[0].Text = ReportsView.GetString( "CreateNewReportItem" );

			// GetFiles throws if the reports folder does not exist, so the constructor needs that
			// folder to be present.
			DirectoryInfo directoryInfo = new DirectoryInfo( NavigationHelper.WorkingFolder + @"\reports" );


			FileInfo[] files = directoryInfo.GetFiles();
			int count = 0;
			foreach ( FileInfo file in files )
			{
				// IndexOf finds the first ".xml" in the name, and Remove cuts those four
				// characters; for example, "Sales.xml" gives index 5 and the item text "Sales".
				// The test "> 0" skips a file whose name starts with ".xml".
				int extensionIndex = file.Name.IndexOf( ".xml" );
				if ( extensionIndex > 0 )
				{
                    String name = file.Name.Remove(extensionIndex, 4);

					if ( count % 7 != 0 && count != 8 )
					{
						_lstvPage.Items.Add( new ListViewItem( "" ) );
					}

					ListViewItem item = new ListViewItem( name, 0 );
					// Image 1 is the report icon, which sets report items apart from the create
					// entry.
					item.ImageIndex = 1;
					_lstvPage.Items.Add(item);
				}

			}
			_watcher = new FileSystemWatcher();
			_watcher.Path = @NavigationHelper.WorkingFolder + @"\reports\";
			// Setting SynchronizingObject makes watcher events run on this control's UI thread, so
			// OnReportFileCreated can change the ListView directly.
			_watcher.SynchronizingObject = this;
			// Only Created is handled, so the list is refreshed for new files only; deletions done
			// inside this view rebuild the list themselves.
			_watcher.Created +=new FileSystemEventHandler(OnReportFileCreated);
			_watcher.Filter = "*.xml";
			_watcher.EnableRaisingEvents = true;
		}

		#endregion

		#region Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				// components owns the image list, which InitializeComponent creates with this
				// container.
				components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ALBEZO.Modules.ReportsView));
			this._lstvPage = new System.Windows.Forms.ListView();
			this._imgListReports = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// _lstvPage
			// 
			this._lstvPage.BackColor = System.Drawing.Color.Beige;
			this._lstvPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lstvPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lstvPage.FullRowSelect = true;
			this._lstvPage.LargeImageList = this._imgListReports;
			this._lstvPage.Location = new System.Drawing.Point(0, 0);
			this._lstvPage.MultiSelect = false;
			this._lstvPage.Name = "_lstvPage";
			this._lstvPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lstvPage.Size = new System.Drawing.Size(328, 328);
			this._lstvPage.TabIndex = 2;
			this._lstvPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this._lstvPage_KeyDown);
			this._lstvPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this._lstvPage.DoubleClick += new System.EventHandler(this.OnItemClicked);
			this._lstvPage.SelectedIndexChanged += new System.EventHandler(_lstvPage_SelectedIndexChanged);
			// 
			// _imgListReports
			// 
			this._imgListReports.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this._imgListReports.ImageSize = new System.Drawing.Size( 48, 48 );
			this._imgListReports.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "_imgListReports.ImageStream" ) ) );
			this._imgListReports.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ReportsView
			// 
			this.Controls.Add( this._lstvPage );
			this.Name = "ReportsView";
			this.ResumeLayout( false );

		}
		#endregion
		#endregion Designer
		private void OnReportFileCreated( object source, FileSystemEventArgs e )
		{
			String reportName = e.Name;
			// ListView.Clear removes every item, so the create entry is held first and added back
			// before the reports are listed again.
			ListViewItem listView = _lstvPage.Items[0];
			_lstvPage.Clear();
			_lstvPage.Items.Add( listView );
			AddAllReportItems();

		}
	
		private void AddAllReportItems()
		{
            // Repeats the constructor's listing loop; it appends after whatever items the list
            // already has, so callers clear the list and restore item 0 first.
            DirectoryInfo directoryInfo = new DirectoryInfo(NavigationHelper.WorkingFolder + @"\reports");
            FileInfo[] files = directoryInfo.GetFiles();
			int count = 0;
			foreach ( FileInfo file in files )
			{
				int extensionIndex = file.Name.IndexOf( ".xml" );
				if ( extensionIndex > 0 )
				{
					String name = file.Name.Remove( extensionIndex, 4 );

					if ( count % 7 != 0 && count != 8 )
					{
						_lstvPage.Items.Add( new ListViewItem( "" ) );
					}


					ListViewItem item = new ListViewItem( name, 0 );
					item.ImageIndex = 1;
					_lstvPage.Items.Add(item);
				}

			}
		}

		private void _lstvPage_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Delete )
			{
				if ( _lstvPage.SelectedItems.Count > 0 )
				{
					ListViewItem listViewItem = _lstvPage.SelectedItems[0];
					// Item 0 is the create entry and has no file behind it, so pressing Delete on
					// it does nothing.
					if ( listViewItem.Index != 0 )
					{
						String reportsFolder =  NavigationHelper.WorkingFolder + @"\reports\";
						string reportFile = reportsFolder + listViewItem.Text + ".xml";

						DialogResult dr = MessageBox.Show( GetString( "DeleteConfirmation" ), GetString( "DeleteTitle" ),
							MessageBoxButtons.OKCancel, MessageBoxIcon.Information );
						// Cancel leaves the file and the list as they were; OK deletes the file
						// and then rebuilds the list.
						if ( dr == DialogResult.Cancel )
						{
							return;
						}

						File.Delete( reportFile );

						ListViewItem listView = _lstvPage.Items[0];
						_lstvPage.Clear();
						_lstvPage.Items.Add( listView );
						AddAllReportItems();

					}
				}
			}
			if ( e.KeyCode == Keys.Enter )
			{
				if ( _lstvPage.SelectedItems.Count > 0 )
				{
					ListViewItem listViewItem = _lstvPage.SelectedItems[0];
					// Enter on item 0 opens the shared wizard; on any other item it opens that
					// report.
					if ( listViewItem.Index == 0 )
					{
						_reportWizard.ShowDialog();
						return;
					}

					GenerateAndOpenReport( listViewItem.Text );
				}
			}
		}
		private void EditReport( object sender, EventArgs e )
		{

			ListViewItem listViewItem = _lstvPage.SelectedItems[0];
            String reportPath = NavigationHelper.WorkingFolder + @"\reports\" + listViewItem.Text + ".xml";
			ReportRestorer restorer = ReportRestorerFactory.CreateRestorer( reportPath );
			// A null result means the stored definition could not be restored, and the user is
			// told to re-create the report.
			Report existsReport = restorer.RestoreFromMetaData();

			if ( existsReport != null )
			{
				// FileName is set from the item text so the wizard edits the same report file
				// rather than starting an unnamed one.
				existsReport.FileName = listViewItem.Text;
				ReportsWizard reportWizard = new ReportsWizard( existsReport );
				reportWizard.ShowDialog();

			}
			else
			{
				MessageBox.Show( "This report contains references " +
					"to the objects that no longer exist. Please re-create this report",
					VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}

		}
		/// <summary>
		/// Handles mouse down action
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// A new context menu is built on every mouse press, based on what lies under the
			// pointer.
			ContextMenu contextMenu = new ContextMenu();
			MenuExtender extender = new MenuExtender();
			ListViewItem clickedItem = _lstvPage.GetItemAt( e.X, e.Y );
			// A press on the create entry removes the context menu, so that item has none.
			if ( clickedItem != null && clickedItem.Index == 0 )
			{
				_lstvPage.ContextMenu = null;
				return;
			}

			// A press on empty space gives a single "create new report" command.
			if ( clickedItem == null )
			{
				MenuItem createReportItem = new MenuItem( ReportsView.GetString( "CreateNewReportItem" ) );
				extender.SetExtEnable( createReportItem, true );
				createReportItem.OwnerDraw = true;
				createReportItem.Text = ReportsView.GetString( "CreateNewReportItem" );
				createReportItem.DefaultItem = true;
				createReportItem.Click += new EventHandler( CreateNewReport );
				contextMenu.MenuItems.Add( createReportItem );
				_lstvPage.ContextMenu = contextMenu;
			}

			if ( clickedItem != null )
			{
				if ( clickedItem.Index == 0 )
				{
					MenuItem createReportItem = new MenuItem( ReportsView.GetString( "CreateNewReportItem" ) );
					extender.SetExtEnable( createReportItem, true );
					createReportItem.OwnerDraw = true;
					createReportItem.DefaultItem = true;
					createReportItem.Click += new EventHandler( CreateNewReport );
					contextMenu.MenuItems.Add( createReportItem );
				}
				else
				{
					// A press on a report item gives Open, Edit and Delete. These handlers act on
					// SelectedItems[0], so they expect the pressed item to be the selected one.
					MenuItem openReportItem = new MenuItem( ReportsView.GetString( "OpenReportItem" ) );
					openReportItem.Click += new EventHandler( OpenReport );
					extender.SetExtEnable( openReportItem, true );
					openReportItem.OwnerDraw = true;
					openReportItem.DefaultItem = true;

					MenuItem editReportItem = new MenuItem( ReportsView.GetString( "EditReportItem" ) );
					editReportItem.Click += new EventHandler( EditReport );
					extender.SetExtEnable( editReportItem, true );
					editReportItem.OwnerDraw = true;
					editReportItem.DefaultItem = true;

					MenuItem deleteReportItem = new MenuItem( ReportsView.GetString( "DeleteReportItem" ) );
					deleteReportItem.Click += new EventHandler( DeleteReport );
					extender.SetExtEnable( deleteReportItem, true );
					deleteReportItem.OwnerDraw = true;
					deleteReportItem.DefaultItem = true;
					contextMenu.MenuItems.AddRange( new MenuItem[] { openReportItem, editReportItem, deleteReportItem } );
				}
				_lstvPage.ContextMenu = contextMenu;
			}
		}


		public void CreateNewReport( object sender, EventArgs e )
		{
			ReportsWizard reportWizard = new ReportsWizard();
			reportWizard.ShowDialog();
		}
		private void OpenReport( object sender, EventArgs e )
		{

			ListViewItem listViewItem = _lstvPage.SelectedItems[0];
			GenerateAndOpenReport( listViewItem.Text );
		}


		/// <summary>
		/// The parameter is the report name as shown in the list, not a full path; ".xml" and the
		/// reports folder are added here.
		/// </summary>
		private void GenerateAndOpenReport( String path )
		{

			string reportPath = NavigationHelper.WorkingFolder + @"\reports\" + path + ".xml";
			ReportRestorer restorer = ReportRestorerFactory.CreateRestorer( reportPath );
			Report existsReport = restorer.RestoreFromMetaData();

			if ( existsReport == null )
			{
				MessageBox.Show( "This report contains references "+
					"to the objects that no longer exist. Please re-create this report",
					VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}

			HtmlViewer viewer = new HtmlViewer( path );
			IReportGenerator generator = ReportGeneratorFacory.CreateForReport( existsReport );
			String htmlFile = generator.GenerateReport( existsReport );
			// The Resize and Move handlers are attached before the bounds are set. Both save only
			// while the viewer is visible, so applying the stored bounds before ShowDialog does
			// not write them back.
			viewer.Resize += new EventHandler(viewer_Resize);
			viewer.Move += new EventHandler( viewer_Move );
			
			viewer.OpenFile( htmlFile );
			viewer.Left = Config.Instance.ReportSettings.Left;
			// Top is read from ReportSettings.Right, the same field viewer_Move writes Top into,
			// so these two places must change together.
			viewer.Top = Config.Instance.ReportSettings.Right;
			viewer.Width = Config.Instance.ReportSettings.Width;
			viewer.Height = Config.Instance.ReportSettings.Heigth;
			viewer.ShowDialog();
			// ShowDialog blocks until the viewer closes, so disposing the viewer right after it is
			// safe for this method.
			viewer.Dispose();
		}

		private void DeleteReport( object sender, EventArgs e )
		{
			ListViewItem listViewItem = _lstvPage.SelectedItems[0];
			String reportsFolder = NavigationHelper.WorkingFolder + @"\reports";

			// Builds the same path as the Delete key handler, then asks for confirmation and
			// rebuilds the list the same way.
			string reportFile =  reportsFolder + "\\" + listViewItem.Text + ".xml";

			DialogResult dr = MessageBox.Show( GetString( "DeleteConfirmation" ), GetString( "DeleteTitle" ),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Information );
			if ( dr == DialogResult.Cancel )
			{
				return;
			}

			File.Delete( reportFile );
			ListViewItem listView = _lstvPage.Items[0];
			_lstvPage.Clear();
			_lstvPage.Items.Add( listView );
			AddAllReportItems();
		}
		private void OnItemClicked(object sender, EventArgs e)
		{
			ListView lstView = sender as ListView;
			ListView.SelectedListViewItemCollection collection = lstView.SelectedItems;
			// The sender is the list view; the double-clicked entry is read as the first selected
			// item.
			ListViewItem listViewItem = collection[0];
			if ( listViewItem.Index == 0 )
			{
				_reportWizard.ShowDialog();
				return;
			}

			GenerateAndOpenReport( listViewItem.Text );
		}

		/// <summary>
		/// Runs each time the view is activated, so the report and time-entry commands are disabled
		/// again whenever this page takes focus.
		/// </summary>
		public override void Activate()
		{
			base.Activate();
			UpdateActionsStatus();
		}

		public override void OnShow()
		{
			base.OnShow();
			UpdateActionsStatus();
			this._lstvPage.Focus();
		}

		private void UpdateActionsStatus()
		{
			// All of these shell commands are disabled while this page is shown; none of them is
			// re-enabled here.
			GUIHelper.Manager.Commands[ Actions.BuildReport.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.PrintReport.ToString() ].Enabled = false;
            GUIHelper.Manager.Commands[ Actions.PrintView.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.ExportReport.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.SendReport.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.CustomizeReport.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.ResetReport.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.CreateReport.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.Delete.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.ShowAll.ToString() ].Enabled = false;
			UpdateTimeEntryActionsStatus();
		}

		private void UpdateTimeEntryActionsStatus()
		{
			GUIHelper.Manager.Commands[ Actions.FillTimeTable.ToString() ].Enabled = false;
			GUIHelper.Manager.Commands[ Actions.RemoveTimeTable.ToString() ].Enabled = false;
		}

		/// <summary>
		/// Builds the same context menu as OnMouseDown, but from the current selection instead of a
		/// hit test, so a menu opened from the keyboard matches the selected item. Keep the two
		/// methods in step.
		/// </summary>
		private void _lstvPage_SelectedIndexChanged(object sender, EventArgs e)
		{
			ContextMenu contextMenu = new ContextMenu();
			MenuExtender extender = new MenuExtender();
			ListViewItem selectedItem = null;

			if ( _lstvPage.SelectedItems.Count > 0 )
			{
				selectedItem = _lstvPage.SelectedItems[0];
			}
			// Selecting the create entry clears the context menu; having no selection gives only
			// the create command.
			if ( selectedItem != null && selectedItem.Index == 0 )
			{
				_lstvPage.ContextMenu = null;
				return;
			}

			if ( selectedItem == null )
			{
				MenuItem createReportItem = new MenuItem( ReportsView.GetString( "CreateNewReportItem" ) );
				extender.SetExtEnable( createReportItem, true );
				createReportItem.OwnerDraw = true;
				createReportItem.Text = ReportsView.GetString( "CreateNewReportItem" );
				createReportItem.DefaultItem = true;
				createReportItem.Click += new EventHandler( CreateNewReport );
				contextMenu.MenuItems.Add( createReportItem );
				_lstvPage.ContextMenu = contextMenu;
			}

			if ( selectedItem != null )
			{
				if ( selectedItem.Index == 0 )
				{
					MenuItem createReportItem = new MenuItem( ReportsView.GetString( "CreateNewReportItem" ) );
					extender.SetExtEnable( createReportItem, true );
					createReportItem.OwnerDraw = true;
					createReportItem.DefaultItem = true;
					createReportItem.Click += new EventHandler( CreateNewReport );
					contextMenu.MenuItems.Add( createReportItem );
				}
				else
				{
					MenuItem openReportItem = new MenuItem( ReportsView.GetString( "OpenReportItem" ) );
					openReportItem.Click += new EventHandler( OpenReport );
					extender.SetExtEnable( openReportItem, true );
					openReportItem.OwnerDraw = true;
					openReportItem.DefaultItem = true;

					MenuItem editReportItem = new MenuItem( ReportsView.GetString( "EditReportItem" ) );
					editReportItem.Click += new EventHandler( EditReport );
					extender.SetExtEnable( editReportItem, true );
					editReportItem.OwnerDraw = true;
					editReportItem.DefaultItem = true;

					MenuItem deleteReportItem = new MenuItem( ReportsView.GetString( "DeleteReportItem" ) );
					deleteReportItem.Click += new EventHandler( DeleteReport );
					extender.SetExtEnable( deleteReportItem, true );
					deleteReportItem.OwnerDraw = true;
					deleteReportItem.DefaultItem = true;
					contextMenu.MenuItems.AddRange( new MenuItem[] { openReportItem, editReportItem, deleteReportItem } );
				}
				_lstvPage.ContextMenu = contextMenu;
			}
		}

		private void viewer_Resize( object sender, EventArgs e )
		{
			// Size is saved only while the viewer is shown, so the sizes set during setup are
			// never written to the settings.
			if ( ( sender as HtmlViewer ).Visible )
			{
				Config.Instance.ReportSettings.Width = ( sender as HtmlViewer ).Width;
				Config.Instance.ReportSettings.Heigth = ( sender as HtmlViewer ).Height;
			}
		}
		private void viewer_Move( object sender, EventArgs e )
		{
			if ( ( sender as HtmlViewer ).Visible )
			{
				Config.Instance.ReportSettings.Left = ( sender as HtmlViewer ).Left;
				// The viewer's Top is stored in the Right field, which GenerateAndOpenReport reads
				// back as Top.
				Config.Instance.ReportSettings.Right = ( sender as HtmlViewer ).Top;
			}	
		}
	}
}
