/*
 * A multi-pane view that shows each registered pane on its own page of an inner TabControl, above
 * a button panel driven by StateBehavior. RegisterPane wraps each pane in a new tab page, in
 * registration order, so tab i holds Panes[i]. A tab change made by the user goes through
 * InnerTabControl_SelectedIndexChanged. That handler asks the active pane to deactivate, then
 * either activates the pane at the new index or reselects the refusing one. SelectPane changes the
 * tab from code and sets isManualChanged so the handler ignores the event this raises. ShowAt
 * picks a starting tab and then shows the view.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

using System.ComponentModel;



namespace Rensatix.Windows.UI.Framework

{

	/// <summary>

	/// TabSetView is a multiple-view control that is represented by TabControl 

	/// and allows the dialog behavior of system.

	/// An one example to show TabSetView is like this:

    /// 

	/// <code>

	///		class TabSetViewTestMain : Rensatix.Windows.UI.Framework.TabSetView

    ///		{ 

	///			public TabSetViewTestMain()

	///			{

	///				this.Caption	= @"TabSetView sample application";

	///				Panes.Add(new TabSetViewTestView1());

	///				Panes.Add(new TabSetViewTestView2());

	///			}

	///		};

    /// </code>

    /// 

    /// This class provides one dialog style to developers the user defines

    /// own view and is inherited from this class. The view has a divided window

    /// by several tabpage and shows presentation for all of tabpages.

	/// </summary>	

	public class TabSetView : MultipaneView

	{

		///////////////////////////////////////////////////////////////////////////

		//

		// Private member variables

		//

		///////////////////////////////////////////////////////////////////////////

		private StateBehavior m_stateBehavior;



        /// <summary>
        /// True only while SelectPane assigns SelectedIndex, so the SelectedIndexChanged handler
        /// skips the event that assignment raises.
        /// </summary>
        private bool isManualChanged = false;



        ///////////////////////////////////////////////////////////////////////////

        //

        // Protected member variables

        //

        ///////////////////////////////////////////////////////////////////////////

        protected System.Windows.Forms.Button				btnCancel;
        protected System.Windows.Forms.Button				btnOK;
        protected System.Windows.Forms.Panel				buttonPanel;
        protected System.Windows.Forms.TabControl			innerTabControl;



		///////////////////////////////////////////////////////////////////////////

		//

		// Constructors, Destructors, Initializing

		//

		///////////////////////////////////////////////////////////////////////////

		public TabSetView()

		{

			InitializeComponent();

			// Default behavior labels the two buttons Apply and Discard.
			this.StateBehavior = StateBehavior.ApplyDiscard;

		}





		///////////////////////////////////////////////////////////////////////////

		//

		// Public properties

		//

		///////////////////////////////////////////////////////////////////////////

		public System.Windows.Forms.Button BtnCancel

		{

			get { return btnCancel; }

		}



		public System.Windows.Forms.Button BtnOk

		{

			get { return btnOK; }

		}



		public System.Windows.Forms.Panel ButtonPanel

		{

			get { return buttonPanel; }

		}



        /// <summary>
        /// Returns the same control as InnerTabControl.
        /// </summary>
        public System.Windows.Forms.TabControl TabSetControl

        {

            get { return innerTabControl;  }

        }        



        public System.Windows.Forms.TabControl InnerTabControl

        {

            get { return innerTabControl; }

        }

                



		public StateBehavior StateBehavior

		{

			set {

				m_stateBehavior = value;



				// No case restores visibility, so after None or Ok, later values only relabel the
				// buttons.
				switch(m_stateBehavior)

				{

					case StateBehavior.None:

						btnOK.Visible = false;

						btnCancel.Visible = false;

						ButtonPanel.Visible = false;

						break;



					case StateBehavior.Ok:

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

			get { return m_stateBehavior; }

		}





		///////////////////////////////////////////////////////////////////////////

		//

		// Public methods

		//

		///////////////////////////////////////////////////////////////////////////



		private void btnCancel_Click(object sender, System.EventArgs e)

		{

			bool bCancel = false;



			// OkCancel closes without asking CanClose; Ok closes only if CanClose returns true;
			// SaveCancel and ApplyDiscard call Cancel; any other value calls InitializeAll.
			if(m_stateBehavior == StateBehavior.OkCancel)

				Close(ref bCancel);

			else if(m_stateBehavior == StateBehavior.Ok)

			{

				if(CanClose())

					Close(ref bCancel);

			}

			else if(m_stateBehavior == StateBehavior.SaveCancel ||

				m_stateBehavior == StateBehavior.ApplyDiscard)

				Cancel();

			else

                InitializeAll();

            

		}



		private void btnOK_Click(object sender, System.EventArgs e)

		{

			bool bCancel = false;



			// Only OkCancel closes, after CanClose; SaveCancel and ApplyDiscard call Save; other
			// behaviors do nothing.
			if(m_stateBehavior == StateBehavior.OkCancel)

			{

				if(CanClose())

					Close(ref bCancel);

			}

			else if(m_stateBehavior == StateBehavior.SaveCancel ||

				m_stateBehavior == StateBehavior.ApplyDiscard)

				Save();



		}

		

        ///////////////////////////////////////////////////////////////////////////

        //

        // Private methods

        //

        ///////////////////////////////////////////////////////////////////////////

		/// <summary>

		/// Required method for Designer support - do not modify

		/// the contents of this method with the code editor.

		/// </summary>

		private void InitializeComponent()

		{

			this.innerTabControl = new System.Windows.Forms.TabControl();

			this.buttonPanel = new System.Windows.Forms.Panel();

			this.btnOK = new System.Windows.Forms.Button();

			this.btnCancel = new System.Windows.Forms.Button();

			this.buttonPanel.SuspendLayout();

			this.SuspendLayout();

			// 

			// buttonPanel

			// 

			this.buttonPanel.Controls.Add(this.btnOK);

			this.buttonPanel.Controls.Add(this.btnCancel);

			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;

			this.buttonPanel.Location = new System.Drawing.Point(0, 392);

			this.buttonPanel.Name = "buttonPanel";

			this.buttonPanel.Size = new System.Drawing.Size(560, 40);

			this.buttonPanel.TabIndex = 0;

			// 

			// btnOK

			// 

			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;

			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.btnOK.Location = new System.Drawing.Point(392, 8);

			this.btnOK.Name = "btnOK";

			this.btnOK.TabIndex = 1;

			this.btnOK.Text = "OK";

			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

			// 

			// btnCancel

			// 

			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;

			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.btnCancel.Location = new System.Drawing.Point(472, 8);

			this.btnCancel.Name = "btnCancel";

			this.btnCancel.TabIndex = 0;

			this.btnCancel.Text = "Cancel";

			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

			// 

			// innerTabControl

			// 

			this.innerTabControl.Dock = System.Windows.Forms.DockStyle.Fill;

			this.innerTabControl.Location = new System.Drawing.Point(0, 0);

			this.innerTabControl.Name = "innerTabControl";

			this.innerTabControl.SelectedIndex = 0;

			this.innerTabControl.Size = new System.Drawing.Size(560, 392);

			this.innerTabControl.TabIndex = 0;

            this.innerTabControl.SelectedIndexChanged +=



				new System.EventHandler(this.InnerTabControl_SelectedIndexChanged);

			// 

			// TabSetView

			// 

			this.Controls.Add(this.innerTabControl);

			this.Controls.Add(this.buttonPanel);

			this.Name = "TabSetView";

			this.Size = new System.Drawing.Size(560, 432);

			this.buttonPanel.ResumeLayout(false);

			this.ResumeLayout(false);



		}



		private void InnerTabControl_SelectedIndexChanged(object sender, System.EventArgs e)

		{



            // Events raised while SelectPane sets SelectedIndex are ignored here.
            if (!isManualChanged)

            {

			    bool bCancel = false;



			    // The current pane can refuse the switch by setting bCancel in Deactivate.
			    if(ActivePane != null)

				    ActivePane.Deactivate(ref bCancel);



                if (!bCancel)

                {

			        // Relies on tab index matching pane index; the bounds check skips a selected
			        // index with no matching pane.
			        if(Panes.Count > 0 && innerTabControl.SelectedIndex < Panes.Count)

			        {

				        ActivePane = Panes[innerTabControl.SelectedIndex];

				        ActivePane.Activate();

				        // Moves the newly active pane onto the selected tab page and shows it
				        // above that page's other controls.
				        ActivePane.Parent = innerTabControl.SelectedTab;

				        ActivePane.BringToFront();

			        }

                }

                else

                {

                    // Deactivation was refused: find the index of the still-active pane so its tab
                    // can be selected again.
                    int index = 0;

                    for (; index < Panes.Count; index ++) 

                        if (ActivePane == Panes[index])

                            break;



                    if (index < Panes.Count)

                    {

                        // ActivePane is cleared before SelectPane moves the tab back to that
                        // index. SelectPane sets isManualChanged, so the SelectedIndexChanged
                        // event this raises is ignored instead of re-entering this handler.
                        ActivePane = null;

                        SelectPane(index, true);                        

                    }

                }

            }

		}



        public override void RegisterPane(BaseView pane)

        {

            base.RegisterPane(pane);

		    

            TabPage tabPage = new TabPage(pane.Caption);

            // Uses the number of tabs already present, so the nth registered pane, counting from
            // zero, gets image index n.
            tabPage.ImageIndex = innerTabControl.Controls.Count;

		

            pane.Dock = DockStyle.Fill;

		    tabPage.Controls.Add(pane);

		    innerTabControl.Controls.Add(tabPage);

        }



		public override bool SelectPane(int index, bool hide)

		{

			// If the base class refuses the selection, the tab control and isManualChanged are
			// left unchanged.
			if(!base.SelectPane(index, hide))

				return false;



            // Without this flag, setting SelectedIndex below would run the handler's
            // deactivate-and-activate path for a change made from code.
            isManualChanged = true;



            innerTabControl.SelectedIndex = index;



			if(ActivePane != null)

			{

			    ActivePane.Parent = innerTabControl.SelectedTab;

			    ActivePane.BringToFront();

			}



            // Reset before returning so tab changes made by the user are handled by the event
            // handler again.
            isManualChanged = false;



			return true;

		}



		/// <summary>
		/// Selects the starting tab with hide set to false before calling Show; with no panes, only
		/// Show runs.
		/// </summary>
		public virtual void ShowAt(int defaultTab)

		{

			if(Panes.Count > 0)

				SelectPane(defaultTab, false);



			Show();

		}

    }

}
