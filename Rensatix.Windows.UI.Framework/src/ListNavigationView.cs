/*
 * Multi-pane view with a list on the left, a splitter, a content panel and a bottom button bar.
 * Panes are registered under a key in tablesKey, which maps the key to the pane's index in Panes.
 * Selecting a list item looks up the runtime type of the item's Tag, or Guid.Empty when nothing
 * with a Tag is selected, and shows that pane in contentPanel. When no pane matches or the switch
 * is refused, the previous item is reselected. StateBehavior decides the button captions and what
 * the two buttons do.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rensatix.Windows.UI.Framework
{
	public class ListNavigationView : MultipaneView
	{
		#region Constructors
		#endregion
		
		#region Public Methods
		private void _navigationList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// isManualChanged is set while this code clears and restores the selection itself, so
			// the change events those edits raise are ignored here.
			if (!this.isManualChanged)
			{
				// No selection, or an item without a Tag, falls back to the pane registered under
				// Guid.Empty if there is one.
				if (this.navigationList.SelectedItems.Count == 0 || this.navigationList.SelectedItems[0].Tag == null)
				{
					if (!this.tablesKey.ContainsKey(this.emptyGuid))
					{
						this.isManualChanged = true;
						this.navigationList.SelectedItems.Clear();
						if (this.lastItem != null)
						{
							this.lastItem.Selected = true;
						}
						this.isManualChanged = false;
						return;
					}
					// SelectPane returns false when the current pane refuses to close or
					// deactivate, or when the index is out of range.
					if (!this.SelectPane((int) this.tablesKey[this.emptyGuid], true))
					{
						this.isManualChanged = true;
						this.navigationList.SelectedItems.Clear();
						if (this.lastItem != null)
						{
							this.lastItem.Selected = true;
						}
						this.isManualChanged = false;
					}
					return;
				}
				// Keys are matched by the Tag's runtime Type, so panes meant for list items must
				// be registered with a Type as their key.
				if (this.tablesKey.ContainsKey(this.navigationList.SelectedItems[0].Tag.GetType()))
				{
					if (!this.SelectPane((int) this.tablesKey[this.navigationList.SelectedItems[0].Tag.GetType()], true))
					{
						this.isManualChanged = true;
						this.navigationList.SelectedItems.Clear();
						if (this.lastItem != null)
						{
							this.lastItem.Selected = true;
						}
						this.isManualChanged = false;
					}
					return;
				}
				// No pane is registered for this Tag's type, so the selection is reverted.
				this.isManualChanged = true;
				this.navigationList.SelectedItems.Clear();
				if (this.lastItem != null)
				{
					this.lastItem.Selected = true;
				}
				this.isManualChanged = false;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			bool Cancel = false;
			if (this.stateBehavior == StateBehavior.OkCancel)
			{
				this.Close(ref Cancel);
			}
			else
			{
				// In Ok mode btnOK is hidden and btnCancel is captioned OK, so this button is the
				// one that closes the view.
				if (this.stateBehavior == StateBehavior.Ok)
				{
					if (this.CanClose())
					{
						this.Close(ref Cancel);
					}
					return;
				}
				if ((this.stateBehavior == StateBehavior.SaveCancel) || (this.stateBehavior == StateBehavior.ApplyDiscard))
				{
					this.Cancel();
					return;
				}
				// None and any other value reset every pane through InitializeAll.
				this.InitializeAll();
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool Cancel = false;
			// OkCancel closes only when CanClose succeeds; in Ok and None modes this button does
			// nothing.
			if (this.stateBehavior == StateBehavior.OkCancel)
			{
				if (this.CanClose())
				{
					this.Close(ref Cancel);
				}
			}
			else if ((this.stateBehavior == StateBehavior.SaveCancel) || (this.stateBehavior == StateBehavior.ApplyDiscard))
			{
				this.Save();
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this._mainPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.verticalSplitter = new System.Windows.Forms.Splitter();
			this.navigationList = new System.Windows.Forms.ListView();
			this.buttonPanel.SuspendLayout();
			this._mainPanel.SuspendLayout();
			this.SuspendLayout();
			this.buttonPanel.Controls.Add(this.btnOK);
			this.buttonPanel.Controls.Add(this.btnCancel);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 384);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(600, 40);
			this.buttonPanel.TabIndex = 3;
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(432, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(512, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this._mainPanel.Controls.Add(this.contentPanel);
			this._mainPanel.Controls.Add(this.verticalSplitter);
			this._mainPanel.Controls.Add(this.navigationList);
			this._mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mainPanel.Location = new System.Drawing.Point(0, 0);
			this._mainPanel.Name = "_mainPanel";
			this._mainPanel.Size = new System.Drawing.Size(600, 384);
			this._mainPanel.TabIndex = 4;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(171, 0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(429, 384);
			this.contentPanel.TabIndex = 4;
			this.verticalSplitter.Location = new System.Drawing.Point(168, 0);
			this.verticalSplitter.Name = "verticalSplitter";
			this.verticalSplitter.Size = new System.Drawing.Size(3, 384);
			this.verticalSplitter.TabIndex = 3;
			this.verticalSplitter.TabStop = false;
			this.navigationList.Dock = System.Windows.Forms.DockStyle.Left;
			this.navigationList.FullRowSelect = true;
			this.navigationList.HideSelection = false;
			this.navigationList.Location = new System.Drawing.Point(0, 0);
			this.navigationList.MultiSelect = false;
			this.navigationList.Name = "navigationList";
			this.navigationList.Size = new System.Drawing.Size(168, 384);
			this.navigationList.TabIndex = 0;
			this.navigationList.SelectedIndexChanged += new System.EventHandler(this._navigationList_SelectedIndexChanged);
			this.Controls.Add(this._mainPanel);
			this.Controls.Add(this.buttonPanel);
			this.Name = "ListNavigationView";
			this.Size = new System.Drawing.Size(600, 424);
			this.buttonPanel.ResumeLayout(false);
			this._mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		public override void OnShow()
		{
			base.OnShow();
			// Applies the same selection logic as the list's change handler when the view is
			// shown.
			if (this.navigationList.SelectedItems.Count == 0 || this.navigationList.SelectedItems[0].Tag == null)
			{
				if (!this.tablesKey.ContainsKey(this.emptyGuid))
				{
					this.isManualChanged = true;
					this.navigationList.SelectedItems.Clear();
					if (this.lastItem != null)
					{
						this.lastItem.Selected = true;
					}
					this.isManualChanged = false;
					return;
				}
				if (!this.SelectPane((int) this.tablesKey[this.emptyGuid], true))
				{
					this.isManualChanged = true;
					this.navigationList.SelectedItems.Clear();
					if (this.lastItem != null)
					{
						this.lastItem.Selected = true;
					}
					this.isManualChanged = false;
				}
			}
			else
			{
				if (this.tablesKey.ContainsKey(this.navigationList.SelectedItems[0].Tag.GetType()))
				{
					if (!this.SelectPane((int) this.tablesKey[this.navigationList.SelectedItems[0].Tag.GetType()], true))
					{
						this.isManualChanged = true;
						this.navigationList.SelectedItems.Clear();
						if (this.lastItem != null)
						{
							this.lastItem.Selected = true;
						}
						this.isManualChanged = false;
					}
					return;
				}
				this.isManualChanged = true;
				this.navigationList.SelectedItems.Clear();
				if (this.lastItem != null)
				{
					this.lastItem.Selected = true;
				}
				this.isManualChanged = false;
			}
		}

		public void RegisterPane(BaseView pane, object key)
		{
			if (key == null)
			{
				// A null key is stored as Guid.Empty, the key used when no item with a Tag is
				// selected.
				key = this.emptyGuid;
			}
			// A duplicate key is ignored and the pane is not registered.
			if (!this.tablesKey.ContainsKey(key))
			{
				// Panes.Count before adding equals the index the pane gets when appended: with two
				// panes registered, the third maps to 2.
				this.tablesKey.Add(key, this.Panes.Count);
				this.RegisterPane(pane);
			}
		}

		public override bool SelectPane(int index, bool hide)
		{
			if (base.SelectPane(index, hide))
			{
				// After the base switch succeeds, the new pane is moved into contentPanel and set
				// to fill it.
				this.ActivePane.Parent = this.contentPanel;
				this.ActivePane.Dock = DockStyle.Fill;
				this.ActivePane.BringToFront();
				return true;
			}
			return false;
		}
		#endregion
		
		#region Public Properties
		public Button BtnCancel
		{
			get
			{
				return this.btnCancel;
			}
		}
		
		public Button BtnOk
		{
			get
			{
				return this.btnOK;
			}
		}
		
		public Panel ButtonPanel
		{
			get
			{
				return this.buttonPanel;
			}
		}
		
		public Panel ContentPanel
		{
			get
			{
				return this.contentPanel;
			}
			set
			{
				this.contentPanel = value;
			}
		}
		
		public Panel MainPanel
		{
			get
			{
				return this._mainPanel;
			}
			set
			{
				this._mainPanel = value;
			}
		}
		
		public ListView NavigationList
		{
			get
			{
				return this.navigationList;
			}
			set
			{
				this.navigationList = value;
			}
		}
		
		public StateBehavior StateBehavior
		{
			get
			{
				return this.stateBehavior;
			}
			set
			{
				this.stateBehavior = value;
				// Only None hides buttons; the other modes set captions, and Ok also hides btnOK.
				switch (this.stateBehavior)
				{
					case StateBehavior.None:
						this.btnOK.Visible = false;
						this.btnCancel.Visible = false;
						this.buttonPanel.Visible = false;
						break;
					case StateBehavior.Ok:
						this.btnCancel.Text = "OK";
						this.btnOK.Visible = false;
						break;
					case StateBehavior.OkCancel:
						this.btnOK.Text = "OK";
						this.btnCancel.Text = "Cancel";
						break;
					case StateBehavior.SaveCancel:
						this.btnOK.Text = "Save";
						this.btnCancel.Text = "Cancel";
						break;
					case StateBehavior.ApplyDiscard:
						this.btnOK.Text = "Apply";
						this.btnCancel.Text = "Discard";
						break;
					default:
						break;
				}
			}
		}
		
		public Splitter VerticalSplitter
		{
			get
			{
				return this.verticalSplitter;
			}
			set
			{
				this.verticalSplitter = value;
			}
		}
		#endregion
		
		#region Fields
		private Panel _mainPanel;
		protected Button btnCancel;
		protected Button btnOK;
		protected Panel buttonPanel;
		private System.ComponentModel.IContainer components;
		private Panel contentPanel;
		private Guid emptyGuid = System.Guid.Empty;
		private bool isManualChanged;
		/// <summary>
		/// Selection that is restored when a switch is refused or no pane matches.
		/// </summary>
		private ListViewItem lastItem;
		private ListView navigationList;
		private StateBehavior stateBehavior;
		/// <summary>
		/// Maps a key to a pane index in Panes.
		/// </summary>
		private Hashtable tablesKey = new Hashtable();
		private Splitter verticalSplitter;
		#endregion
	}
}
