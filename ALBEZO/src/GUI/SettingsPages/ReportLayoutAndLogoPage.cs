/*
 * Moves report layout values between ReportSettings.Default and the page's controls: text boxes
 * for the header, footer and logo path, three three-button alignment groups, and a two-entry combo
 * for where the logo goes. LoadSettings writes the stored strings into the controls, and
 * SaveSettings reads them back. Both directions use the same lowercase tokens "left", "center",
 * "right", "header" and "footer", so the two methods must change together. The browse button only
 * fills the path text box; nothing is stored until SaveSettings runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Localization;

namespace ALBEZO.GUI.SettingsPages
{
    /// <summary>
    /// Options page for the report header and footer text and alignment, plus the logo file,
    /// alignment and position, all kept in ReportSettings.Default as strings.
    /// </summary>
    [OptionsPageDescription("Reports", "Layout & logo", "ReportCustomization_LayoutLogo")]
    [SystemModuleSecurity(Roles.Administrator)]
    [SystemModuleSecurity(Roles.Manager)]
    [SystemVersionSecurity(Versions.Professional)]
    public class ReportLayoutAndLogoPage : OptionsPageBase
    {
        private System.Windows.Forms.GroupBox _grHeader;
        /// <summary>
        /// The header alignment buttons all sit inside _grHeader, which makes them one mutually
        /// exclusive group.
        /// </summary>
        private System.Windows.Forms.RadioButton _rbHARight;
        private System.Windows.Forms.RadioButton _rbHACenter;
        private System.Windows.Forms.RadioButton _rbHALeft;
        private System.Windows.Forms.Label _lbHeader;
        private System.Windows.Forms.TextBox _tbHeader;
        private System.Windows.Forms.GroupBox _grLogoAlign;
        /// <summary>
        /// The logo alignment buttons sit inside _grLogoAlign, apart from the header and footer
        /// groups.
        /// </summary>
        private System.Windows.Forms.RadioButton _rbLARight;
        private System.Windows.Forms.RadioButton _rbLACenter;
        private System.Windows.Forms.RadioButton _rbLALeft;
        /// <summary>
        /// Logo placement. Its DropDownList style limits the choice to the two listed entries,
        /// Header then Footer.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label _lbLogoPosition;

        private System.Windows.Forms.GroupBox _grFooter;
        /// <summary>
        /// The footer alignment buttons sit inside _grFooter and form their own exclusive group.
        /// </summary>
        private System.Windows.Forms.RadioButton _rbFARight;
        private System.Windows.Forms.RadioButton _rbFACenter;
        private System.Windows.Forms.RadioButton _rbFALeft;
        private System.Windows.Forms.Label _lbPath;
        private System.Windows.Forms.Label _lbFooter;
        private System.Windows.Forms.Button _btnSelect;
        private System.Windows.Forms.TextBox _tbPath;
        private System.Windows.Forms.TextBox _tbFooter;
        /// <summary>
        /// The filter is "All files|*.*", so the dialog accepts any file type for the logo path.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.IContainer components = null;
        public ReportLayoutAndLogoPage()
        {
            InitializeComponent();
            GlobalizatorRegisrty.Globalizator.Translate(this);
        }
        public override void LoadSettings()
        {
            // The text boxes take the stored strings as they are, replacing the footer text set in
            // the designer.
            _tbHeader.Text = ReportSettings.Default.Header;
            _tbFooter.Text = ReportSettings.Default.Footer;
            _tbPath.Text = ReportSettings.Default.LogoPath;
            // Checking a radio button unchecks its siblings, but a stored value that matches no
            // case unchecks nothing. Clearing first makes such a value show an empty group instead
            // of the previous load's choice.
            ClearAllStates();
            // A null or unknown HeaderAlign matches no case and leaves the header group with
            // nothing checked.
            switch (ReportSettings.Default.HeaderAlign)
            {
                // Only the exact lowercase values "left", "center" and "right" select a button,
                // and SaveSettings writes back the same strings.
                case "left":
                    _rbHALeft.Checked = true;
                    break;
                case "center":
                    _rbHACenter.Checked = true;
                    break;
                case "right":
                    _rbHARight.Checked = true;
                    break;
            }

            // The footer group uses the same string-to-button mapping as the header group.
            switch (ReportSettings.Default.FooterAlign)
            {
                case "left":
                    _rbFALeft.Checked = true;
                    break;
                case "center":
                    _rbFACenter.Checked = true;
                    break;
                case "right":
                    _rbFARight.Checked = true;
                    break;
            }

            // The logo group uses the same mapping again.
            switch (ReportSettings.Default.LogoAlign)
            {
                case "left":
                    _rbLALeft.Checked = true;
                    break;
                case "center":
                    _rbLACenter.Checked = true;
                    break;
                case "right":
                    _rbLARight.Checked = true;
                    break;
            }
            // Any value other than "header" selects index 1, the Footer entry, so the combo items
            // must stay in the order Header, Footer.
            if (ReportSettings.Default.LogoPlace.Equals("header"))
            {
                // Index 0 is the "Header" entry.
                comboBox1.SelectedIndex = 0;
            }
            else
            {
                comboBox1.SelectedIndex = 1;
            }
            
                
            // The base call runs only after every control has been filled.
            base.LoadSettings();
        }
        public override void SaveSettings()
        {
            // All three texts are stored exactly as entered, so an empty logo path is saved as an
            // empty string.
            ReportSettings.Default.Header = _tbHeader.Text;
            ReportSettings.Default.Footer = _tbFooter.Text;
            ReportSettings.Default.LogoPath = _tbPath.Text;

            // When no button in a group is checked, none of the branches run and the stored
            // alignment keeps its earlier value.
            if (_rbHALeft.Checked)
            {
                ReportSettings.Default.HeaderAlign = "left";
            }
            else if (_rbHACenter.Checked)
            {
                ReportSettings.Default.HeaderAlign = "center";
            }
            else if (_rbHARight.Checked)
            {
                ReportSettings.Default.HeaderAlign = "right";
            }

            // The footer chain mirrors the header chain. Only one branch can match, because the
            // group box keeps at most one button checked.
            if (_rbFALeft.Checked)
            {
                ReportSettings.Default.FooterAlign = "left";
            }
            else if (_rbFACenter.Checked)
            {
                ReportSettings.Default.FooterAlign = "center";
            }
            else if (_rbFARight.Checked)
            {
                ReportSettings.Default.FooterAlign = "right";
            }
            // The logo chain follows the same pattern.
            if (_rbLALeft.Checked)
            {
                ReportSettings.Default.LogoAlign = "left";
            }
            else if (_rbLACenter.Checked)
            {
                ReportSettings.Default.LogoAlign = "center";
            }
            else if (_rbLARight.Checked)
            {
                ReportSettings.Default.LogoAlign = "right";
            }
            // Any index other than 0 is saved as "footer".
            if (comboBox1.SelectedIndex == 0)
            {
                ReportSettings.Default.LogoPlace = "header";
            }
            else
            {
                ReportSettings.Default.LogoPlace = "footer";
            }
            // The base save runs after every value has been written to ReportSettings.Default.
            base.SaveSettings();
        }
        /// <summary>
        /// Resets all nine alignment buttons: header, footer and logo.
        /// </summary>
        private void ClearAllStates()
        {
            // Unchecking a radio button does not check any of its siblings. After this method,
            // every group is empty until a switch in LoadSettings selects a button.
            this._rbFACenter.Checked = false;
            this._rbFALeft.Checked = false;
            this._rbFARight.Checked = false;

            this._rbHACenter.Checked = false;
            this._rbHALeft.Checked = false;
            this._rbHARight.Checked = false;

            this._rbLACenter.Checked = false;
            this._rbLALeft.Checked = false;
            this._rbLARight.Checked = false;
        }
        /// <summary>
        /// Looks up a localized string by key, scoped to the ReportLayoutAndLogoPage type.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ReportLayoutAndLogoPage), name);
        }
        /// <summary>
        /// The chosen file name goes only into _tbPath; it becomes LogoPath when SaveSettings next
        /// runs.
        /// </summary>
        private void _btnSelect_Click(object sender, System.EventArgs e)
        {
            // On cancel the path text stays as it was.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                _tbPath.Text = openFileDialog1.FileName;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call; base.Dispose
            // runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this._grHeader = new System.Windows.Forms.GroupBox();
            this._rbHARight = new System.Windows.Forms.RadioButton();
            this._rbHACenter = new System.Windows.Forms.RadioButton();
            this._rbHALeft = new System.Windows.Forms.RadioButton();
            this._lbHeader = new System.Windows.Forms.Label();
            this._tbHeader = new System.Windows.Forms.TextBox();
            this._grLogoAlign = new System.Windows.Forms.GroupBox();
            this._rbLARight = new System.Windows.Forms.RadioButton();
            this._rbLACenter = new System.Windows.Forms.RadioButton();
            this._rbLALeft = new System.Windows.Forms.RadioButton();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this._lbLogoPosition = new System.Windows.Forms.Label();
            this._grFooter = new System.Windows.Forms.GroupBox();
            this._rbFARight = new System.Windows.Forms.RadioButton();
            this._rbFACenter = new System.Windows.Forms.RadioButton();
            this._rbFALeft = new System.Windows.Forms.RadioButton();
            this._lbPath = new System.Windows.Forms.Label();
            this._lbFooter = new System.Windows.Forms.Label();
            this._btnSelect = new System.Windows.Forms.Button();
            this._tbPath = new System.Windows.Forms.TextBox();
            this._tbFooter = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this._grHeader.SuspendLayout();
            this._grLogoAlign.SuspendLayout();
            this._grFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // _grHeader
            // 
            this._grHeader.Controls.Add(this._rbHARight);
            this._grHeader.Controls.Add(this._rbHACenter);
            this._grHeader.Controls.Add(this._rbHALeft);
            this._grHeader.Location = new System.Drawing.Point(347, 22);
            this._grHeader.Name = "_grHeader";
            this._grHeader.Size = new System.Drawing.Size(87, 86);
            this._grHeader.TabIndex = 2;
            this._grHeader.TabStop = false;
            this._grHeader.Text = "Align";
            // 
            // _rbHARight
            // 
            this._rbHARight.AutoSize = true;
            this._rbHARight.Location = new System.Drawing.Point(8, 62);
            this._rbHARight.Name = "_rbHARight";
            this._rbHARight.Size = new System.Drawing.Size(50, 17);
            this._rbHARight.TabIndex = 3;
            this._rbHARight.Text = "Right";
            // 
            // _rbHACenter
            // 
            this._rbHACenter.AutoSize = true;
            this._rbHACenter.Location = new System.Drawing.Point(8, 39);
            this._rbHACenter.Name = "_rbHACenter";
            this._rbHACenter.Size = new System.Drawing.Size(56, 17);
            this._rbHACenter.TabIndex = 2;
            this._rbHACenter.Text = "Center";
            // 
            // _rbHALeft
            // 
            this._rbHALeft.AutoSize = true;
            this._rbHALeft.Location = new System.Drawing.Point(8, 16);
            this._rbHALeft.Name = "_rbHALeft";
            this._rbHALeft.Size = new System.Drawing.Size(43, 17);
            this._rbHALeft.TabIndex = 1;
            this._rbHALeft.Text = "Left";
            // 
            // _lbHeader
            // 
            this._lbHeader.Location = new System.Drawing.Point(3, 4);
            this._lbHeader.Name = "_lbHeader";
            this._lbHeader.Size = new System.Drawing.Size(320, 16);
            this._lbHeader.TabIndex = 6;
            this._lbHeader.Text = "Header";
            this._lbHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbHeader
            // 
            this._tbHeader.AcceptsReturn = true;
            this._tbHeader.Location = new System.Drawing.Point(3, 28);
            this._tbHeader.Multiline = true;
            this._tbHeader.Name = "_tbHeader";
            this._tbHeader.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._tbHeader.Size = new System.Drawing.Size(328, 80);
            this._tbHeader.TabIndex = 1;
            // 
            // _grLogoAlign
            // 
            this._grLogoAlign.Controls.Add(this._rbLARight);
            this._grLogoAlign.Controls.Add(this._rbLACenter);
            this._grLogoAlign.Controls.Add(this._rbLALeft);
            this._grLogoAlign.Location = new System.Drawing.Point(347, 250);
            this._grLogoAlign.Name = "_grLogoAlign";
            this._grLogoAlign.Size = new System.Drawing.Size(87, 85);
            this._grLogoAlign.TabIndex = 21;
            this._grLogoAlign.TabStop = false;
            this._grLogoAlign.Text = "Align";
            // 
            // _rbLARight
            // 
            this._rbLARight.AutoSize = true;
            this._rbLARight.Location = new System.Drawing.Point(8, 64);
            this._rbLARight.Name = "_rbLARight";
            this._rbLARight.Size = new System.Drawing.Size(50, 17);
            this._rbLARight.TabIndex = 3;
            this._rbLARight.Text = "Right";
            // 
            // _rbLACenter
            // 
            this._rbLACenter.AutoSize = true;
            this._rbLACenter.Location = new System.Drawing.Point(8, 40);
            this._rbLACenter.Name = "_rbLACenter";
            this._rbLACenter.Size = new System.Drawing.Size(56, 17);
            this._rbLACenter.TabIndex = 2;
            this._rbLACenter.Text = "Center";
            // 
            // _rbLALeft
            // 
            this._rbLALeft.AutoSize = true;
            this._rbLALeft.Location = new System.Drawing.Point(8, 16);
            this._rbLALeft.Name = "_rbLALeft";
            this._rbLALeft.Size = new System.Drawing.Size(43, 17);
            this._rbLALeft.TabIndex = 1;
            this._rbLALeft.Text = "Left";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
            "Header",
            "Footer"});
            this.comboBox1.Location = new System.Drawing.Point(97, 287);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 7;
            // 
            // _lbLogoPosition
            // 
            this._lbLogoPosition.AutoSize = true;
            this._lbLogoPosition.Location = new System.Drawing.Point(3, 290);
            this._lbLogoPosition.Name = "_lbLogoPosition";
            this._lbLogoPosition.Size = new System.Drawing.Size(70, 13);
            this._lbLogoPosition.TabIndex = 22;
            this._lbLogoPosition.Text = "Logo position";
            this._lbLogoPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _grFooter
            // 
            this._grFooter.Controls.Add(this._rbFARight);
            this._grFooter.Controls.Add(this._rbFACenter);
            this._grFooter.Controls.Add(this._rbFALeft);
            this._grFooter.Location = new System.Drawing.Point(347, 132);
            this._grFooter.Name = "_grFooter";
            this._grFooter.Size = new System.Drawing.Size(87, 86);
            this._grFooter.TabIndex = 4;
            this._grFooter.TabStop = false;
            this._grFooter.Text = "Align";
            // 
            // _rbFARight
            // 
            this._rbFARight.AutoSize = true;
            this._rbFARight.Location = new System.Drawing.Point(8, 62);
            this._rbFARight.Name = "_rbFARight";
            this._rbFARight.Size = new System.Drawing.Size(50, 17);
            this._rbFARight.TabIndex = 3;
            this._rbFARight.Text = "Right";
            // 
            // _rbFACenter
            // 
            this._rbFACenter.AutoSize = true;
            this._rbFACenter.Location = new System.Drawing.Point(8, 39);
            this._rbFACenter.Name = "_rbFACenter";
            this._rbFACenter.Size = new System.Drawing.Size(56, 17);
            this._rbFACenter.TabIndex = 2;
            this._rbFACenter.Text = "Center";
            // 
            // _rbFALeft
            // 
            this._rbFALeft.AutoSize = true;
            this._rbFALeft.Location = new System.Drawing.Point(8, 16);
            this._rbFALeft.Name = "_rbFALeft";
            this._rbFALeft.Size = new System.Drawing.Size(43, 17);
            this._rbFALeft.TabIndex = 1;
            this._rbFALeft.Text = "Left";
            // 
            // _lbPath
            // 
            this._lbPath.Location = new System.Drawing.Point(3, 234);
            this._lbPath.Name = "_lbPath";
            this._lbPath.Size = new System.Drawing.Size(328, 23);
            this._lbPath.TabIndex = 18;
            this._lbPath.Text = "Logo path";
            // 
            // _lbFooter
            // 
            this._lbFooter.Location = new System.Drawing.Point(3, 114);
            this._lbFooter.Name = "_lbFooter";
            this._lbFooter.Size = new System.Drawing.Size(328, 23);
            this._lbFooter.TabIndex = 15;
            this._lbFooter.Text = "Footer";
            this._lbFooter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnSelect
            // 
            this._btnSelect.Location = new System.Drawing.Point(297, 256);
            this._btnSelect.Name = "_btnSelect";
            this._btnSelect.Size = new System.Drawing.Size(34, 23);
            this._btnSelect.TabIndex = 6;
            this._btnSelect.Text = "...";
            this._btnSelect.Click += new System.EventHandler(this._btnSelect_Click);
            // 
            // _tbPath
            // 
            this._tbPath.Location = new System.Drawing.Point(3, 258);
            this._tbPath.Name = "_tbPath";
            this._tbPath.Size = new System.Drawing.Size(288, 20);
            this._tbPath.TabIndex = 5;
            // 
            // _tbFooter
            // 
            this._tbFooter.AcceptsReturn = true;
            this._tbFooter.Location = new System.Drawing.Point(3, 138);
            this._tbFooter.Multiline = true;
            this._tbFooter.Name = "_tbFooter";
            this._tbFooter.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._tbFooter.Size = new System.Drawing.Size(328, 80);
            this._tbFooter.TabIndex = 3;
            this._tbFooter.Text = "This report has been generated by Easy Time Tracking (www.reportingapp.example)";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "All files|*.*";
            // 
            // ReportLayoutAndLogoPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this._grLogoAlign);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this._lbLogoPosition);
            this.Controls.Add(this._grFooter);
            this.Controls.Add(this._lbPath);
            this.Controls.Add(this._lbFooter);
            this.Controls.Add(this._btnSelect);
            this.Controls.Add(this._tbPath);
            this.Controls.Add(this._tbFooter);
            this.Controls.Add(this._grHeader);
            this.Controls.Add(this._lbHeader);
            this.Controls.Add(this._tbHeader);
            this.Name = "ReportLayoutAndLogoPage";
            this.Size = new System.Drawing.Size(450, 341);
            this._grHeader.ResumeLayout(false);
            this._grHeader.PerformLayout();
            this._grLogoAlign.ResumeLayout(false);
            this._grLogoAlign.PerformLayout();
            this._grFooter.ResumeLayout(false);
            this._grFooter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
