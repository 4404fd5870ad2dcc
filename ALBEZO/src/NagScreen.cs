/*
 * Shows a borderless, topmost trial reminder that fades in, reports the days left against the
 * licence's InstallationDate, and lets the user continue, quit, open the product pages or install
 * a licence file. Fading is driven by one timer whose step _fade is positive while fading in and
 * negative while fading out. NagScreen_Closing flips that step on the first close that is not OK
 * and cancels it, so the timer performs the real close once opacity reaches zero. Button handlers
 * only set DialogResult, which decides whether that fade-out runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;

using ALBEZO.Common;
using ALBEZO.Common.Security;

namespace ALBEZO.GUI
{
	public class NagScreen : System.Windows.Forms.Form
	{
		const string STR_HttpALBEZO = "http://www.product.example";
		private System.Windows.Forms.Timer fadetimer;
		private System.Windows.Forms.Button _btnQuit;
		private System.Windows.Forms.Button _btnContinue;
		private System.Windows.Forms.Button _btnBuy;
		private System.Windows.Forms.Label _lbBuy;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label _lbEnjoy;
		private System.Windows.Forms.Label _lbMoreInfo;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Button _btnLic;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		/// <summary>
		/// Opacity change per timer tick; its sign is the fade direction, and NagScreen_Closing
		/// reads a positive value as "no fade-out started yet".
		/// </summary>
		double _fade = 0.05;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NagScreen()
		{
			// Translate runs after InitializeComponent so the controls it localizes already exist.
			InitializeComponent();
			ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
			// Drops the last version part, e.g. "2.0.0.1234" becomes "2.0.0"; a version with no
			// dot makes Substring throw.
			_lbBuy.Text = string.Format(GetString("Buy"), Application.ProductVersion.Substring(0, Application.ProductVersion.LastIndexOf(".")));
		}

		/// <summary>
		/// The nag the start shows to an unlicensed install (the only one the program shows).
		/// </summary>
		public NagScreen(bool onStartup) : this()
		{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NagScreen));
			this._btnQuit = new System.Windows.Forms.Button();
			this._btnContinue = new System.Windows.Forms.Button();
			this._btnBuy = new System.Windows.Forms.Button();
			this._lbBuy = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._lbEnjoy = new System.Windows.Forms.Label();
			this._lbMoreInfo = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this._btnLic = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// _btnQuit
			// 
			this._btnQuit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnQuit.Location = new System.Drawing.Point(432, 400);
			this._btnQuit.Name = "_btnQuit";
			this._btnQuit.Size = new System.Drawing.Size(72, 23);
			this._btnQuit.TabIndex = 1;
			this._btnQuit.Text = "Quit";
			this._btnQuit.Click += new System.EventHandler(this._btnQuit_Click);
			// 
			// _btnContinue
			// 
			this._btnContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnContinue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnContinue.Location = new System.Drawing.Point(296, 400);
			this._btnContinue.Name = "_btnContinue";
			this._btnContinue.Size = new System.Drawing.Size(128, 23);
			this._btnContinue.TabIndex = 2;
			this._btnContinue.Text = "Continue Trial";
			this._btnContinue.Click += new System.EventHandler(this._btnContinue_Click);
			// 
			// _btnBuy
			// 
			this._btnBuy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnBuy.Location = new System.Drawing.Point(88, 168);
			this._btnBuy.Name = "_btnBuy";
			this._btnBuy.TabIndex = 3;
			this._btnBuy.Text = "Buy Now";
			this._btnBuy.Click += new System.EventHandler(this._btnBuy_Click);
			// 
			// _lbBuy
			// 
			this._lbBuy.BackColor = System.Drawing.Color.Transparent;
			this._lbBuy.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbBuy.Location = new System.Drawing.Point(88, 24);
			this._lbBuy.Name = "_lbBuy";
			this._lbBuy.Size = new System.Drawing.Size(408, 32);
			this._lbBuy.TabIndex = 4;
			this._lbBuy.Text = "Buy EasyTimeTracking Pro 2.0.0";
			this._lbBuy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label2.Location = new System.Drawing.Point(88, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(376, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "You have 30 days left to purchase this software";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lbEnjoy
			// 
			this._lbEnjoy.BackColor = System.Drawing.Color.Transparent;
			this._lbEnjoy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbEnjoy.Location = new System.Drawing.Point(88, 104);
			this._lbEnjoy.Name = "_lbEnjoy";
			this._lbEnjoy.Size = new System.Drawing.Size(280, 23);
			this._lbEnjoy.TabIndex = 6;
			this._lbEnjoy.Text = "Enjoying your trial software?";
			this._lbEnjoy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lbMoreInfo
			// 
			this._lbMoreInfo.BackColor = System.Drawing.Color.Transparent;
			this._lbMoreInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbMoreInfo.Location = new System.Drawing.Point(88, 128);
			this._lbMoreInfo.Name = "_lbMoreInfo";
			this._lbMoreInfo.Size = new System.Drawing.Size(136, 23);
			this._lbMoreInfo.TabIndex = 7;
			this._lbMoreInfo.Text = "More information about";
			this._lbMoreInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// linkLabel1
			// 
			this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
			this.linkLabel1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkLabel1.Location = new System.Drawing.Point(224, 128);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(128, 23);
			this.linkLabel1.TabIndex = 8;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "EasyTimeTracking Pro";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// _btnLic
			// 
			this._btnLic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnLic.Location = new System.Drawing.Point(160, 400);
			this._btnLic.Name = "_btnLic";
			this._btnLic.Size = new System.Drawing.Size(128, 23);
			this._btnLic.TabIndex = 9;
			this._btnLic.Text = "Add License file";
			this._btnLic.Click += new System.EventHandler(this._btnLic_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "ALBEZO.config";
			this.openFileDialog1.Filter = "ALBEZO license file|ALBEZO.config";
			// 
			// NagScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(520, 437);
			this.Controls.Add(this._btnLic);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this._lbMoreInfo);
			this.Controls.Add(this._lbEnjoy);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._lbBuy);
			this.Controls.Add(this._btnBuy);
			this.Controls.Add(this._btnContinue);
			this.Controls.Add(this._btnQuit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "NagScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Easy Time Tracking";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.NagScreen_Closing);
			this.Load += new System.EventHandler(this.NagScreen_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void NagScreen_Load(object sender, System.EventArgs e)
		{
			// InstallationDate is read as the trial's end: ten days before it this shows 10, and
			// after it the count goes negative.
			label2.Text = string.Format(GetString("Remain"), SecurityHelper.Licence.InstallationDate.Subtract(DateTime.Today).Days.ToString());

			// The timer is created only on Load, so NagScreen_Closing relies on Load having run
			// before it restarts fadetimer.
			fadetimer = new System.Windows.Forms.Timer();

			fadetimer.Interval = 10;
			fadetimer.Tick += new EventHandler(fadeTimerHandler);
			fadetimer.Start();
			// Starting at 0 makes the first ticks a fade-in from invisible.
			this.Opacity = 0;
			// Continue stays enabled only up to and including that date.
			this._btnContinue.Enabled = DateTime.Today.CompareTo(SecurityHelper.Licence.InstallationDate) <= 0;
		}

		private void fadeTimerHandler(object myObject, EventArgs myEventArgs)
		{
			if (this != null)
			{
				// While fading in, the step is added only below full opacity; while fading out it
				// is added every tick until opacity reaches 0.
				if (_fade > 0)
				{
					if (Opacity < 1)
					{
						this.Opacity += _fade;
					}
				}
				else
				{
					this.Opacity += _fade;
				}
				// Reached only in the fade-out; Close is re-entered with a negative _fade, so
				// NagScreen_Closing lets it through.
				if (Opacity <= 0)
				{
					fadetimer.Stop();
					Close();
				}
				// Form.Opacity clamps to 0..1, so the exact comparison holds once the sum passes
				// 1; at 0.05 per 10 ms tick that takes about 20 ticks.
				if (Opacity == 1)
				{
					fadetimer.Stop();
				}
				Thread.Sleep(1);
			}
		}

		private void NagScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The first non-OK close is cancelled and turned into a fade-out: the step is negated,
			// so the timer later calls Close again with a negative step, and that call goes
			// through. An OK result closes at once.
			if (_fade > 0 && DialogResult != DialogResult.OK)
			{
				_fade = -_fade;
				this.Opacity = 1;
				fadetimer.Start();
				e.Cancel = true;
			}
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(STR_HttpALBEZO);
		}

		private void _btnBuy_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.product.example/order/");
		}

		private void _btnContinue_Click(object sender, System.EventArgs e)
		{
			// An OK result makes NagScreen_Closing skip the fade-out.
			DialogResult = DialogResult.OK;
			Hide();
		}

		private void _btnQuit_Click(object sender, System.EventArgs e)
		{
			// A Cancel result is what makes NagScreen_Closing fade the form out rather than close
			// at once.
			DialogResult = DialogResult.Cancel;
			Hide();
		}

		private void _btnLic_Click(object sender, System.EventArgs e)
		{
			// The filter only accepts files named ALBEZO.config.
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The database path is taken from the gateway's connection string via the
					// OleDb DataSource.
					string connStr = ALBEZO.DataFacade.Gateway.ConnectionString;
					OleDbConnection con = new OleDbConnection(connStr);
					// The licence goes beside the database file; if ALBEZO.config already exists
					// there, the copy throws and the error message is shown.
					string dest = (Path.Combine(Path.GetDirectoryName(con.DataSource), "ALBEZO.config"));
					File.Copy(openFileDialog1.FileName, dest);
					// Only a successful copy reports OK to the caller.
					DialogResult = DialogResult.OK;
					Hide();
				}
				catch
				{
					// Any failure (path, copy, connection string) leaves the form open and shows
					// the localized message.
					MessageBox.Show(GetString("CannotActivate"));
				}
			}
		}

		static string GetString(string name)
		{
			// Strings are looked up under the NagScreen type, so the keys "Buy", "Remain" and
			// "CannotActivate" must exist for it.
			return ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.GetString(typeof(NagScreen), name);
		}
	}
}
