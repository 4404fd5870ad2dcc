/*
 * Shows and edits the shared application settings: time tracking format, default billable status
 * and the day the work week starts. Load translates the page, fills the week-start list with two
 * localized day names and selects the stored day. SetSize docks the page and checks the radio
 * buttons that match the settings. Each radio handler writes one flag into
 * Config.Instance.MainSettings, and the list handler writes the week start and saves the
 * configuration. The host works the page through IMainPage: PageName, Show and Hide.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ALBEZO.Localization;
using ALBEZO.Common;
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Xml.Serialization;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Summary description for SettingsPage.
	/// </summary>
	public class SettingsPage : System.Windows.Forms.UserControl, IMainPage
	{
		/// <summary>
		/// After Load it holds two items, Sunday at index 0 and Monday at index 1, and the handlers
		/// read the index as a DayOfWeek value.
		/// </summary>
		private System.Windows.Forms.ComboBox _cboWeekStatrs;
        /// <summary>
        /// Docked to fill and added to Controls last, so it sits behind the other controls as a
        /// bordered background.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// _rbtDuration and _rbtFromTo share _gbTrackingFormat, so checking one clears the other;
        /// together they stand for Settings.IsFromTo.
        /// </summary>
        private System.Windows.Forms.RadioButton _rbtDuration;
        private System.Windows.Forms.RadioButton _rbtFromTo;
        /// <summary>
        /// _rbtNonBillable and _rbtBillable share _gbDefaultTaskstatus in the same way and stand
        /// for Settings.IsBillable.
        /// </summary>
        private System.Windows.Forms.RadioButton _rbtNonBillable;
        private System.Windows.Forms.RadioButton _rbtBillable;
        private Infragistics.Win.Misc.UltraGroupBox _gbTrackingFormat;
        private Infragistics.Win.Misc.UltraGroupBox _gbDefaultTaskstatus;
        private System.Windows.Forms.Label _lblStartWeekDay;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		#region Constructor...Dispose

		/// <summary>
		/// Only builds the controls; no values are shown until Load fills the list and SetSize
		/// checks the radio buttons.
		/// </summary>
		public SettingsPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Layout is suspended so that docking, z-order and radio updates do not each start a
		/// separate layout pass.
		/// </summary>
		public void SetSize()
		{
            base.SuspendLayout();
            Dock = DockStyle.Fill;
            BringToFront();
            // Until this runs neither button of a pair is checked, so the page shows no tracking
            // format or billable choice.
            UpdateButtonsChecked();
            // With false, the pending layout is not forced here and runs on the next layout pass.
            base.ResumeLayout( false ); 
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

		#endregion		

		# region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._lblStartWeekDay = new System.Windows.Forms.Label();
            this._cboWeekStatrs = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._gbTrackingFormat = new Infragistics.Win.Misc.UltraGroupBox();
            this._rbtDuration = new System.Windows.Forms.RadioButton();
            this._rbtFromTo = new System.Windows.Forms.RadioButton();
            this._gbDefaultTaskstatus = new Infragistics.Win.Misc.UltraGroupBox();
            this._rbtNonBillable = new System.Windows.Forms.RadioButton();
            this._rbtBillable = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this._gbTrackingFormat)).BeginInit();
            this._gbTrackingFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbDefaultTaskstatus)).BeginInit();
            this._gbDefaultTaskstatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblStartWeekDay
            // 
            this._lblStartWeekDay.AutoSize = true;
            this._lblStartWeekDay.Location = new System.Drawing.Point(16, 152);
            this._lblStartWeekDay.Name = "_lblStartWeekDay";
            this._lblStartWeekDay.Size = new System.Drawing.Size(107, 17);
            this._lblStartWeekDay.TabIndex = 2;
            this._lblStartWeekDay.Text = "Work week starts on";
            // 
            // _cboWeekStatrs
            // 
            this._cboWeekStatrs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboWeekStatrs.Location = new System.Drawing.Point(16, 176);
            this._cboWeekStatrs.Name = "_cboWeekStatrs";
            this._cboWeekStatrs.Size = new System.Drawing.Size(112, 21);
            this._cboWeekStatrs.TabIndex = 3;
            this._cboWeekStatrs.SelectedValueChanged += new System.EventHandler(this._cboWeekStatrs_SelectedValueChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(440, 312);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // _gbTrackingFormat
            // 
            this._gbTrackingFormat.Controls.Add(this._rbtDuration);
            this._gbTrackingFormat.Controls.Add(this._rbtFromTo);
            this._gbTrackingFormat.Location = new System.Drawing.Point(16, 16);
            this._gbTrackingFormat.Name = "_gbTrackingFormat";
            this._gbTrackingFormat.Size = new System.Drawing.Size(192, 104);
            this._gbTrackingFormat.SupportThemes = false;
            this._gbTrackingFormat.TabIndex = 5;
            this._gbTrackingFormat.Text = "Time Tracking Format";
            // 
            // _rbtDuration
            // 
            this._rbtDuration.Location = new System.Drawing.Point(16, 64);
            this._rbtDuration.Name = "_rbtDuration";
            this._rbtDuration.Size = new System.Drawing.Size(160, 24);
            this._rbtDuration.TabIndex = 3;
            this._rbtDuration.Text = "Duration";
            this._rbtDuration.CheckedChanged += new System.EventHandler(this._rbtDuration_CheckedChanged);
            // 
            // _rbtFromTo
            // 
            this._rbtFromTo.Location = new System.Drawing.Point(16, 32);
            this._rbtFromTo.Name = "_rbtFromTo";
            this._rbtFromTo.Size = new System.Drawing.Size(160, 16);
            this._rbtFromTo.TabIndex = 2;
            this._rbtFromTo.Text = "From...To...";
            this._rbtFromTo.CheckedChanged += new System.EventHandler(this._rbtFromTo_CheckedChanged);
            // 
            // _gbDefaultTaskstatus
            // 
            this._gbDefaultTaskstatus.Controls.Add(this._rbtNonBillable);
            this._gbDefaultTaskstatus.Controls.Add(this._rbtBillable);
            this._gbDefaultTaskstatus.Location = new System.Drawing.Point(232, 16);
            this._gbDefaultTaskstatus.Name = "_gbDefaultTaskstatus";
            this._gbDefaultTaskstatus.Size = new System.Drawing.Size(192, 104);
            this._gbDefaultTaskstatus.SupportThemes = false;
            this._gbDefaultTaskstatus.TabIndex = 6;
            this._gbDefaultTaskstatus.Text = "By default all tasks are";
            // 
            // _rbtNonBillable
            // 
            this._rbtNonBillable.Location = new System.Drawing.Point(16, 60);
            this._rbtNonBillable.Name = "_rbtNonBillable";
            this._rbtNonBillable.Size = new System.Drawing.Size(160, 24);
            this._rbtNonBillable.TabIndex = 3;
            this._rbtNonBillable.Text = "Non-billable";
            this._rbtNonBillable.CheckedChanged += new System.EventHandler(this._rbtNonBillable_CheckedChanged);
            // 
            // _rbtBillable
            // 
            this._rbtBillable.Location = new System.Drawing.Point(16, 28);
            this._rbtBillable.Name = "_rbtBillable";
            this._rbtBillable.Size = new System.Drawing.Size(160, 24);
            this._rbtBillable.TabIndex = 2;
            this._rbtBillable.Text = "Billable";
            this._rbtBillable.CheckedChanged += new System.EventHandler(this._rbtBillable_CheckedChanged);
            // 
            // SettingsPage
            // 
            this.BackColor = System.Drawing.Color.Beige;
            this.Controls.Add(this._gbDefaultTaskstatus);
            this.Controls.Add(this._gbTrackingFormat);
            this.Controls.Add(this._cboWeekStatrs);
            this.Controls.Add(this._lblStartWeekDay);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "SettingsPage";
            this.Size = new System.Drawing.Size(440, 312);
            this.Load += new System.EventHandler(this.SettingsPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this._gbTrackingFormat)).EndInit();
            this._gbTrackingFormat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gbDefaultTaskstatus)).EndInit();
            this._gbDefaultTaskstatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Implementation of IMainPage
        public string PageName
        {
            // A fixed string, set in code rather than by the designer.
            get { return "Settings Page"; }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Reads and writes go to the shared Config instance, so every page sees the same settings
        /// object.
        /// </summary>
        private ALBEZO.Common.MainSettings Settings
        {
            get { return Config.Instance.MainSettings; }
            set { Config.Instance.MainSettings = value; }
        }

        #endregion

        #region Utilities
        /// <summary>
        /// Setting Checked raises the CheckedChanged handlers, which write the same values back
        /// into Settings.
        /// </summary>
        public  void UpdateButtonsChecked()
        {
            // Setting Checked to a value it already has raises no CheckedChanged, so a button that
            // is already checked writes nothing back.
            if (Settings.IsFromTo)
                _rbtFromTo.Checked = true;
            else
                if (!Settings.IsFromTo)
                _rbtDuration.Checked = true;

            if (Settings.IsBillable)
                _rbtBillable.Checked = true;
            else
                if (!Settings.IsBillable)
                _rbtNonBillable.Checked = true;

        }
        #endregion

        #region Event Handlers

        #region From...To
        /// <summary>
        /// CheckedChanged fires both when the button is checked and when it is unchecked. This
        /// handler writes true in both cases.
        /// </summary>
        private void _rbtFromTo_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.IsFromTo = true;
        }
        #endregion

        #region Duration
        private void _rbtDuration_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.IsFromTo = false;
        }
        #endregion

        #region Billable
        private void _rbtBillable_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.IsBillable = true;
        }
        #endregion

        #region Non-billable
        private void _rbtNonBillable_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.IsBillable = false;
        }
        #endregion

        private void SettingsPage_Load(object sender, System.EventArgs e)
        {
            // Runs before the list is filled, so the week-start items get their text only from the
            // GetString calls below.
            GlobalizatorRegisrty.Globalizator.Translate( this );

            // Clearing first keeps the list at exactly two items, which the index-to-DayOfWeek
            // mapping depends on.
            _cboWeekStatrs.Items.Clear();
            _cboWeekStatrs.Items.Add( GetString( "DaySunday" ) );
            _cboWeekStatrs.Items.Add( GetString( "DayMonday" ) );

            DayOfWeek dow = Settings.DayOfWeekStart;
            // Items are in DayOfWeek order (Sunday, Monday), so the enum value is the index; any
            // other day selects nothing.
            int n = ( dow == DayOfWeek.Sunday || dow == DayOfWeek.Monday ) ? (int) dow : -1;
            // Setting SelectedIndex raises SelectedValueChanged, so loading the page also writes
            // and saves the week start.
            _cboWeekStatrs.SelectedIndex = n;

        }

        private string GetString( string name )
        {
            // The page itself is passed with the key, together with the name of the string to look
            // up.
            return GlobalizatorRegisrty.Globalizator.GetString( this, name );
        }

        private void _cboWeekStatrs_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Items are added in DayOfWeek order (Sunday, Monday), so the index is the enum value.
            Config.Instance.MainSettings.DayOfWeekStart = (DayOfWeek) _cboWeekStatrs.SelectedIndex;
            // Only the week start is saved straight away. The radio button handlers change
            // Settings in memory and never call Save.
            Config.Instance.Save();
        }
        #endregion

        #region IMainPage implementation
        void IMainPage.Hide() 
        { 
            // Inside an explicit interface implementation, this.Hide() binds to the control's own
            // public Hide, not back to IMainPage.Hide, so there is no recursion.
            this.Hide();
        }

        void IMainPage.Show() 
        { 
            // Calls the control's own Show in the same way as Hide above.
            this.Show(); 
        }
        #endregion
    }
}
