/*
 * A settings page that copies time-tracking and timer preferences from MainSettings and
 * MultiTimerSettings into radio buttons, check boxes and time pickers in LoadSettings, and writes
 * the controls back in SaveSettings, each method then calling its base method. Outside the Pro
 * version, the constructor forces the idle reminder and expand-on-click settings off and hides
 * their panels. Two CheckedChanged handlers keep each time picker enabled only while its check box
 * is ticked. The idle threshold is stored as whole minutes but edited as an HH:mm time of day.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;

namespace ALBEZO.GUI.SettingsPages
{
    /// <summary>
    /// The attributes place the page in the General options group and tie it to the Employee and
    /// User roles and the Pro and Trial versions.
    /// </summary>
    [OptionsPageDescription("General", "Time tracking & timer", "General_TimeTrackingAndTimer"),
        SystemModuleSecurity(Roles.Employee),
        SystemModuleSecurity(Roles.User),
        SystemVersionSecurity(Versions.Pro),
        SystemVersionSecurity(Versions.Trial)
    ]
    public class TimeTrackingAndTimerPage : ALBEZO.GUI.SettingsPages.OptionsPageBase
    {
        private Infragistics.Win.Misc.UltraGroupBox _gbTrackingFormat;
        private System.Windows.Forms.RadioButton _rbtDuration;
        private System.Windows.Forms.RadioButton _rbtFromTo;
        /// <summary>
        /// Default start time picker, usable only while cbDefault is ticked.
        /// </summary>
        private System.Windows.Forms.DateTimePicker _dtmDefStartTime;
        private Infragistics.Win.Misc.UltraGroupBox _gbDefaultTaskstatus;
        private System.Windows.Forms.RadioButton _rbtNonBillable;
        private System.Windows.Forms.RadioButton _rbtBillable;
        private Infragistics.Win.Misc.UltraGroupBox _gbDurationPresent;
        private System.Windows.Forms.RadioButton _rbFractionsOfHour;
        private System.Windows.Forms.RadioButton _rbMinutes;
        private System.Windows.Forms.CheckBox _cbIdleTime;
        /// <summary>
        /// Idle threshold picker; only its hour and minute matter, read together as a count of
        /// minutes.
        /// </summary>
        private System.Windows.Forms.DateTimePicker _dtpRemindIndleTime;
        private System.Windows.Forms.CheckBox cbDefault;
        private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanel;
        private System.Windows.Forms.Panel _panel1;
        private System.Windows.Forms.Panel _panelIdleTime;
        private System.Windows.Forms.Panel _panelDefStartTime;
        private System.Windows.Forms.Panel _panelExpandOnClick;
        private System.Windows.Forms.CheckBox _cbExpandOnClick;
        private System.ComponentModel.IContainer components = null;

        public TimeTrackingAndTimerPage()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // These settings are cleared here, before any load, so LoadSettings shows both boxes
            // unchecked and a later SaveSettings writes false back, while the hidden panels keep
            // the user from changing them.
            if (!SecurityManager.IsProVersion())
            {
                MainSettings.Default.EnableIdleTimeReminder = false;
                _panelIdleTime.Visible = false;
                MultiTimerSettings.Default.ExpandTimerWindowOnClick = false;
                _panelExpandOnClick.Visible = false;
            }
            Hepler.SetFormat(_dtmDefStartTime);
            // The designer sets Time format; a custom HH:mm format shows only hours and minutes,
            // matching the whole-minute value that load and save convert.
            _dtpRemindIndleTime.CustomFormat = "HH:mm";
            _dtpRemindIndleTime.Format = DateTimePickerFormat.Custom;
            //Localize UI 
            Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
        }        

        public override void SaveSettings()
        {
            MainSettings.Default.IsFromTo = _rbtFromTo.Checked;
            MainSettings.Default.IsBillable = _rbtBillable.Checked;
            MainSettings.Default.DefStartTime = _dtmDefStartTime.Value;
            MainSettings.Default.IsDefaultStartNeed = cbDefault.Checked;
            // Any state other than the fractions button being checked saves as TimeSpan.
            MainSettings.Default.DurationMeasure = _rbFractionsOfHour.Checked ? DurationMeasure.Decimal : DurationMeasure.TimeSpan;
            // The date and seconds are dropped, so a picker showing 01:30 saves 90 minutes.
            TimeSpan time = new TimeSpan(_dtpRemindIndleTime.Value.Hour, _dtpRemindIndleTime.Value.Minute, 0);
            MainSettings.Default.RemindIdleTime = Convert.ToInt32(time.TotalMinutes);
            MainSettings.Default.EnableIdleTimeReminder = _cbIdleTime.Checked;
            MultiTimerSettings.Default.ExpandTimerWindowOnClick = _cbExpandOnClick.Checked;

            base.SaveSettings();
        }

        public override void LoadSettings()
        {
            // Both buttons in each pair are set explicitly so the page never keeps a stale choice
            // from the designer defaults.
            _rbtFromTo.Checked = MainSettings.Default.IsFromTo;
            _rbtDuration.Checked = !MainSettings.Default.IsFromTo;
            _dtmDefStartTime.Value = MainSettings.Default.DefStartTime;
            cbDefault.Checked = MainSettings.Default.IsDefaultStartNeed;
            // Set directly because CheckedChanged fires only when the value actually changes, so
            // the handler alone could leave the picker in the wrong state.
            _dtmDefStartTime.Enabled = cbDefault.Checked;
            _rbtBillable.Checked = MainSettings.Default.IsBillable;
            _rbtNonBillable.Checked = !MainSettings.Default.IsBillable;
            _rbMinutes.Checked = MainSettings.Default.DurationMeasure == DurationMeasure.TimeSpan;
            _rbFractionsOfHour.Checked = MainSettings.Default.DurationMeasure == DurationMeasure.Decimal;
            // A stored 90 becomes 1 h 30 min, shown as 01:30 on today's date; only Hours and
            // Minutes are used, so 1500 would show as 01:00.
            TimeSpan time = new TimeSpan(0, MainSettings.Default.RemindIdleTime, 0);
            _dtpRemindIndleTime.Value =
                new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, time.Hours, time.Minutes, 0);

            // The idle picker's enabled state comes only from _cbIdleTime_CheckedChanged, which
            // runs when this value differs from the current one.
            _cbIdleTime.Checked = MainSettings.Default.EnableIdleTimeReminder;
            _cbExpandOnClick.Checked = MultiTimerSettings.Default.ExpandTimerWindowOnClick;

            base.LoadSettings();
        }

        private void cbDefault_CheckedChanged(object sender, System.EventArgs e)
        {
            _dtmDefStartTime.Enabled = cbDefault.Checked;
        }

        private void _cbIdleTime_CheckedChanged(object sender, System.EventArgs e)
        {
            // Reads the state from sender; in InitializeComponent it is wired only to _cbIdleTime.
            _dtpRemindIndleTime.Enabled = ((CheckBox)sender).Checked;
        }

         protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._gbTrackingFormat = new Infragistics.Win.Misc.UltraGroupBox();
            this._rbtDuration = new System.Windows.Forms.RadioButton();
            this._rbtFromTo = new System.Windows.Forms.RadioButton();
            this._dtmDefStartTime = new System.Windows.Forms.DateTimePicker();
            this._gbDefaultTaskstatus = new Infragistics.Win.Misc.UltraGroupBox();
            this._rbtNonBillable = new System.Windows.Forms.RadioButton();
            this._rbtBillable = new System.Windows.Forms.RadioButton();
            this._gbDurationPresent = new Infragistics.Win.Misc.UltraGroupBox();
            this._rbFractionsOfHour = new System.Windows.Forms.RadioButton();
            this._rbMinutes = new System.Windows.Forms.RadioButton();
            this._cbIdleTime = new System.Windows.Forms.CheckBox();
            this._dtpRemindIndleTime = new System.Windows.Forms.DateTimePicker();
            this.cbDefault = new System.Windows.Forms.CheckBox();
            this._flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._panel1 = new System.Windows.Forms.Panel();
            this._panelIdleTime = new System.Windows.Forms.Panel();
            this._panelDefStartTime = new System.Windows.Forms.Panel();
            this._panelExpandOnClick = new System.Windows.Forms.Panel();
            this._cbExpandOnClick = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._gbTrackingFormat)).BeginInit();
            this._gbTrackingFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbDefaultTaskstatus)).BeginInit();
            this._gbDefaultTaskstatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbDurationPresent)).BeginInit();
            this._gbDurationPresent.SuspendLayout();
            this._flowLayoutPanel.SuspendLayout();
            this._panel1.SuspendLayout();
            this._panelIdleTime.SuspendLayout();
            this._panelDefStartTime.SuspendLayout();
            this._panelExpandOnClick.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbTrackingFormat
            // 
            this._gbTrackingFormat.BackColor = System.Drawing.Color.WhiteSmoke;
            this._gbTrackingFormat.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Office2007RibbonGroup;
            this._gbTrackingFormat.Controls.Add(this._rbtDuration);
            this._gbTrackingFormat.Controls.Add(this._rbtFromTo);
            this._gbTrackingFormat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbTrackingFormat.Location = new System.Drawing.Point(3, 4);
            this._gbTrackingFormat.Name = "_gbTrackingFormat";
            this._gbTrackingFormat.Size = new System.Drawing.Size(179, 67);
            this._gbTrackingFormat.SupportThemes = false;
            this._gbTrackingFormat.TabIndex = 1;
            this._gbTrackingFormat.Text = "Time Tracking Format";
            // 
            // _rbtDuration
            // 
            this._rbtDuration.AutoSize = true;
            this._rbtDuration.Location = new System.Drawing.Point(5, 43);
            this._rbtDuration.Name = "_rbtDuration";
            this._rbtDuration.Size = new System.Drawing.Size(66, 17);
            this._rbtDuration.TabIndex = 2;
            this._rbtDuration.Text = "Duration";
            // 
            // _rbtFromTo
            // 
            this._rbtFromTo.AutoSize = true;
            this._rbtFromTo.Location = new System.Drawing.Point(5, 20);
            this._rbtFromTo.Name = "_rbtFromTo";
            this._rbtFromTo.Size = new System.Drawing.Size(85, 17);
            this._rbtFromTo.TabIndex = 1;
            this._rbtFromTo.Text = "From...To...";
            // 
            // _dtmDefStartTime
            // 
            this._dtmDefStartTime.CustomFormat = "HH:mm";
            this._dtmDefStartTime.Enabled = false;
            this._dtmDefStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtmDefStartTime.Location = new System.Drawing.Point(119, 0);
            this._dtmDefStartTime.Name = "_dtmDefStartTime";
            this._dtmDefStartTime.ShowUpDown = true;
            this._dtmDefStartTime.Size = new System.Drawing.Size(65, 20);
            this._dtmDefStartTime.TabIndex = 2;
            this._dtmDefStartTime.Value = new System.DateTime(2006, 7, 18, 10, 0, 0, 0);
            // 
            // _gbDefaultTaskstatus
            // 
            this._gbDefaultTaskstatus.BackColor = System.Drawing.Color.WhiteSmoke;
            this._gbDefaultTaskstatus.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Office2007RibbonGroup;
            this._gbDefaultTaskstatus.Controls.Add(this._rbtNonBillable);
            this._gbDefaultTaskstatus.Controls.Add(this._rbtBillable);
            this._gbDefaultTaskstatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbDefaultTaskstatus.Location = new System.Drawing.Point(198, 4);
            this._gbDefaultTaskstatus.Name = "_gbDefaultTaskstatus";
            this._gbDefaultTaskstatus.Size = new System.Drawing.Size(179, 67);
            this._gbDefaultTaskstatus.SupportThemes = false;
            this._gbDefaultTaskstatus.TabIndex = 2;
            this._gbDefaultTaskstatus.Text = "By default all tasks are";
            // 
            // _rbtNonBillable
            // 
            this._rbtNonBillable.AutoSize = true;
            this._rbtNonBillable.Location = new System.Drawing.Point(8, 43);
            this._rbtNonBillable.Name = "_rbtNonBillable";
            this._rbtNonBillable.Size = new System.Drawing.Size(80, 17);
            this._rbtNonBillable.TabIndex = 2;
            this._rbtNonBillable.Text = "Non-billable";
            // 
            // _rbtBillable
            // 
            this._rbtBillable.AutoSize = true;
            this._rbtBillable.Location = new System.Drawing.Point(8, 20);
            this._rbtBillable.Name = "_rbtBillable";
            this._rbtBillable.Size = new System.Drawing.Size(57, 17);
            this._rbtBillable.TabIndex = 1;
            this._rbtBillable.Text = "Billable";
            // 
            // _gbDurationPresent
            // 
            this._gbDurationPresent.BackColor = System.Drawing.Color.WhiteSmoke;
            this._gbDurationPresent.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Office2007RibbonGroup;
            this._gbDurationPresent.Controls.Add(this._rbFractionsOfHour);
            this._gbDurationPresent.Controls.Add(this._rbMinutes);
            this._gbDurationPresent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbDurationPresent.Location = new System.Drawing.Point(3, 82);
            this._gbDurationPresent.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this._gbDurationPresent.Name = "_gbDurationPresent";
            this._gbDurationPresent.Size = new System.Drawing.Size(374, 67);
            this._gbDurationPresent.SupportThemes = false;
            this._gbDurationPresent.TabIndex = 2;
            this._gbDurationPresent.Text = "Present Duration as";
            // 
            // _rbFractionsOfHour
            // 
            this._rbFractionsOfHour.AutoSize = true;
            this._rbFractionsOfHour.Location = new System.Drawing.Point(8, 43);
            this._rbFractionsOfHour.Name = "_rbFractionsOfHour";
            this._rbFractionsOfHour.Size = new System.Drawing.Size(142, 17);
            this._rbFractionsOfHour.TabIndex = 2;
            this._rbFractionsOfHour.Text = "HH.XX (Decimal fraction)";
            // 
            // _rbMinutes
            // 
            this._rbMinutes.AutoSize = true;
            this._rbMinutes.Checked = true;
            this._rbMinutes.Location = new System.Drawing.Point(8, 20);
            this._rbMinutes.Name = "_rbMinutes";
            this._rbMinutes.Size = new System.Drawing.Size(59, 17);
            this._rbMinutes.TabIndex = 1;
            this._rbMinutes.TabStop = true;
            this._rbMinutes.Text = "HH:MM";
            // 
            // _cbIdleTime
            // 
            this._cbIdleTime.AutoSize = true;
            this._cbIdleTime.Location = new System.Drawing.Point(5, 3);
            this._cbIdleTime.Name = "_cbIdleTime";
            this._cbIdleTime.Size = new System.Drawing.Size(201, 17);
            this._cbIdleTime.TabIndex = 1;
            this._cbIdleTime.Text = "Let me know of idle time if more than:";
            this._cbIdleTime.UseVisualStyleBackColor = true;
            this._cbIdleTime.CheckedChanged += new System.EventHandler(this._cbIdleTime_CheckedChanged);
            // 
            // _dtpRemindIndleTime
            // 
            this._dtpRemindIndleTime.Enabled = false;
            this._dtpRemindIndleTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._dtpRemindIndleTime.Location = new System.Drawing.Point(216, 3);
            this._dtpRemindIndleTime.Name = "_dtpRemindIndleTime";
            this._dtpRemindIndleTime.ShowUpDown = true;
            this._dtpRemindIndleTime.Size = new System.Drawing.Size(55, 20);
            this._dtpRemindIndleTime.TabIndex = 2;
            // 
            // cbDefault
            // 
            this.cbDefault.AutoSize = true;
            this.cbDefault.Location = new System.Drawing.Point(5, 0);
            this.cbDefault.Name = "cbDefault";
            this.cbDefault.Size = new System.Drawing.Size(108, 17);
            this.cbDefault.TabIndex = 1;
            this.cbDefault.Text = "Default start time:";
            this.cbDefault.UseVisualStyleBackColor = true;
            this.cbDefault.CheckedChanged += new System.EventHandler(this.cbDefault_CheckedChanged);
            // 
            // _flowLayoutPanel
            // 
            this._flowLayoutPanel.Controls.Add(this._panel1);
            this._flowLayoutPanel.Controls.Add(this._gbDurationPresent);
            this._flowLayoutPanel.Controls.Add(this._panelIdleTime);
            this._flowLayoutPanel.Controls.Add(this._panelDefStartTime);
            this._flowLayoutPanel.Controls.Add(this._panelExpandOnClick);
            this._flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._flowLayoutPanel.Name = "_flowLayoutPanel";
            this._flowLayoutPanel.Size = new System.Drawing.Size(470, 265);
            this._flowLayoutPanel.TabIndex = 74;
            // 
            // _panel1
            // 
            this._panel1.Controls.Add(this._gbTrackingFormat);
            this._panel1.Controls.Add(this._gbDefaultTaskstatus);
            this._panel1.Location = new System.Drawing.Point(0, 0);
            this._panel1.Margin = new System.Windows.Forms.Padding(0);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(464, 79);
            this._panel1.TabIndex = 1;
            // 
            // _panelIdleTime
            // 
            this._panelIdleTime.Controls.Add(this._cbIdleTime);
            this._panelIdleTime.Controls.Add(this._dtpRemindIndleTime);
            this._panelIdleTime.Location = new System.Drawing.Point(0, 159);
            this._panelIdleTime.Margin = new System.Windows.Forms.Padding(0);
            this._panelIdleTime.Name = "_panelIdleTime";
            this._panelIdleTime.Size = new System.Drawing.Size(467, 28);
            this._panelIdleTime.TabIndex = 5;
            // 
            // _panelDefStartTime
            // 
            this._panelDefStartTime.Controls.Add(this.cbDefault);
            this._panelDefStartTime.Controls.Add(this._dtmDefStartTime);
            this._panelDefStartTime.Location = new System.Drawing.Point(0, 187);
            this._panelDefStartTime.Margin = new System.Windows.Forms.Padding(0);
            this._panelDefStartTime.Name = "_panelDefStartTime";
            this._panelDefStartTime.Size = new System.Drawing.Size(464, 21);
            this._panelDefStartTime.TabIndex = 6;
            // 
            // _panelExpandOnClick
            // 
            this._panelExpandOnClick.Controls.Add(this._cbExpandOnClick);
            this._panelExpandOnClick.Location = new System.Drawing.Point(0, 128);
            this._panelExpandOnClick.Margin = new System.Windows.Forms.Padding(0);
            this._panelExpandOnClick.Name = "_panelExpandOnClick";
            this._panelExpandOnClick.Size = new System.Drawing.Size(467, 28);
            this._panelExpandOnClick.TabIndex = 7;
            // 
            // _cbExpandOnClick
            // 
            this._cbExpandOnClick.AutoSize = true;
            this._cbExpandOnClick.Location = new System.Drawing.Point(5, 3);
            this._cbExpandOnClick.Name = "_cbExpandOnClick";
            this._cbExpandOnClick.Size = new System.Drawing.Size(201, 17);
            this._cbExpandOnClick.TabIndex = 1;
            this._cbExpandOnClick.Text = "Expand timer window on a click";
            this._cbExpandOnClick.UseVisualStyleBackColor = true;
            // 
            // TimeTrackingAndTimerPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this._flowLayoutPanel);
            this.Name = "TimeTrackingAndTimerPage";
            this.Size = new System.Drawing.Size(470, 265);
            ((System.ComponentModel.ISupportInitialize)(this._gbTrackingFormat)).EndInit();
            this._gbTrackingFormat.ResumeLayout(false);
            this._gbTrackingFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbDefaultTaskstatus)).EndInit();
            this._gbDefaultTaskstatus.ResumeLayout(false);
            this._gbDefaultTaskstatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbDurationPresent)).EndInit();
            this._gbDurationPresent.ResumeLayout(false);
            this._gbDurationPresent.PerformLayout();
            this._flowLayoutPanel.ResumeLayout(false);
            this._panel1.ResumeLayout(false);
            this._panelIdleTime.ResumeLayout(false);
            this._panelIdleTime.PerformLayout();
            this._panelDefStartTime.ResumeLayout(false);
            this._panelDefStartTime.PerformLayout();
            this._panelExpandOnClick.ResumeLayout(false);
            this._panelExpandOnClick.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
