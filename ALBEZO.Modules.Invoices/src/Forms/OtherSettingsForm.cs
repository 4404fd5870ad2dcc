/*
 * Shows two invoice settings as checkboxes in a fixed modal dialog, copying them from the default
 * settings object on Load and assigning them back only when OK is clicked, so Cancel leaves the
 * settings unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.Modules.Forms
{
    public class OtherSettingsForm : Form
    {
        private CheckBox _cbLoadOnlyApprovedData;
        private CheckBox _cbMarkItemWithT;
        private GroupBox _gb1;
        private Button _btnCancel;
        private Button _btnOK;
        private IContainer components = null;

        public OtherSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the form closes, because OK's DialogResult closes the dialog after its Click
        /// handlers finish.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            Invoices.Properties.Settings.Default.LoadOnlyApprovedData = _cbLoadOnlyApprovedData.Checked;
            Invoices.Properties.Settings.Default.Customization.MarkItemWithT = _cbMarkItemWithT.Checked;
        }

        /// <summary>
        /// Runs on each showing, so the boxes always start from the current settings values.
        /// </summary>
        private void OtherSettingsForm_Load(object sender, EventArgs e)
        {
            _cbLoadOnlyApprovedData.Checked = Invoices.Properties.Settings.Default.LoadOnlyApprovedData;
            _cbMarkItemWithT.Checked = Invoices.Properties.Settings.Default.Customization.MarkItemWithT;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch is skipped.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _cbLoadOnlyApprovedData = new CheckBox();
            _cbMarkItemWithT = new CheckBox();
            _gb1 = new GroupBox();
            _btnCancel = new Button();
            _btnOK = new Button();
            _gb1.SuspendLayout();
            SuspendLayout();
            // 
            // _cbLoadOnlyApprovedData
            // 
            _cbLoadOnlyApprovedData.AutoSize = true;
            _cbLoadOnlyApprovedData.Location = new Point(6, 19);
            _cbLoadOnlyApprovedData.Name = "_cbLoadOnlyApprovedData";
            _cbLoadOnlyApprovedData.Size = new Size(155, 17);
            _cbLoadOnlyApprovedData.TabIndex = 55;
            _cbLoadOnlyApprovedData.Text = "Include only approved data";
            _cbLoadOnlyApprovedData.UseVisualStyleBackColor = true;
            // 
            // _cbMarkItemWithT
            // 
            _cbMarkItemWithT.AutoSize = true;
            _cbMarkItemWithT.Location = new Point(18, 91);
            _cbMarkItemWithT.Name = "_cbMarkItemWithT";
            _cbMarkItemWithT.Size = new Size(218, 17);
            _cbMarkItemWithT.TabIndex = 57;
            _cbMarkItemWithT.Text = "Mark taxable entries on invoice with a 'T'";
            _cbMarkItemWithT.UseVisualStyleBackColor = true;
            // 
            // _gb1
            // 
            _gb1.Controls.Add(_cbLoadOnlyApprovedData);
            _gb1.Location = new Point(12, 12);
            _gb1.Name = "_gb1";
            _gb1.Size = new Size(368, 70);
            _gb1.TabIndex = 58;
            _gb1.TabStop = false;
            _gb1.Text = "By default";
            // 
            // _btnCancel
            // 
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(305, 151);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(75, 23);
            _btnCancel.TabIndex = 59;
            _btnCancel.Text = "Cancel";
            _btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            _btnOK.DialogResult = DialogResult.OK;
            _btnOK.Location = new Point(224, 151);
            _btnOK.Name = "_btnOK";
            _btnOK.Size = new Size(75, 23);
            _btnOK.TabIndex = 60;
            _btnOK.Text = "OK";
            _btnOK.UseVisualStyleBackColor = true;
            _btnOK.Click += new EventHandler(_btnOK_Click);
            // 
            // OtherSettingsForm
            // 
            AcceptButton = _btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _btnCancel;
            ClientSize = new Size(387, 180);
            Controls.Add(_btnOK);
            Controls.Add(_btnCancel);
            Controls.Add(_gb1);
            Controls.Add(_cbMarkItemWithT);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OtherSettingsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Invoice other settings";
            Load += new EventHandler(OtherSettingsForm_Load);
            _gb1.ResumeLayout(false);
            _gb1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
