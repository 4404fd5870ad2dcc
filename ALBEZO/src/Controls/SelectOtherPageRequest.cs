/*
 * Placeholder page that shows a centered red message, optionally followed by a link and more text,
 * and raises AddCustomerLabelClicked when the link is clicked. The three text properties place the
 * labels relative to each other, so they must be set in order: message, then link, then trailing
 * text. Most of its IPage methods are empty, and it always reports its data as valid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Summary description for SelectOtherPageRequest.
	/// </summary>
	public class SelectOtherPageRequest : System.Windows.Forms.UserControl, IPage
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label _lblMessage;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.LinkLabel linkLabel;
        private Label _lblMessageAfter;
        #region Events
		public delegate void AddCustomerLabelClickedEventHandler();
		public event AddCustomerLabelClickedEventHandler AddCustomerLabelClicked;
        #endregion

        public event AfterDoSaveEventHandler AfterDoSave;

		public event AfterDoCancelEventHandler AfterDoCancel;

		public SelectOtherPageRequest()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void DisablePage()
		{
		}

		public void EnablePage()
		{
		}
		
		public string MessageText
		{
			get{return _lblMessage.Text;} 
			// Hides the link and trailing label, then centers the message horizontally: on a
			// 488-pixel-wide page with text measuring 220 pixels, X = 244 - 110 = 134, and Y is
			// half the height.
			set
			{
				linkLabel.Hide();
                _lblMessageAfter.Hide();

				_lblMessage.Show();

				_lblMessage.Text = value;
				Graphics gfx = CreateGraphics();
				SizeF size = gfx.MeasureString(_lblMessage.Text, _lblMessage.Font);
				_lblMessage.Location = new Point((int)(this.Width/2 - size.Width/2), this.Height/2);
			}
		}

		public string LinkText
		{
            get { return linkLabel.Text; }
			// Shifts the message 50 pixels left to make room and puts the link 6 pixels before the
			// message's right edge so it reads as part of the sentence; the message text must
			// already be set so its position and size are current.
			set
			{
                _lblMessageAfter.Hide();
				linkLabel.Show();
				_lblMessage.Location = new Point(_lblMessage.Location.X-50, _lblMessage.Location.Y);
				linkLabel.Location = new Point(_lblMessage.Location.X+_lblMessage.Size.Width-6, this.Height/2);
				linkLabel.Text = value;
			}
		}

        public string AfrerLinkText
        {
            get { return _lblMessageAfter.Text; }
            // Placed 6 pixels before the link's right edge in the same way, so LinkText must be
            // set first.
            set
            {
                _lblMessageAfter.Show();
                _lblMessageAfter.Location = new Point(linkLabel.Location.X + linkLabel.Size.Width - 6, this.Height / 2);
                _lblMessageAfter.Text = value;
            }
        }

        public void Clear()
		{
		}

		public bool IsDataToSaveValid()
		{
			return true;
		}

		public void View(ALBEZO.BusinessLogic.Entities.ViewInfo info)
		{
		}

		public void SetSize()
		{
			this.SuspendLayout();

			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BringToFront();

			this.ResumeLayout();
		}

		public event ChangeStateEventHandler ChangeState = null;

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectOtherPageRequest));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this._lblMessage = new System.Windows.Forms.Label();
			this.linkLabel = new System.Windows.Forms.LinkLabel();
            this._lblMessageAfter = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(304, 40);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox2.Location = new System.Drawing.Point(0, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(488, 312);
			this.pictureBox2.TabIndex = 1;
			this.pictureBox2.TabStop = false;
			// 
			// _lblMessage
			// 
			this._lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lblMessage.AutoSize = true;
			this._lblMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblMessage.ForeColor = System.Drawing.Color.Red;
			this._lblMessage.Location = new System.Drawing.Point(144, 160);
			this._lblMessage.Name = "_lblMessage";
			this._lblMessage.Size = new System.Drawing.Size(221, 19);
			this._lblMessage.TabIndex = 2;
			this._lblMessage.Text = "Please select a task on the left panel";
			// 
			// linkLabel
			// 
            this.linkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.linkLabel.AutoSize = true;
			this.linkLabel.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.linkLabel.Location = new System.Drawing.Point(368, 160);
			this.linkLabel.Name = "linkLabel";
			this.linkLabel.Size = new System.Drawing.Size(0, 19);
			this.linkLabel.TabIndex = 3;
			this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // _lblMessageAfter
            // 
            this._lblMessageAfter.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lblMessageAfter.AutoSize = true;
            this._lblMessageAfter.BackColor = System.Drawing.Color.Transparent;
            this._lblMessageAfter.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this._lblMessageAfter.ForeColor = System.Drawing.Color.Red;
            this._lblMessageAfter.Location = new System.Drawing.Point(392, 160);
            this._lblMessageAfter.Name = "_lblMessageAfter";
            this._lblMessageAfter.Size = new System.Drawing.Size(0, 19);
            this._lblMessageAfter.TabIndex = 4;
            // 
            // SelectOtherPageRequest
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._lblMessageAfter);
            this.Controls.Add(this.linkLabel);
			this.Controls.Add(this._lblMessage);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.pictureBox2);
			this.Name = "SelectOtherPageRequest";
			this.Size = new System.Drawing.Size(488, 312);
			this.ResumeLayout(false);
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}

        #region Event Handlers
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Raised only when a handler is attached, since invoking a null event would throw.
			if (this.AddCustomerLabelClicked != null)
				AddCustomerLabelClicked();
		}
        #endregion

        #region IPage Members

        void IPage.Hide()
        {
            this.Hide();
        }
        
        void IPage.Show()
        {
            this.Show();
        }
        #endregion
	}
}
