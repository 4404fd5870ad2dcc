/*
 * Builds a Windows Forms window whose layout is set entirely in InitializeComponent, called once
 * from the constructor. It holds a three-item ListView docked on the left, an Infragistics list
 * bar with one group of three items, and a group box titled "Objects" containing a tree that fills
 * it. Click and item-selection events from the group box and list bar are routed to handlers on
 * this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;



namespace ALBEZO.GUI 
{
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds 16x16 images read from the form's resources; it is created inside the components
		/// container, so it is disposed along with it.
		/// </summary>
		private System.Windows.Forms.ImageList _imgTreeIcons;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
		private Infragistics.Win.UltraWinListBar.UltraListBar ultraListBar1;
		/// <summary>
		/// Left-docked menu allowing one selection at a time, with items activated by a single
		/// click.
		/// </summary>
		private System.Windows.Forms.ListView _lstvLeftMenu;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// Disposing the container also releases the image list registered in it.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinListBar.Group group1 = new Infragistics.Win.UltraWinListBar.Group(true);
			Infragistics.Win.UltraWinListBar.Item item1 = new Infragistics.Win.UltraWinListBar.Item();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinListBar.Item item2 = new Infragistics.Win.UltraWinListBar.Item();
			Infragistics.Win.UltraWinListBar.Item item3 = new Infragistics.Win.UltraWinListBar.Item();
			System.Windows.Forms.ListViewItem LstviewitemLeftMenu1 = new System.Windows.Forms.ListViewItem(new string[] {
																															   "Timesheet"}, 0, System.Drawing.SystemColors.WindowText, System.Drawing.Color.GhostWhite, new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold));
			System.Windows.Forms.ListViewItem LstviewitemLeftMenu2 = new System.Windows.Forms.ListViewItem(new string[] {
																															   "Projects & Tasks"}, 0, System.Drawing.SystemColors.WindowText, System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131))), new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold));
			System.Windows.Forms.ListViewItem LstviewitemLeftMenu3 = new System.Windows.Forms.ListViewItem(new string[] {
																															   "Reports"}, 0, System.Drawing.SystemColors.WindowText, System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131))), new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold));

			this._imgTreeIcons = new System.Windows.Forms.ImageList(this.components);
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
			this.ultraListBar1 = new Infragistics.Win.UltraWinListBar.UltraListBar();
			this._lstvLeftMenu = new System.Windows.Forms.ListView();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
			this.SuspendLayout();
			// 
			// _imgTreeIcons
			// 
			this._imgTreeIcons.ImageSize = new System.Drawing.Size(16, 16);
			this._imgTreeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgTreeIcons.ImageStream")));
			this._imgTreeIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.ultraTree1);
			this.ultraGroupBox1.Location = new System.Drawing.Point(8, 0);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(192, 376);
			this.ultraGroupBox1.SupportThemes = false;
			this.ultraGroupBox1.TabIndex = 0;
			this.ultraGroupBox1.Text = "Objects";
			this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.ultraGroupBox1.Click += new System.EventHandler(this.ultraGroupBox1_Click);
			// 
			// ultraTree1
			// 
			this.ultraTree1.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
			this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTree1.Location = new System.Drawing.Point(2, 18);
			this.ultraTree1.Name = "ultraTree1";
			this.ultraTree1.Size = new System.Drawing.Size(188, 356);
			this.ultraTree1.TabIndex = 0;
			// 
			// ultraListBar1
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.ultraListBar1.Appearance = appearance1;
			this.ultraListBar1.GroupHeadersVisible = false;
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			item1.Appearance = appearance2;
			group1.Items.AddRange(new Infragistics.Win.UltraWinListBar.Item[] {
																				  item1,
																				  item2,
																				  item3});
			this.ultraListBar1.Groups.AddRange(new Infragistics.Win.UltraWinListBar.Group[] {
																								group1});
			this.ultraListBar1.Location = new System.Drawing.Point(280, 24);
			this.ultraListBar1.Name = "ultraListBar1";
			this.ultraListBar1.Size = new System.Drawing.Size(112, 328);
			this.ultraListBar1.ItemSelected += new Infragistics.Win.UltraWinListBar.ItemEventHandler(this.ultraListBar1_ItemSelected);
			// 
			// _lstvLeftMenu
			// 
			this._lstvLeftMenu.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this._lstvLeftMenu.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131)));
			this._lstvLeftMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this._lstvLeftMenu.HideSelection = false;
			LstviewitemLeftMenu1.StateImageIndex = 0;
			LstviewitemLeftMenu2.StateImageIndex = 0;
			LstviewitemLeftMenu3.StateImageIndex = 0;
			this._lstvLeftMenu.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																						  LstviewitemLeftMenu1,
																						  LstviewitemLeftMenu2,
																						  LstviewitemLeftMenu3});
			this._lstvLeftMenu.Location = new System.Drawing.Point(0, 0);
			this._lstvLeftMenu.MultiSelect = false;
			this._lstvLeftMenu.Name = "_lstvLeftMenu";
			this._lstvLeftMenu.Scrollable = false;
			this._lstvLeftMenu.Size = new System.Drawing.Size(80, 390);
			this._lstvLeftMenu.TabIndex = 10;
			//
			// Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 390);
			this.Controls.Add(this._lstvLeftMenu);
			this.Controls.Add(this.ultraListBar1);
			this.Controls.Add(this.ultraGroupBox1);
			this.Name = "Form1";
			this.Text = "Form1";
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        private void ultraGroupBox1_Click(object sender, System.EventArgs e)
        {
        
        }


        private void ultraListBar1_ItemSelected(object sender, Infragistics.Win.UltraWinListBar.ItemEventArgs e)
        {    
   
        }
    }
}
