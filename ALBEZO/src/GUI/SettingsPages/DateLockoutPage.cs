/*
 * Edits a lockout date and a switch that turns it on, both kept as named options through
 * AlbezoOptionsService. LoadSettings reads "LockoutDate" and "LockoutDateEnabled", SaveSettings
 * writes them back, each inside its own TransactionScope, and the checkbox enables or disables the
 * date picker.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Transactions;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.GUI.SettingsPages
{
    [ALBEZO.Common.Security.SystemModuleSecurity(ALBEZO.BusinessLogic.Entities.Roles.Administrator)]
    [ALBEZO.Common.Security.SystemVersionSecurity(ALBEZO.Common.Security.Versions.Professional)]
    [OptionsPageDescription("General", "Date Lockout", "General_DateLockout")]
    public class DateLockoutPage : OptionsPageBase
    {
        private Label _lbNote;
        private CheckBox _cbEnableLockuotDate;
        private DateTimePicker _dtpLockoutDate;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DateLockoutPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        private void _cbEnableLockuotDate_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking only disables the picker; SaveSettings still writes its date.
            this._dtpLockoutDate.Enabled = ((CheckBox)sender).Checked;
        }

        public override void SaveSettings()
        {
            // Both options share one scope: if either update throws, Complete is never reached and
            // the scope does not commit.
            using (TransactionScope scope = new TransactionScope())
            {
                AlbezoOptionsService.UpdateOption("LockoutDate", _dtpLockoutDate.Value);
                AlbezoOptionsService.UpdateOption("LockoutDateEnabled", _cbEnableLockuotDate.Checked);
                scope.Complete();
            }

            base.SaveSettings();
        }

        public override void LoadSettings()
        {
            base.LoadSettings();
            using (TransactionScope scope = new TransactionScope())
            {
                AlbezoOptions simpleOption = AlbezoOptionsService.GetOptionsByName("LockoutDate");
                // An unset date falls back to today.
                _dtpLockoutDate.Value = simpleOption.OptionsValue == null ? DateTime.Today : (DateTime)simpleOption.OptionsValue;

                AlbezoOptions lockoutOption = AlbezoOptionsService.GetOptionsByName("LockoutDateEnabled");
                // Convert.ToBoolean turns a null value into false, so an unset option leaves the
                // box unchecked and, through CheckedChanged, the picker disabled.
                this._cbEnableLockuotDate.CheckState = Convert.ToBoolean(lockoutOption.OptionsValue) ? CheckState.Checked : CheckState.Unchecked;
                scope.Complete();
            }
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

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this._lbNote = new System.Windows.Forms.Label();
            this._cbEnableLockuotDate = new System.Windows.Forms.CheckBox();
            this._dtpLockoutDate = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // _lbNote
            // 
            this._lbNote.Location = new System.Drawing.Point(3, 10);
            this._lbNote.Name = "_lbNote";
            this._lbNote.Size = new System.Drawing.Size(443, 38);
            this._lbNote.TabIndex = 0;
            this._lbNote.Text = "Select the date whitch users will not be allowed to enter time records for includ" +
                "ing all previous dates.";
            // 
            // _cbEnableLockuotDate
            // 
            this._cbEnableLockuotDate.AutoSize = true;
            this._cbEnableLockuotDate.Checked = true;
            this._cbEnableLockuotDate.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this._cbEnableLockuotDate.Location = new System.Drawing.Point(6, 59);
            this._cbEnableLockuotDate.Name = "_cbEnableLockuotDate";
            this._cbEnableLockuotDate.Size = new System.Drawing.Size(91, 17);
            this._cbEnableLockuotDate.TabIndex = 1;
            this._cbEnableLockuotDate.Text = "Lockout Date";
            this._cbEnableLockuotDate.UseVisualStyleBackColor = true;
            this._cbEnableLockuotDate.CheckedChanged += new System.EventHandler(this._cbEnableLockuotDate_CheckedChanged);
            // 
            // _dtpLockoutDate
            // 
            this._dtpLockoutDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpLockoutDate.Location = new System.Drawing.Point(103, 56);
            this._dtpLockoutDate.Name = "_dtpLockoutDate";
            this._dtpLockoutDate.Size = new System.Drawing.Size(98, 20);
            this._dtpLockoutDate.TabIndex = 2;
            // 
            // DateLockoutPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dtpLockoutDate);
            this.Controls.Add(this._cbEnableLockuotDate);
            this.Controls.Add(this._lbNote);
            this.Name = "DateLockoutPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
