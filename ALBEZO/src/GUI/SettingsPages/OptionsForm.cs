/*
 * Dialog that lists option pages in a tree and shows one at a time in a holder panel. Page types
 * come from a fixed list followed by module pages, are filtered by an access check and grouped by
 * the category name in each type's OptionsPageDescriptionAttribute; group nodes get a null key and
 * page leaves get the page tag. Selecting a leaf sets SelectedCategory, which creates the page on
 * first use, caches it by tag, loads its settings and places it in the panel. OK saves every
 * cached page and may restart the program, while Cancel calls SaveNonCancallableSettingsChanges on
 * them; pages never opened are neither saved nor cancelled.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using System.Threading;

using ALBEZO.Common;

using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.GUI.SettingsPages
{
	public class OptionsForm : Form
	{
		/// <summary>
		/// Built once, on first read of EnabledGroupedCategoryPanelTypes; maps category name to
		/// page types in CategoryPanelTypes order.
		/// </summary>
		private Dictionary<string, List<Type>> _groupedCategoryPanelTypes;
        private Button buttonCancel;
        private Button buttonOk;
        private Panel panelOptionsHolder;
        private Label labelLine;
		private UltraTree treeViewOptionsGroup;

		bool _TreeViewInitialized = false;
		string _selectedCategory = "";

		List<Type> _categoryPanelTypes = null;
		List<Type> _moduleOptionsPages;
		/// <summary>
		/// Page instances created so far, keyed by page tag; only these take part in OK and Cancel.
		/// </summary>
		Dictionary<string, OptionsPageBase> _categoryPanels =
			new Dictionary<string, OptionsPageBase>();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <param name="moduleOptionsPages">The pages the loaded modules add, listed after the
        /// program's own.</param>
        public OptionsForm(List<Type> moduleOptionsPages)
        {
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Only read when CategoryPanelTypes first builds its list, so module pages follow the
            // built-in ones.
            _moduleOptionsPages = moduleOptionsPages;
            this.TreeViewInitialized = false;

            this.Load += new EventHandler(OptionsForm_Load);
        }

        void OptionsForm_Load(object sender, EventArgs e)
        {
            if (!this.TreeViewInitialized)
            {
                InitTree();
                this.TreeViewInitialized = true;
            }
            // Shows the page for the current SelectedCategory again; a cached page is reused and
            // its LoadSettings runs again.
            this.OnSelectedCategoryChanged();
            this.treeViewOptionsGroup.ExpandAll();
        }

		#region props

		private bool TreeViewInitialized
		{
			get { return _TreeViewInitialized; }
			set { _TreeViewInitialized = value; }
        }



		public string SelectedCategory
		{
			get { return _selectedCategory; }
			set 
			{
				// Only a real change swaps the page, so assigning the same tag again does not
				// reload it.
				if (_selectedCategory != value)
				{
					_selectedCategory = value;

					OnSelectedCategoryChanged();
				}

				// Keeps the tree in step when the property is set from code; when set from
				// AfterSelect the selected node already matches and nothing is reselected.
				if (this.treeViewOptionsGroup.SelectedNodes.Count == 0 ||
					! _selectedCategory.Equals(this.treeViewOptionsGroup.SelectedNodes[0].Key))
				{
					this.SetSelectedCategoryNode(_selectedCategory);
				}
			}
		}

		private void SetSelectedCategoryNode(string category)
		{
			foreach (UltraTreeNode node in this.treeViewOptionsGroup.Nodes)
			{
				if (this.SetSelectedCategoryNodeImpl(node, category))
					break;
			}
		}

		/// <summary>
		/// Depth-first search that checks the node, then each child subtree in order, returning
		/// true at the first match so callers stop looking.
		/// </summary>
		private bool SetSelectedCategoryNodeImpl(UltraTreeNode node, string category)
		{
			if (category.Equals(node.Key))
			{
				node.Selected = true;
				return true;
			}
			else
			{
				foreach (UltraTreeNode child in node.Nodes)
				{
					if (this.SetSelectedCategoryNodeImpl(child, category))
						return true;
				}
				return false;
			}
		}

		private void OnSelectedCategoryChanged()
		{
			// Removes the previous page from the panel only; its instance stays in CategoryPanels
			// so its edits are still saved on OK.
			this.panelOptionsHolder.Controls.Clear();

			OptionsPageBase categoryPanel = GetCategoryPanel(this.SelectedCategory);
			// Settings are reloaded each time a page is shown, not only when it is created.
			categoryPanel.LoadSettings();
            this.panelOptionsHolder.Controls.Add(categoryPanel);
        }

		private Dictionary<string, List<Type>> EnabledGroupedCategoryPanelTypes
		{
			get
			{
				if (this._groupedCategoryPanelTypes == null)
				{
					this._groupedCategoryPanelTypes = new Dictionary<string, List<Type>>();
					foreach (Type type in CategoryPanelTypes)
					{
						//get page group name
                        if (Common.Security.SecurityManager.IsAccessGranted(type))
                        {
                            // Indexing [0] requires every page type to carry
                            // OptionsPageDescriptionAttribute, otherwise it throws.
                            OptionsPageDescriptionAttribute descr = (OptionsPageDescriptionAttribute)
                                        type.GetCustomAttributes(typeof(OptionsPageDescriptionAttribute), false)[0];

                            // Example: DataBasePage and DateLockoutPage both declare "General", so
                            // they end up in one list in the order they appear in
                            // CategoryPanelTypes.
                            if (!this._groupedCategoryPanelTypes.ContainsKey(descr.CategoryPageName))
                            {
                                this._groupedCategoryPanelTypes.Add(descr.CategoryPageName, new List<Type>() { type });
                            }
                            else
                            {
                                this._groupedCategoryPanelTypes[descr.CategoryPageName].Add(type);
                            }
                        }

					}
				}
				return _groupedCategoryPanelTypes;
			}
	
		}

		public List<Type> CategoryPanelTypes 
		{
			get 
			{
				if (this._categoryPanelTypes == null)
				{
					this._categoryPanelTypes = new List<Type>();
					this._categoryPanelTypes.Add(typeof(TimeTrackingAndTimerPage));
                   this._categoryPanelTypes.Add(typeof(SystemPage));
                   this._categoryPanelTypes.Add(typeof(DataBasePage));
					this._categoryPanelTypes.Add(typeof(CategoriesAndStatusesPage));
                    this._categoryPanelTypes.Add(typeof(ToDoListPrioritiesPage));
					this._categoryPanelTypes.Add(typeof(PaymentTermsPage));
					this._categoryPanelTypes.Add(typeof(ReportLayoutAndLogoPage));
					this._categoryPanelTypes.Add(typeof(DateLockoutPage));
					// AddRange throws if the constructor was given a null module list.
					this._categoryPanelTypes.AddRange(_moduleOptionsPages);
				}

				return _categoryPanelTypes;
			}
		}

		private Dictionary<string, OptionsPageBase> CategoryPanels
		{
			get { return this._categoryPanels; }
		}

		private OptionsPageBase GetCategoryPanel(string categoryName)
		{
			OptionsPageBase panel = null;
			// Each tag gets one instance, created on first request and reused afterwards.
			if (! this.CategoryPanels.TryGetValue(categoryName, out panel))
			{
				// Matches on PageTag, which is the leaf key, not the page name shown in the tree.
				Type type = this.CategoryPanelTypes.Find(
					delegate(Type pageType)
					{
						OptionsPageDescriptionAttribute descr = (OptionsPageDescriptionAttribute)
                                    pageType.GetCustomAttributes(typeof(OptionsPageDescriptionAttribute), false)[0];

						return descr.PageTag == categoryName;
					}
				);
				if (type == null)
				{
					// An unknown tag throws instead of leaving the panel empty.
					throw new InvalidOperationException("Unable to find user control for options category \"" + categoryName + "\"");
				}

				// Needs a public parameterless constructor; GetConstructor returns null otherwise
				// and the Invoke call fails.
				panel = (OptionsPageBase) type.GetConstructor(Type.EmptyTypes).Invoke(new object[] {});
				this.CategoryPanels.Add(categoryName, panel);
			}
			return panel;
		}

		#endregion

		#region page events

		private void treeViewOptionsGroup_AfterSelect(object sender, SelectEventArgs e)
		{
			this.SelectedCategory = e.NewSelections[0].Key;
        }

		private void treeViewOptionsGroup_BeforeSelect(object sender, BeforeSelectEventArgs e)
		{
			// Group nodes were added with a null key, so their selection is refused and only page
			// leaves can be chosen.
			e.Cancel = string.IsNullOrEmpty(e.NewSelections[0].Key);
        }

        private void buttonOk_Click(object sender, EventArgs e)
		{
            bool isApplicationRestartNeed = false;

			// Only pages opened during this session are in CategoryPanels, so unopened pages save
			// nothing.
			foreach (OptionsPageBase child in this.CategoryPanels.Values)
			{
				child.SaveSettings();
                // The flag is read after each save because pages such as DataBasePage set it
                // inside SaveSettings.
                if (child.NeedApplicationRestart) { isApplicationRestartNeed = true; }
			}

            if (isApplicationRestartNeed && MessageBox.Show("For the changes to take effect, the application needs to be restarted. Would you like to restart it now ?"
                , ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // A new thread is a foreground thread by default, so the process stays alive until
                // Process.Start returns even after Application.Exit.
                Thread th = new Thread(new ThreadStart(ProcessApplicationDownload));
                th.Start();
                Application.Exit();
            }

            // Set even after an exit request, so the dialog closes as accepted.
            this.DialogResult = DialogResult.OK;
        }

        private void ProcessApplicationDownload()
        {
            ProcessStartInfo appStartInfo = new ProcessStartInfo(NavigationHelper.WorkingFolder + "\\ALBEZO.exe");
            appStartInfo.WorkingDirectory = NavigationHelper.WorkingFolder;
            Process.Start(appStartInfo);
        }

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Closing by the Cancel button, Escape or the window's close box gives Cancel; only
			// pages already created get SaveNonCancallableSettingsChanges.
			if (this.DialogResult == DialogResult.Cancel)
			{
				foreach (OptionsPageBase child in this.CategoryPanels.Values)
				{
					child.SaveNonCancallableSettingsChanges();
				}
            }
		}

		#endregion

		#region tree init

		private void InitTree()
		{
			this.treeViewOptionsGroup.Nodes.Clear();

			// add all categories to a tree
            foreach (KeyValuePair<string, List<Type>> items in this.EnabledGroupedCategoryPanelTypes)
            {
                if (items.Value.Count > 0)
                {
                    OptionsPageDescriptionAttribute attrG = (OptionsPageDescriptionAttribute)
                                items.Value[0].GetCustomAttributes(typeof(OptionsPageDescriptionAttribute), false)[0];

                    // A null key marks a group node, which treeViewOptionsGroup_BeforeSelect uses
                    // to block selecting it.
                    UltraTreeNode group = this.treeViewOptionsGroup.Nodes.Add(null, attrG.CategoryPageName);

                    foreach (Type categoryType in items.Value)
                    {
                        OptionsPageDescriptionAttribute attr = (OptionsPageDescriptionAttribute)
                                    categoryType.GetCustomAttributes(typeof(OptionsPageDescriptionAttribute), false)[0];

                        // The page tag is the key that GetCategoryPanel and
                        // SetSelectedCategoryNode look up.
                        group.Nodes.Add(attr.PageTag, attr.PageName);
                    }
                }
            }

			// select first category in the tree
			if (this.treeViewOptionsGroup.Nodes.Count > 0 && this.treeViewOptionsGroup.Nodes[0].Nodes.Count > 0)
			{
				// Selecting the first page of the first group gives the dialog its initial page;
				// an empty tree selects nothing.
				this.treeViewOptionsGroup.Nodes[0].Nodes[0].Selected = true;
			}
		}

		#endregion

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.panelOptionsHolder = new System.Windows.Forms.Panel();
            this.labelLine = new System.Windows.Forms.Label();
            this.treeViewOptionsGroup = new Infragistics.Win.UltraWinTree.UltraTree();
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewOptionsGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(646, 363);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(565, 363);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // panelOptionsHolder
            // 
            this.panelOptionsHolder.Location = new System.Drawing.Point(271, 12);
            this.panelOptionsHolder.Name = "panelOptionsHolder";
            this.panelOptionsHolder.Size = new System.Drawing.Size(450, 341);
            this.panelOptionsHolder.TabIndex = 1;
            // 
            // labelLine
            // 
            this.labelLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelLine.Location = new System.Drawing.Point(271, 356);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(450, 1);
            this.labelLine.TabIndex = 4;
            // 
            // treeViewOptionsGroup
            // 
            this.treeViewOptionsGroup.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
            this.treeViewOptionsGroup.HideSelection = false;
            this.treeViewOptionsGroup.Location = new System.Drawing.Point(12, 12);
            this.treeViewOptionsGroup.Name = "treeViewOptionsGroup";
            this.treeViewOptionsGroup.Size = new System.Drawing.Size(240, 345);
            this.treeViewOptionsGroup.TabIndex = 5;
            this.treeViewOptionsGroup.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this.treeViewOptionsGroup_BeforeSelect);
            this.treeViewOptionsGroup.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeViewOptionsGroup_AfterSelect);
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(733, 398);
            this.Controls.Add(this.treeViewOptionsGroup);
            this.Controls.Add(this.labelLine);
            this.Controls.Add(this.panelOptionsHolder);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            ((System.ComponentModel.ISupportInitialize)(this.treeViewOptionsGroup)).EndInit();
            this.ResumeLayout(false);

        }	
		#endregion

	}
}
