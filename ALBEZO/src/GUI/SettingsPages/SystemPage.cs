/*
 * Loads the page's four MainSettings values into its controls when shown, and on OK writes them
 * back and saves all settings through the base class. SaveSettings first compares the
 * single-instance box with the stored value, which sets the restart flag the dialog reads
 * afterwards. The wizard button runs a command found by name through GUIHelper.Manager.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Properties;
using ALBEZO.Localization;

namespace ALBEZO.GUI.SettingsPages
{
    /// <summary>
    /// Options page for the program's own settings that no other page edits (one running copy,
    /// hiding when minimized, first day of the week, completed items shown) and the setup wizard.
    /// Open to every role and edition, so the dialog always has a page.
    /// </summary>
    [OptionsPageDescription("General", "System", "General_System")]
    public class SystemPage : OptionsPageBase
    {
        private CheckBox _cbSingleInstance;
        private CheckBox _cbHideThenMinimazed;
        private CheckBox _cbCompletedShown;
        private Label _lbDayOfWeekStart;
        private ComboBox _cmbDayOfWeekStart;
        private Button _btnConfigurationWizard;
        private bool _singleInstanceChanged = false;

        public SystemPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the controls it translates already exist.
            GlobalizatorRegisrty.Globalizator.Translate(this);
        }

        /// <summary>
        /// The single-instance check runs at start, so a change takes effect after a restart.
        /// </summary>
        public override bool NeedApplicationRestart
        {
            get { return _singleInstanceChanged; }
        }

        public override void LoadSettings()
        {
            _cbSingleInstance.Checked = MainSettings.Default.SingleInstance;
            _cbHideThenMinimazed.Checked = MainSettings.Default.IsHideThenMinimazed;
            _cbCompletedShown.Checked = MainSettings.Default.IsCompletedShown;
            // The list holds only Sunday and Monday as boxed DayOfWeek values, so the stored day
            // is matched against those two.
            _cmbDayOfWeekStart.SelectedItem = MainSettings.Default.DayOfWeekStart;
            base.LoadSettings();
        }

        public override void SaveSettings()
        {
            // Must come before the next line overwrites the stored value, or the two would always
            // be equal: stored true and box unchecked gives true.
            _singleInstanceChanged = MainSettings.Default.SingleInstance != _cbSingleInstance.Checked;
            MainSettings.Default.SingleInstance = _cbSingleInstance.Checked;
            MainSettings.Default.IsHideThenMinimazed = _cbHideThenMinimazed.Checked;
            MainSettings.Default.IsCompletedShown = _cbCompletedShown.Checked;
            // Items are boxed DayOfWeek values, so the selection casts straight back.
            MainSettings.Default.DayOfWeekStart = (DayOfWeek)_cmbDayOfWeekStart.SelectedItem;
            // Called last so the saved settings include the values written above.
            base.SaveSettings();
        }

        private void _btnConfigurationWizard_Click(object sender, EventArgs e)
        {
            GUIHelper.Manager.Commands[Actions.RunConfigurationWizard.ToString()].Execute();
        }

        private void InitializeComponent()
        {
            this._cbSingleInstance = new System.Windows.Forms.CheckBox();
            this._cbHideThenMinimazed = new System.Windows.Forms.CheckBox();
            this._cbCompletedShown = new System.Windows.Forms.CheckBox();
            this._lbDayOfWeekStart = new System.Windows.Forms.Label();
            this._cmbDayOfWeekStart = new System.Windows.Forms.ComboBox();
            this._btnConfigurationWizard = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _cbSingleInstance
            // 
            this._cbSingleInstance.AutoSize = true;
            this._cbSingleInstance.Location = new System.Drawing.Point(8, 8);
            this._cbSingleInstance.Name = "_cbSingleInstance";
            this._cbSingleInstance.TabIndex = 1;
            this._cbSingleInstance.Text = "Allow only one running copy of the program";
            // 
            // _cbHideThenMinimazed
            // 
            this._cbHideThenMinimazed.AutoSize = true;
            this._cbHideThenMinimazed.Location = new System.Drawing.Point(8, 32);
            this._cbHideThenMinimazed.Name = "_cbHideThenMinimazed";
            this._cbHideThenMinimazed.TabIndex = 2;
            this._cbHideThenMinimazed.Text = "Hide the main window when minimized";
            // 
            // _cbCompletedShown
            // 
            this._cbCompletedShown.AutoSize = true;
            this._cbCompletedShown.Location = new System.Drawing.Point(8, 56);
            this._cbCompletedShown.Name = "_cbCompletedShown";
            this._cbCompletedShown.TabIndex = 3;
            this._cbCompletedShown.Text = "Show completed projects and tasks";
            // 
            // _lbDayOfWeekStart
            // 
            this._lbDayOfWeekStart.AutoSize = true;
            this._lbDayOfWeekStart.Location = new System.Drawing.Point(8, 87);
            this._lbDayOfWeekStart.Name = "_lbDayOfWeekStart";
            this._lbDayOfWeekStart.TabIndex = 4;
            this._lbDayOfWeekStart.Text = "First day of the week:";
            // 
            // _cmbDayOfWeekStart
            // 
            this._cmbDayOfWeekStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbDayOfWeekStart.Items.AddRange(new object[] { DayOfWeek.Sunday, DayOfWeek.Monday });
            this._cmbDayOfWeekStart.Location = new System.Drawing.Point(140, 84);
            this._cmbDayOfWeekStart.Name = "_cmbDayOfWeekStart";
            this._cmbDayOfWeekStart.Size = new System.Drawing.Size(100, 21);
            this._cmbDayOfWeekStart.TabIndex = 5;
            // 
            // _btnConfigurationWizard
            // 
            this._btnConfigurationWizard.Location = new System.Drawing.Point(8, 120);
            this._btnConfigurationWizard.Name = "_btnConfigurationWizard";
            this._btnConfigurationWizard.Size = new System.Drawing.Size(120, 23);
            this._btnConfigurationWizard.TabIndex = 6;
            this._btnConfigurationWizard.Text = "Setup Wizard...";
            this._btnConfigurationWizard.Click += new System.EventHandler(this._btnConfigurationWizard_Click);
            // 
            // SystemPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this._cbSingleInstance);
            this.Controls.Add(this._cbHideThenMinimazed);
            this.Controls.Add(this._cbCompletedShown);
            this.Controls.Add(this._lbDayOfWeekStart);
            this.Controls.Add(this._cmbDayOfWeekStart);
            this.Controls.Add(this._btnConfigurationWizard);
            this.Name = "SystemPage";
            this.Size = new System.Drawing.Size(450, 265);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
