/*
 * Shows two check boxes for report content options, bound to the ShowEmptyLogs and MarkTaxable
 * flags of ReportSettings.Default. LoadSettings copies the stored flags into the boxes, and
 * SaveSettings writes the box states back; each then calls the base implementation.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Localization;

namespace ALBEZO.GUI.SettingsPages
{
	[OptionsPageDescription("Reports", "Content", "ReportCustomization_Content")]
    [SystemModuleSecurity(Roles.Administrator)]
	[SystemModuleSecurity(Roles.Manager)]
    [SystemVersionSecurity(Versions.Professional)]
	public class ReportContentPage : OptionsPageBase
	{
		private System.Windows.Forms.CheckBox _cbMarkTaxable;
		private System.Windows.Forms.CheckBox _cbShowEnpty;
		private System.ComponentModel.IContainer components = null;
		public ReportContentPage()
		{
			InitializeComponent();
            // Runs after InitializeComponent, so the check boxes already exist when the page is
            // translated.
            GlobalizatorRegisrty.Globalizator.Translate(this);
		}
		public override void LoadSettings()
		{
			// Each box takes its stored value directly, with no default applied here.
			_cbShowEnpty.Checked = ReportSettings.Default.ShowEmptyLogs;
			_cbMarkTaxable.Checked = ReportSettings.Default.MarkTaxable;
			base.LoadSettings ();
		}

		public override void SaveSettings()
		{
			ReportSettings.Default.ShowEmptyLogs = _cbShowEnpty.Checked;
			ReportSettings.Default.MarkTaxable = _cbMarkTaxable.Checked;
			base.SaveSettings ();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not on the finalizer
			// path.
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
			this._cbMarkTaxable = new System.Windows.Forms.CheckBox();
			this._cbShowEnpty = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _cbMarkTaxable
			// 
			this._cbMarkTaxable.AutoSize = true;
			this._cbMarkTaxable.Location = new System.Drawing.Point(3, 33);
			this._cbMarkTaxable.Name = "_cbMarkTaxable";
			this._cbMarkTaxable.Size = new System.Drawing.Size(214, 17);
			this._cbMarkTaxable.TabIndex = 24;
			this._cbMarkTaxable.Text = "Mark taxable entries on invoices with \'T\'";
			this._cbMarkTaxable.UseVisualStyleBackColor = true;
			// 
			// _cbShowEnpty
			// 
			this._cbShowEnpty.Location = new System.Drawing.Point(3, 3);
			this._cbShowEnpty.Name = "_cbShowEnpty";
			this._cbShowEnpty.Size = new System.Drawing.Size(336, 24);
			this._cbShowEnpty.TabIndex = 23;
			this._cbShowEnpty.Text = "Show Empty Logs";
			// 
			// ReportContentPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.Controls.Add(this._cbMarkTaxable);
			this.Controls.Add(this._cbShowEnpty);
			this.Name = "ReportContentPage";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
