/*
 * Shows a small borderless, half-transparent window with the current customer, project, task and
 * elapsed time of the shared TimerObjectEx timer, plus start, pause and stop picture buttons. The
 * constructor restores the saved position and subscribes to the timer's events, whose handlers
 * rewrite the labels and refresh the buttons. A click on an enabled button raises this window's
 * TimerStartClick, TimerPauseClick or TimerStopClick event, then calls SetEnabled to re-read
 * button state from the command manager. Pressing and dragging on the form or its three name
 * labels moves the window. Closing saves the location to Config, but only while the window is
 * visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using ALBEZO.Localization;
using ALBEZO.Common;
using Infragistics.Win.UltraWinToolbars;
using System.Reflection;

namespace ALBEZO.GUI
{
	/// <summary>
	/// InitializeComponent makes the form top-most, borderless, 60% opaque and absent from the
	/// taskbar, with a manual start position.
	/// </summary>
	public class TimerBackgroundWindow : System.Windows.Forms.Form
	{
		#region Fields
		//the old values are needed to determine how much the window has been moved
		private int xLast;
		private int yLast;
		//the new values to place the window called within the MouseMove function
		private int newY;
		private int newX;
		/// <summary>
		/// Button of the last press on an enabled picture box; piclureBox_Click reads it because a
		/// Click event carries no button.
		/// </summary>
		private MouseButtons mouseButton;
		#endregion
		#region ControlFields
		private System.Windows.Forms.Button btnWondowClose;
		private System.Windows.Forms.PictureBox pbClose;
		private System.Windows.Forms.PictureBox pbButton;
		private System.Windows.Forms.PictureBox pbStart;
		private System.Windows.Forms.Label _lblElapsedTime;
		private System.Windows.Forms.PictureBox pbPause;
		private System.Windows.Forms.PictureBox pbStop;
		private System.Windows.Forms.Label _lblCustomer;
		private System.Windows.Forms.Label _lblProject;
		private System.Windows.Forms.Label _lblTask;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		#region Constructor
		private bool allowMovieHorizontal = true;
		private bool allowMovieVertical = true;

		/// <summary>
		/// Loads the play, pause and stop images in SetEnabled, from the "ALBEZO.GUI.TimerWindow"
		/// resources rather than this form's designer resources.
		/// </summary>
		private System.Resources.ResourceManager rm = new System.Resources.ResourceManager("ALBEZO.GUI.TimerWindow", typeof(TimerBackgroundWindow).Assembly);
		public TimerBackgroundWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			GlobalizatorRegisrty.Globalizator.Translate(this);


			// Tooltip texts come through GetString, so they follow the same translation lookup as
			// the rest of the form.
			toolTip1.SetToolTip( this.pbStart, GetString("StartTimer") );
			toolTip1.SetToolTip( this.pbPause, GetString("PauseTimer") );
			toolTip1.SetToolTip( this.pbStop, GetString("StopTimer") );

			// Must come after InitializeComponent because GetLocation reads Width and Height.
			// StartPosition is Manual, so this value is kept when the window is shown.
			this.Location = GetLocation();
			// Start fills the name labels, duration ticks update the time, state changes re-read
			// button enablement, and stop resets the labels.
			TimerObjectEx.Instance.TimerStarted +=new ALBEZO.Common.TimerObjectEx.TimerStartedEventHandler(Instance_TimerStarted);
			TimerObjectEx.Instance.DurationChanged +=new ALBEZO.Common.TimerObjectEx.DurationChangedEventHandler(Instance_DurationChanged);
			TimerObjectEx.Instance.TimerStateChanged +=new ALBEZO.Common.TimerObjectEx.TimerStateChangedEventHandler(Instance_TimerStateChanged);
			TimerObjectEx.Instance.TimerStoped +=new ALBEZO.Common.TimerObjectEx.TimerStopedEventHandler(Instance_TimerStoped);
		}

		/// <summary>
		/// The duration carried in e is ignored; the time label always returns to zero.
		/// </summary>
		private void Instance_TimerStoped(object sender, DurationEventArgs e)
		{
			// Restores the same texts and zero time that the designer sets at startup.
			this._lblCustomer.Text = "Customer";
			this._lblProject.Text = "Project";
			this._lblTask.Text = "Task";
			this._lblElapsedTime.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0 );
		}

		private void Instance_TimerStateChanged(object sender, TimerStateChanged e)
		{
			SetEnabled();
		}

		private void Instance_DurationChanged(object sender, DurationEventArgs e)
		{
			// TimeSpan.Hours excludes whole days, so a duration of 1 day 2 hours shows as
			// 02:00:00.
			this._lblElapsedTime.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", e.Duration.Hours, e.Duration.Minutes, e.Duration.Seconds );
		}

		private void Instance_TimerStarted(object sender, TimerStartedEventArgs e)
		{
			// Names are shortened because each label is 115 pixels wide.
			this._lblCustomer.Text = GetStringWithEllipsis( e.Customer.CompanyName );
			this._lblProject.Text = GetStringWithEllipsis( e.Project.Name );
			this._lblTask.Text = GetStringWithEllipsis( e.Task.Title );
		}

		private void TimerBackgroundWindow_Load(object sender, System.EventArgs e)
		{
			// The three buttons have no designer image, so this first SetEnabled call is what
			// gives them images before the window is shown.
			SetEnabled();
		}

		private static string GetString(string name)
		{
			// Lookups are keyed by this type, so translations are found under
			// TimerBackgroundWindow.
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(TimerBackgroundWindow), name);
		}
		#endregion

		#region Events
		/// <summary>
		/// Each event stores its handlers in a private field that piclureBox_Click invokes
		/// directly.
		/// </summary>
		private EventHandler timerStartClick;
		public event EventHandler TimerStartClick 
		{ 
			add { timerStartClick = (EventHandler)Delegate.Combine(timerStartClick, value); }
			remove { timerStartClick = (EventHandler)Delegate.Remove(timerStartClick, value); }
		}
		
		private EventHandler timerPauseClick;
		public event EventHandler TimerPauseClick 
		{ 
			add { timerPauseClick = (EventHandler)Delegate.Combine(timerPauseClick, value); }
			remove { timerPauseClick = (EventHandler)Delegate.Remove(timerPauseClick, value); }
		}

		private EventHandler timerStopClick;
		public event EventHandler TimerStopClick 
		{ 
			add { timerStopClick = (EventHandler)Delegate.Combine(timerStopClick, value); }
			remove { timerStopClick = (EventHandler)Delegate.Remove(timerStopClick, value); }
		}		
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns imageList and toolTip1, so disposing it frees both.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimerBackgroundWindow));
			this.btnWondowClose = new System.Windows.Forms.Button();
			this.pbClose = new System.Windows.Forms.PictureBox();
			this.pbButton = new System.Windows.Forms.PictureBox();
			this.pbStart = new System.Windows.Forms.PictureBox();
			this.pbPause = new System.Windows.Forms.PictureBox();
			this.pbStop = new System.Windows.Forms.PictureBox();
			this._lblElapsedTime = new System.Windows.Forms.Label();
			this._lblCustomer = new System.Windows.Forms.Label();
			this._lblProject = new System.Windows.Forms.Label();
			this._lblTask = new System.Windows.Forms.Label();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btnWondowClose
			// 
			this.btnWondowClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnWondowClose.Location = new System.Drawing.Point( 208, 0 );
			this.btnWondowClose.Name = "btnWondowClose";
			this.btnWondowClose.Size = new System.Drawing.Size( 16, 16 );
			this.btnWondowClose.TabIndex = 17;
			this.btnWondowClose.Text = "x";
			// 
			// pbClose
			// 
			this.pbClose.Image = ( (System.Drawing.Image)( resources.GetObject( "pbClose.Image" ) ) );
			this.pbClose.Location = new System.Drawing.Point( 123, 1 );
			this.pbClose.Name = "pbClose";
			this.pbClose.Size = new System.Drawing.Size( 11, 10 );
			this.pbClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbClose.TabIndex = 18;
			this.pbClose.TabStop = false;
			this.pbClose.MouseUp += new System.Windows.Forms.MouseEventHandler( this.pbClose_MouseUp );
			this.pbClose.MouseDown += new System.Windows.Forms.MouseEventHandler( this.pbClose_MouseDown );
			// 
			// pbButton
			// 
			this.pbButton.Image = ( (System.Drawing.Image)( resources.GetObject( "pbButton.Image" ) ) );
			this.pbButton.Location = new System.Drawing.Point( 0, 54 );
			this.pbButton.Name = "pbButton";
			this.pbButton.Size = new System.Drawing.Size( 72, 16 );
			this.pbButton.TabIndex = 19;
			this.pbButton.TabStop = false;
			// 
			// pbStart
			// 
			this.pbStart.Location = new System.Drawing.Point( 8, 56 );
			this.pbStart.Name = "pbStart";
			this.pbStart.Size = new System.Drawing.Size( 12, 14 );
			this.pbStart.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbStart.TabIndex = 20;
			this.pbStart.TabStop = false;
			this.pbStart.Click += new System.EventHandler( this.piclureBox_Click );
			this.pbStart.MouseUp += new System.Windows.Forms.MouseEventHandler( this.pictureBox_MouseUp );
			this.pbStart.MouseLeave += new System.EventHandler( this.pictureBox_MouseLeave );
			this.pbStart.MouseDown += new System.Windows.Forms.MouseEventHandler( this.pictureBox_MouseDown );
			// 
			// pbPause
			// 
			this.pbPause.Location = new System.Drawing.Point( 32, 57 );
			this.pbPause.Name = "pbPause";
			this.pbPause.Size = new System.Drawing.Size( 11, 13 );
			this.pbPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbPause.TabIndex = 21;
			this.pbPause.TabStop = false;
			this.pbPause.Tag = "";
			this.pbPause.Click += new System.EventHandler( this.piclureBox_Click );
			this.pbPause.MouseUp += new System.Windows.Forms.MouseEventHandler( this.pictureBox_MouseUp );
			this.pbPause.MouseDown += new System.Windows.Forms.MouseEventHandler( this.pictureBox_MouseDown );
			// 
			// pbStop
			// 
			this.pbStop.Location = new System.Drawing.Point( 56, 57 );
			this.pbStop.Name = "pbStop";
			this.pbStop.Size = new System.Drawing.Size( 11, 13 );
			this.pbStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbStop.TabIndex = 22;
			this.pbStop.TabStop = false;
			this.pbStop.Click += new System.EventHandler( this.piclureBox_Click );
			this.pbStop.MouseUp += new System.Windows.Forms.MouseEventHandler( this.pictureBox_MouseUp );
			this.pbStop.MouseDown += new System.Windows.Forms.MouseEventHandler( this.pictureBox_MouseDown );
			// 
			// _lblElapsedTime
			// 
			this._lblElapsedTime.BackColor = System.Drawing.Color.Transparent;
			this._lblElapsedTime.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this._lblElapsedTime.ForeColor = System.Drawing.Color.White;
			this._lblElapsedTime.Location = new System.Drawing.Point( 72, 54 );
			this._lblElapsedTime.Name = "_lblElapsedTime";
			this._lblElapsedTime.Size = new System.Drawing.Size( 64, 16 );
			this._lblElapsedTime.TabIndex = 24;
			this._lblElapsedTime.Text = "00:00:00";
			// 
			// _lblCustomer
			// 
			this._lblCustomer.BackColor = System.Drawing.Color.Transparent;
			this._lblCustomer.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this._lblCustomer.ForeColor = System.Drawing.Color.Gold;
			this._lblCustomer.Location = new System.Drawing.Point( 5, 6 );
			this._lblCustomer.Name = "_lblCustomer";
			this._lblCustomer.Size = new System.Drawing.Size( 115, 16 );
			this._lblCustomer.TabIndex = 25;
			this._lblCustomer.Text = "Customer";
			this._lblCustomer.MouseUp += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseUp );
			this._lblCustomer.MouseMove += new System.Windows.Forms.MouseEventHandler( this.onMouseMove );
			this._lblCustomer.MouseDown += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseDown );
			// 
			// _lblProject
			// 
			this._lblProject.BackColor = System.Drawing.Color.Transparent;
			this._lblProject.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this._lblProject.ForeColor = System.Drawing.Color.FloralWhite;
			this._lblProject.Location = new System.Drawing.Point( 5, 22 );
			this._lblProject.Name = "_lblProject";
			this._lblProject.Size = new System.Drawing.Size( 115, 16 );
			this._lblProject.TabIndex = 26;
			this._lblProject.Text = "Project";
			this._lblProject.MouseUp += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseUp );
			this._lblProject.MouseMove += new System.Windows.Forms.MouseEventHandler( this.onMouseMove );
			this._lblProject.MouseDown += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseDown );
			// 
			// _lblTask
			// 
			this._lblTask.BackColor = System.Drawing.Color.Transparent;
			this._lblTask.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this._lblTask.ForeColor = System.Drawing.Color.FloralWhite;
			this._lblTask.Location = new System.Drawing.Point( 5, 38 );
			this._lblTask.Name = "_lblTask";
			this._lblTask.Size = new System.Drawing.Size( 115, 16 );
			this._lblTask.TabIndex = 27;
			this._lblTask.Text = "Task";
			this._lblTask.MouseUp += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseUp );
			this._lblTask.MouseMove += new System.Windows.Forms.MouseEventHandler( this.onMouseMove );
			this._lblTask.MouseDown += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseDown );
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size( 16, 16 );
			this.imageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList.ImageStream" ) ) );
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TimerBackgroundWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 7, 17 );
			this.BackColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 242 ) ), ( (System.Byte)( 242 ) ), ( (System.Byte)( 242 ) ) );
			this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
			this.ClientSize = new System.Drawing.Size( 136, 70 );
			this.Controls.Add( this._lblTask );
			this.Controls.Add( this._lblProject );
			this.Controls.Add( this._lblCustomer );
			this.Controls.Add( this._lblElapsedTime );
			this.Controls.Add( this.pbStop );
			this.Controls.Add( this.pbPause );
			this.Controls.Add( this.pbStart );
			this.Controls.Add( this.pbButton );
			this.Controls.Add( this.pbClose );
			this.Controls.Add( this.btnWondowClose );
			this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.ForeColor = System.Drawing.Color.Transparent;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TimerBackgroundWindow";
			this.Opacity = 0.6;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "TimerBackgroundWindow";
			this.TopMost = true;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseDown );
			this.Closing += new System.ComponentModel.CancelEventHandler( this.TimerBackgroundWindow_Closing );
			this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.TimerBackgroundWindow_MouseUp );
			this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.onMouseMove );
			this.Load += new System.EventHandler( this.TimerBackgroundWindow_Load );
			this.ResumeLayout( false );

		}
		#endregion
		#region CustomImplementation
		public void SetEnabled()
		{
			// Button state mirrors the command manager's commands of the same action, so this
			// window and the toolbar enable the same actions.
			this.pbStart.Enabled = ALBEZO.Common.GUI.GUIHelper.Manager.Commands[Actions.TimerStart.ToString()].Enabled;
			this.pbPause.Enabled = ALBEZO.Common.GUI.GUIHelper.Manager.Commands[Actions.TimerPause.ToString()].Enabled;
			this.pbStop.Enabled = ALBEZO.Common.GUI.GUIHelper.Manager.Commands[Actions.TimerStop.ToString()].Enabled;

			// An enabled button shows the plain image and a disabled one the "_sel" image.
			if(this.pbStart.Enabled)pbStart.Image = (Image)rm.GetObject("play_button");
			else pbStart.Image = (Image)rm.GetObject("play_button_sel.");
			if(this.pbPause.Enabled)pbPause.Image = (Image)rm.GetObject("pause_button");
			else pbPause.Image = (Image)rm.GetObject("pause_button_sel");
			if(this.pbStop.Enabled)pbStop.Image = (Image)rm.GetObject("stop_button");
			else pbStop.Image = (Image)rm.GetObject("stop_button_sel");
		}

		private void TimerBackgroundWindow_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left ) 
			{
				// Left release sets the same 0.6 opacity that the designer and MouseDown use.
				this.Opacity = 0.6;
			}
		}

		private Point GetLocation()
		{
			Rectangle r = Screen.PrimaryScreen.Bounds;
			Point loc = Config.Instance.MainSettings.TimerBgrWindowLocation;
			// Rectangle.Contains treats Right and Bottom as outside, so on a 1920x1080 screen a
			// saved point at x = 1920 falls back to the corner position.
			if( r.Contains(loc) )
			{
				return loc;
			}
			else
			{
				// A saved point that is not on the primary screen falls back to the bottom-right
				// corner, 30 pixels above the bottom edge. On a 1920x1080 screen with a 136x70
				// window this gives (1784, 980). Only the top-left point is checked, so a restored
				// window may run past the right or bottom edge.
				return new Point(r.Right - this.Width, r.Bottom - this.Height - 30);
			}
		}
	
		private void TimerBackgroundWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) 
			{
				// The form and all three name labels share this handler, so a drag can start on
				// any of them.
				this.Opacity= 0.6;
				this.xLast = e.X;
				this.yLast = e.Y;
			}
		}

		private void onMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Rectangle r = Screen.PrimaryScreen.Bounds;
			if(e.Button == MouseButtons.Left) 
			{
				// e.X and e.Y are relative to the control under the press, the same one MouseDown
				// read them from, so the difference is how far the cursor has moved from its grab
				// point. Grabbed at (10,5), cursor now at (14,5): the window moves 4 pixels right.
				this.newY = this.Top + (e.Y - yLast); 
				this.newX =  this.Left + (e.X - xLast); 
				// Nothing here limits the new position to the screen bounds.
				this.Location = new Point(this.newX, this.newY);
			}
		}

		#region close the window
		private void pbClose_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left ) 
			{
				// Hides rather than closes and records the choice in the settings. The border is
				// reset so the button does not appear pressed when the window is shown again.
				Config.Instance.MainSettings.IsShowTimerBgrWindow = false;
				this.pbClose.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.Hide();
			}
		}
		#endregion

		#region change the color of the borderstyle on the close picturebox
		private void pbClose_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left ) 
			{
				this.pbClose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}
		#endregion

		#region change the color of the borderstyle on the picturebox
		private void pictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The three picture buttons share this handler, so the sender decides which border
			// changes.
			if(sender is PictureBox) 
			{
				PictureBox pb = (PictureBox)sender;
				if(pb.Enabled)
				{
					// Any button pressed on an enabled box is recorded, but only the left button
					// gives the pressed border.
					this.mouseButton = e.Button;
					if( e.Button == MouseButtons.Left ) 
					{
						pb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					}
				}
			}
		}
		#endregion
		#region handle the picturebox clicks
		private void piclureBox_Click(object sender, System.EventArgs e)
		{
			if(sender is PictureBox) 
			{
				PictureBox pb = (PictureBox)sender;
				if(pb.Enabled)
				{
					// mouseButton is only set by MouseDown on an enabled box, so a click acts only
					// when the last press there was the left button.
					if(this.mouseButton == MouseButtons.Left ) 
					{
						pb.BorderStyle = System.Windows.Forms.BorderStyle.None;
						// The button is chosen by the Name set in InitializeComponent, so renaming
						// a control changes which branch runs.
						if(pb.Name.CompareTo("pbStart")==0)
						{
							timerStartClick(this,EventArgs.Empty);
							// Refreshes the buttons after subscribers have handled the click, so
							// the images follow any change in command state.
							SetEnabled();
						}
						if(pb.Name.CompareTo("pbPause")==0)
						{
							timerPauseClick(this,EventArgs.Empty);
							SetEnabled();
						}
						if(pb.Name.CompareTo("pbStop")==0)
						{
							timerStopClick(this,EventArgs.Empty);
							SetEnabled();
						}
					}
				}
			}	
		}
		#endregion

		private void pictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		#region add ellipsis
		private string GetStringWithEllipsis(string str)
		{			
			// Text over 20 characters is cut to its first 15 plus "...", 18 characters in all. A
			// 25-character name becomes 18, while names of 16 to 20 characters are kept whole. A
			// null string throws here.
			if( str.Length > 20 )
			{
				return str.Substring( 0, 15 ) + "...";
			}
			return str;			
		}
		#endregion
		public void SaveLocation()
		{
			// Only a visible window writes its location, so the saved position is not overwritten
			// while the window is hidden.
			if( this.Visible )
			{
				// GetLocation reads this value when the next window is constructed.
				Config.Instance.MainSettings.TimerBgrWindowLocation = this.Location;
			}
		}

		private void TimerBackgroundWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs before the form closes, while Visible can still be true, so the position is
			// kept.
			SaveLocation();
		}
		#endregion


		/// <summary>
		/// Only pbStart is wired to this handler, so leaving pause or stop does not clear their
		/// pressed border.
		/// </summary>
		private void pictureBox_MouseLeave(object sender, System.EventArgs e)
		{
			if(sender is PictureBox)
			{
				PictureBox pb = (PictureBox)sender;
				pb.BorderStyle = BorderStyle.None;
			}
		}
	}
	
}
