/*
 * Hosts content panes to the right of a navigation tree and picks the pane shown when a tree node
 * is about to be selected. It looks up the type of the node's Tag in a table filled by
 * RegisterPane. A node with no Tag, or with a Tag type that has no entry, falls back to the pane
 * registered with a null key, and the selection is cancelled if there is none. The chosen pane is
 * moved into the content panel. The bottom buttons' captions, visibility and click actions all
 * follow the StateBehavior value.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rensatix.Windows.UI.Framework
{
	/// <summary>
	/// Multipane view that selects its content pane from a navigation tree.
	/// </summary>
	public class TreeNavigationView : MultipaneView
	{
		#region Private Fields
		protected Panel treeViewPanel;
		protected TreeView navigationTree;
		protected Splitter verticalSplitter;
		protected Panel contentPanel;
		protected Panel buttonPanel;
		protected Button btnOK;
		protected Button btnCancel;
		/// <summary>
		/// Maps a key (a Tag's exact Type, or emptyGuid for a null key) to the index of its pane in
		/// Panes.
		/// </summary>
		protected Hashtable tablesKey;
		/// <summary>
		/// Key used for panes registered with a null key, because a Hashtable does not accept null
		/// keys.
		/// </summary>
		protected Guid emptyGuid;
		protected System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Last node whose selection was attempted, kept even when that selection was cancelled.
		/// </summary>
		private System.Windows.Forms.TreeNode selectionNode;
		private StateBehavior stateBehavior;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Public Methods

		#region Class methods

		public TreeNavigationView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			tablesKey = new Hashtable();
			emptyGuid = new Guid("00000000-0000-0000-0000-000000000000");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#endregion Class methods

		#region IMultipaneView Members

		public override void PerformAction(object action)
		{
			// The active pane takes the action in place of this view; the base handles it only
			// when no pane is active.
			if (ActivePane!=null) ActivePane.PerformAction(action);
			else base.PerformAction (action);
		}

		#endregion

		#endregion

		#region Public Properties


		public TreeNode SelectionNode
		{
			get { return selectionNode; }
		}	

		public StateBehavior StateBehavior
		{
			get { return stateBehavior; }
			// This setter only sets captions and hides controls, and never shows them again. A
			// panel hidden by None, or a button hidden by Ok, stays hidden if a different value is
			// set later.
			set	
			{
				stateBehavior = value;

                switch (stateBehavior)
                {
                    case StateBehavior.None:
                        btnOK.Visible = false;
                        btnCancel.Visible = false;
                        buttonPanel.Visible = false;
                        break;
                    // Ok reuses btnCancel as the single OK button, so its click runs the Ok branch
                    // of btnCancel_Click.
                    case StateBehavior.Ok :    
                        btnCancel.Text = "OK";
                        btnOK.Visible = false;
                        break;
                    case StateBehavior.OkCancel:
                        btnOK.Text = "OK";
                        btnCancel.Text = "Cancel";
                        break;
                    case StateBehavior.SaveCancel:
                        btnOK.Text = "Save";
                        btnCancel.Text = "Cancel";
                        break;
                    case StateBehavior.ApplyDiscard:
                        btnOK.Text = "Apply";
                        btnCancel.Text = "Discard";
                        break;
                }
			}

		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Registers a pane shown for the given key.
		/// </summary>
		/// <param name="pane">Register pane</param>
		/// <param name="key">types</param>
		public void RegisterPane(BaseView pane, object key)
		{
			// The stored index is Panes.Count read before the base RegisterPane(pane) call. For
			// example, with two panes already registered, the new pane is stored as 2. A key that
			// is already present makes the whole call do nothing, so the second pane is never
			// registered.
			if (key == null) key = emptyGuid; 
			if (!this.tablesKey.ContainsKey(key))
			{
				this.tablesKey.Add(key, this.Panes.Count);
				RegisterPane(pane);
				pane.Visible = false;				
			}
		}


		#region Overrides

		public override bool SelectPane(int index, bool hide)
		{          
			// Layout is suspended while the pane is re-parented, and it is resumed on both the
			// success and failure paths.
			contentPanel.SuspendLayout();

			if (base.SelectPane(index, hide))
			{
				this.ActivePane.Parent = contentPanel;
				this.ActivePane.Dock = DockStyle.Fill;
				contentPanel.ResumeLayout();	
				return true;
			}
			else
			{
				contentPanel.ResumeLayout();	
				return false;
			}
		}
	
		#endregion Overrides

		#endregion Protected Methods

		#region Event Handling

		private void btnOK_Click(object sender, System.EventArgs e)
		{    	
			// Close's ref result is ignored.
			bool tmp = false;
			// OkCancel closes only if CanClose allows it, while SaveCancel and ApplyDiscard both
			// save. None and Ok do nothing here, since those values hide btnOK.
			if (this.stateBehavior == StateBehavior.OkCancel)
			{
				if (CanClose()) Close(ref tmp);				
			}
			else if (this.stateBehavior == StateBehavior.SaveCancel)
			{
				Save();				
			}
			else if (this.stateBehavior == StateBehavior.ApplyDiscard)
			{
				Save();				
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			bool tmp = false;
			// Unlike the Ok branch, OkCancel closes without asking CanClose. Any other value that
			// is not listed, such as None, reinitialises through InitializeAll.
			if (this.stateBehavior == StateBehavior.OkCancel)
			{
				Close(ref tmp);
			}
			else if (this.stateBehavior == StateBehavior.Ok)
			{
				if (CanClose()) Close(ref tmp);				
			}
			else if ((this.stateBehavior == StateBehavior.SaveCancel)||
				(this.stateBehavior == StateBehavior.ApplyDiscard))
			{
				Cancel();
			}
			else
			{
				this.InitializeAll();
			}
		}


		#endregion Event Handling

		private void _navigationTree_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Stored before the lookup, so it holds the target node even when the change is
			// cancelled.
			this.selectionNode = e.Node;
			
			if (e.Node.Tag == null)
			{
				if (tablesKey.ContainsKey(emptyGuid))
					e.Cancel = !SelectPane((int) tablesKey[emptyGuid], true);
				else
					e.Cancel = true;
					
			}
			else if (tablesKey.ContainsKey(e.Node.Tag.GetType()))
				e.Cancel = !SelectPane((int) tablesKey[e.Node.Tag.GetType()], true);
			else if (tablesKey.ContainsKey(emptyGuid))
				e.Cancel = !SelectPane((int) tablesKey[emptyGuid], true);
			else
				e.Cancel = true;
		}

		#region Accessors

		public Button BtnOk
		{
			get { return btnOK; }			
		}

		public Button BtnCancel
		{
			get { return btnCancel; }			
		}

		public Panel ButtonPanel
		{
			get { return buttonPanel; }			
		}

		public TreeView NavigationTree
		{
			get { return navigationTree; }
		}

		#endregion Accessors

		#region Windows Forms Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.verticalSplitter = new System.Windows.Forms.Splitter();
			this.treeViewPanel = new System.Windows.Forms.Panel();
			this.navigationTree = new System.Windows.Forms.TreeView();
			this.buttonPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.treeViewPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.btnOK);
			this.buttonPanel.Controls.Add(this.btnCancel);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 296);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(464, 40);
			this.buttonPanel.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(296, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(376, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.contentPanel);
			this.panel1.Controls.Add(this.verticalSplitter);
			this.panel1.Controls.Add(this.treeViewPanel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 296);
			this.panel1.TabIndex = 3;
			// 
			// contentPanel
			// 
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(202, 0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(262, 296);
			this.contentPanel.TabIndex = 0;
			// 
			// verticalSplitter
			// 
			this.verticalSplitter.Location = new System.Drawing.Point(200, 0);
			this.verticalSplitter.Name = "verticalSplitter";
			this.verticalSplitter.Size = new System.Drawing.Size(2, 296);
			this.verticalSplitter.TabIndex = 1;
			this.verticalSplitter.TabStop = false;
			// 
			// treeViewPanel
			// 
			this.treeViewPanel.Controls.Add(this.navigationTree);
			this.treeViewPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeViewPanel.Location = new System.Drawing.Point(0, 0);
			this.treeViewPanel.Name = "treeViewPanel";
			this.treeViewPanel.Size = new System.Drawing.Size(200, 296);
			this.treeViewPanel.TabIndex = 3;
			this.treeViewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
			// 
			// navigationTree
			// 
			this.navigationTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.navigationTree.ImageIndex = -1;
			this.navigationTree.Location = new System.Drawing.Point(0, 0);
			this.navigationTree.Name = "navigationTree";
			this.navigationTree.SelectedImageIndex = -1;
			this.navigationTree.Size = new System.Drawing.Size(200, 296);
			this.navigationTree.TabIndex = 2;
			this.navigationTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this._navigationTree_BeforeSelect);
			// 
			// TreeNavigationView
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonPanel);
			this.Name = "TreeNavigationView";
			this.Size = new System.Drawing.Size(464, 336);
			this.buttonPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.treeViewPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void panel2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}
	}
}
