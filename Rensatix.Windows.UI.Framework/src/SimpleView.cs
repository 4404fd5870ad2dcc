/*
 * A view with a scrolling content area above a bottom panel that holds OK and Cancel buttons. The
 * StateBehavior setter relabels or hides those buttons. The two click handlers read the stored
 * behavior to choose between closing, saving, cancelling or reinitializing through base-class
 * members.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

using System.ComponentModel;



namespace Rensatix.Windows.UI.Framework

{

	/// <summary>

	/// SimpleView 는 OK-Cancel 버턴을 가진 UI 를 가진 폼으로 상속

	/// 받아서 쓸 수 있게 한다.

	/// </summary>

	public class SimpleView : SinglepaneView

	{
		///////////////////////////////////////////////////////////////////////////

		//

		// Public member variables

		//

		///////////////////////////////////////////////////////////////////////////

		public StateBehavior m_stateBehavior;



		///////////////////////////////////////////////////////////////////////////

		//

		// Protected member variables

		//

		///////////////////////////////////////////////////////////////////////////

        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.Panel buttonPanel;
        /// <summary>
        /// Docked to fill the space above the button panel and scrolls when its content is larger.
        /// </summary>
        protected System.Windows.Forms.Panel ContentPanel;



		///////////////////////////////////////////////////////////////////////////

		//

		// Constructors, Destructors, Initializing

		//

		///////////////////////////////////////////////////////////////////////////

		public SimpleView()

		{

			// Must run before the StateBehavior assignment, because the setter dereferences the
			// buttons and panel created here.
			InitializeComponent();

			this.StateBehavior = StateBehavior.OkCancel;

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



		public StateBehavior StateBehavior

		{

			set {

				m_stateBehavior = value;



				// No case makes a hidden button or panel visible again, so after None or Ok,
				// setting another behavior only changes labels.
				switch(m_stateBehavior)

				{

					case StateBehavior.None:

						btnOK.Visible = false;

						btnCancel.Visible = false;

						buttonPanel.Visible = false;

						break;



					// In Ok mode the Cancel button is the only button and is labelled OK; its
					// click handler closes only after CanClose.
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

			// Passed by reference to Close, which may set it; its value is not read afterwards.
			bool bCancel = false;



			// OkCancel closes without asking CanClose; Ok closes only if CanClose returns true;
			// SaveCancel and ApplyDiscard call Cancel; any other value, such as None, calls
			// InitializeAll.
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



			// Only OkCancel closes, and only after CanClose; SaveCancel and ApplyDiscard call
			// Save; Ok and None do nothing here.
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

            this.ContentPanel = new System.Windows.Forms.Panel();

            this.buttonPanel = new System.Windows.Forms.Panel();

            this.btnOK = new System.Windows.Forms.Button();

            this.btnCancel = new System.Windows.Forms.Button();

            this.buttonPanel.SuspendLayout();

            this.SuspendLayout();

            // 

            // ContentPanel

            // 

            this.ContentPanel.AutoScroll = true;

            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;

            this.ContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(600, 448);
            this.ContentPanel.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnOK);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 448);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(600, 40);
            this.buttonPanel.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(416, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;

            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;

            this.btnCancel.Location = new System.Drawing.Point(504, 8);

            this.btnCancel.Name = "btnCancel";

            this.btnCancel.TabIndex = 0;

            this.btnCancel.Text = "Cancel";

            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            // 

            // SimpleView

            // 

            this.Controls.Add(this.ContentPanel);

            this.Controls.Add(this.buttonPanel);

            this.Name = "SimpleView";

            this.Size = new System.Drawing.Size(600, 488);

            this.buttonPanel.ResumeLayout(false);

            this.ResumeLayout(false);

		}



	}

}
