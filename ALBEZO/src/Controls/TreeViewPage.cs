/*
 * A main page with a tree in a left-docked "Objects" group box and a panel that fills the
 * remaining width, with a splitter between them. The page does not fill the tree or the panel;
 * callers reach both through the Tree and Panel properties. Its name comes from the localization
 * lookup. Sizing docks the page to fill its parent and brings it to the front.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
namespace ALBEZO.Controls
{
	/// <summary>
	/// Page with projects and tasks tree and timesheet panel.
	/// </summary>
	public class TreeViewPage : System.Windows.Forms.UserControl, ALBEZO.Controls.IMainPage
	{
        #region Members
		#region Controls
		/// <summary>
		/// Holds tree instance
		/// </summary>
		private TreeViewStrategy _treeProjectsTasks;
		/// <summary>
		/// This panel is left empty here and is exposed through Panel so other code can host the
		/// timesheet view in it.
		/// </summary>
		private System.Windows.Forms.Panel _panelTimesheet;
		private System.Windows.Forms.ImageList _imgTreeIcons;
		private Infragistics.Win.Misc.UltraGroupBox _gbTree;
		private System.Windows.Forms.Splitter _splTreePage;
		private System.ComponentModel.IContainer components;
		#endregion
		#endregion
		
		#region Construction and destruction

		public TreeViewPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{			
			// The components container holds the image list, since that list is created with it,
			// so disposing the container also releases the tree icons.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet _ALBEZOControls_TreeView_TreeProjects_ColumnSet_0 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TreeViewPage));
			this._treeProjectsTasks = new TreeViewStrategy();
			this._imgTreeIcons = new System.Windows.Forms.ImageList(this.components);
			this._panelTimesheet = new System.Windows.Forms.Panel();
			this._splTreePage = new System.Windows.Forms.Splitter();
			this._gbTree = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this._treeProjectsTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gbTree)).BeginInit();
			this._gbTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// _treeProjectsTasks
			// 
			this._treeProjectsTasks.ColumnSettings.RootColumnSet = _ALBEZOControls_TreeView_TreeProjects_ColumnSet_0;
			this._treeProjectsTasks.Dock = System.Windows.Forms.DockStyle.Fill;
			this._treeProjectsTasks.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._treeProjectsTasks.ImageList = this._imgTreeIcons;
			this._treeProjectsTasks.Location = new System.Drawing.Point(2, 18);
			this._treeProjectsTasks.Name = "_treeProjectsTasks";
			this._treeProjectsTasks.Size = new System.Drawing.Size(188, 420);
			this._treeProjectsTasks.TabIndex = 5;
			// 
			// _imgTreeIcons
			// 
			this._imgTreeIcons.ImageSize = new System.Drawing.Size(16, 16);
			this._imgTreeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgTreeIcons.ImageStream")));
			this._imgTreeIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _panelTimesheet
			// 
			this._panelTimesheet.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panelTimesheet.Location = new System.Drawing.Point(192, 0);
			this._panelTimesheet.Name = "_panelTimesheet";
			this._panelTimesheet.Size = new System.Drawing.Size(368, 440);
			this._panelTimesheet.TabIndex = 6;
			// 
			// _splTreePage
			// 
			this._splTreePage.Location = new System.Drawing.Point(192, 0);
			this._splTreePage.Name = "_splTreePage";
			this._splTreePage.Size = new System.Drawing.Size(3, 440);
			this._splTreePage.TabIndex = 7;
			this._splTreePage.TabStop = false;
			// 
			// _gbTree
			// 
			this._gbTree.Controls.Add(this._treeProjectsTasks);
			this._gbTree.Dock = System.Windows.Forms.DockStyle.Left;
			this._gbTree.Location = new System.Drawing.Point(0, 0);
			this._gbTree.Name = "_gbTree";
			this._gbTree.Size = new System.Drawing.Size(192, 440);
			this._gbTree.SupportThemes = false;
			this._gbTree.TabIndex = 0;
			this._gbTree.Text = "Objects";
			this._gbTree.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// TreeViewPage
			// 
			this.Controls.Add(this._splTreePage);
			this.Controls.Add(this._panelTimesheet);
			this.Controls.Add(this._gbTree);
			this.Name = "TreeViewPage";
			this.Size = new System.Drawing.Size(560, 440);
			((System.ComponentModel.ISupportInitialize)(this._treeProjectsTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gbTree)).EndInit();
			this._gbTree.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	
		#region Public properties
		/// <summary>
		/// Gets tree view instance
		/// </summary>
		public TreeViewStrategy Tree
		{
			get
			{
				return _treeProjectsTasks;
			}
		}

		/// <summary>
		/// Gets time sheet panel
		/// </summary>
		public System.Windows.Forms.Panel Panel
		{
			get
			{
				return _panelTimesheet;
			}
		}
		
		/// <summary>
		/// Gets page name
		/// </summary>
		public string PageName
		{
			get
			{
				// The name is looked up by this control and the "PageName" key, so the text shown
				// depends on the current localization.
				return ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.GetString(this, "PageName");			
			}
		}
		#endregion 

		#region Public methods

		/// <summary>
		/// Setups page size
		/// </summary>
		public void SetSize()
		{
			this.SuspendLayout();			
			Dock = DockStyle.Fill;
			this.BringToFront();
			// Calling ResumeLayout with no argument runs any pending layout right away, so the
			// fill docking takes effect at once.
			this.ResumeLayout();
		}

		#endregion		
		#region Implementation of interface IMainPage

		/// <summary>
		/// These explicit IMainPage members route to the control's own Hide and Show.
		/// </summary>
		void IMainPage.Hide()
		{
			base.Hide();
		}		
		void IMainPage.Show()
		{
			base.Show();			
		}		

		#endregion
	}
}
