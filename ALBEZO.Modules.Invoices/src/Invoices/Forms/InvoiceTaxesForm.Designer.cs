namespace ALBEZO.Modules.Invoices.Forms
{
    partial class InvoiceTaxesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._taxesPane = new ALBEZO.Modules.Invoices.Controls.TaxesPane();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnMakeDefault = new System.Windows.Forms.Button();
            this.SuspendLayout();            
            // 
            // _taxesPane
            // 
            this._taxesPane.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this._taxesPane.Location = new System.Drawing.Point(6, 12);
            this._taxesPane.Name = "_taxesPane";
            this._taxesPane.Size = new System.Drawing.Size(281, 184);
            this._taxesPane.TabIndex = 0;
            this._taxesPane.Tax1 = new Tax() { TaxName = "Tax1 1" , Value = 0m};
            this._taxesPane.Tax2 = new Tax2() { TaxName = "Tax1 1", TaxType = Common.TaxType.Fixed, Value = 0m };
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(209, 207);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(108, 207);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(95, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "Apply to Invoice";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click+=new System.EventHandler(_btnOK_Click);
            // 
            // _btnMakeDefault
            // 
            this._btnMakeDefault.Location = new System.Drawing.Point(12, 207);
            this._btnMakeDefault.Name = "_btnMakeDefault";
            this._btnMakeDefault.Size = new System.Drawing.Size(90, 23);
            this._btnMakeDefault.TabIndex = 3;
            this._btnMakeDefault.Text = "Make Default";
            this._btnMakeDefault.UseVisualStyleBackColor = true;
            this._btnMakeDefault.Click += new System.EventHandler(this._btnMakeDefault_Click);
            // 
            // InvoiceTaxesForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 238);
            this.Controls.Add(this._btnMakeDefault);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._taxesPane);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InvoiceTaxesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Taxes";
            this.ResumeLayout(false);

        }

        #endregion

        private ALBEZO.Modules.Invoices.Controls.TaxesPane _taxesPane;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnMakeDefault;
    }
}
