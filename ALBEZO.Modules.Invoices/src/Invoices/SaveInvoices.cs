/*
 * A WinForms button control that saves a batch of invoices and can also email them as PDF
 * afterwards. A click hands off to the base class's ExecuteOperation. The overrides here supply
 * the row check, the per-invoice save and optional email, no confirmation prompt, a wait window,
 * and the allowed roles and versions. PerformEmail switches both the behaviour and the button
 * label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;

namespace ALBEZO.Modules.Invoices
{
    public class SaveInvoices : ALBEZO.Controls.ItemsOperations.GroupOperationControl<Invoice>
    {
        private bool _performEmail;
        private System.Windows.Forms.Button _btnSaveInvoices;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// The parameterless form is the save-only mode.
        /// </summary>
        public SaveInvoices()
            : this (false)
        {
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first because setting PerformEmail writes the button text,
        /// and the button is created there. This replaces the designer text "Save invoices".
        /// </summary>
        public SaveInvoices(bool preformEmail)
        {
            InitializeComponent();
            PerformEmail = preformEmail;
            UpdateButtonText();
            this.GenerateInvoiceHelper = new GenerateInvoiceHelper();

            // Translation and the tooltip are applied only at run time, not when the control is
            // open in the designer.
            if (IsRunTime())
            {
                ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
                toolTip1.SetToolTip(_btnSaveInvoices, GetString(typeof(SaveInvoices), "ToolTip"));            
            }
        }

        #region properties
        /// <summary>
        /// The setter refreshes the label so the text always matches the current mode.
        /// </summary>
        public bool PerformEmail 
        {
            get
            {
                return _performEmail;
            }
            set
            {
                _performEmail = value;
                UpdateButtonText();
            }
        }

        private GenerateInvoiceHelper GenerateInvoiceHelper { get; set;}
        #endregion
        
        #region helpers
        private void UpdateButtonText()
        {
            if (PerformEmail)
            {
                // In button text a single & marks a mnemonic, so "&&" is needed to show one
                // ampersand.
                _btnSaveInvoices.Text = "Save && Email";
            }
            else
            {
                _btnSaveInvoices.Text = "Save";
            }
        }

        #endregion
        
        #region implemented methods
   
        private void _btnInvoiceTimeLogs_Click(object sender, EventArgs e)
        {
            base.ExecuteOperation();
        }

        /// <summary>
        /// Always confirms, so no prompt is shown before the operation.
        /// </summary>
        protected override bool ExecuteConfirmation()
        {
            return true;       
        }

        protected override bool ShowWaitWindow 
        {
            get
            {
                return true;
            }
        }

        public override ALBEZO.Controls.ItemsOperations.ItemType ItemType
        {
            get
            {
                return ALBEZO.Controls.ItemsOperations.ItemType.Invocie;
            }
        }

        protected override void OperationImplementation(List<Invoice> rows, params object[] p)
        {
            foreach (Invoice invoice in rows)
            {
                // An InvoiceID of -1 is treated as not yet stored, so the invoice is created. Any
                // other id is updated in place.
                if (invoice.InvoiceID == -1)
                {
                    InvoiceService.CreateInvoice(invoice);
                }
                else
                {
                    InvoiceService.SaveInvoice(invoice);

                }
            }
            
            // Emails go out only after the loop finishes, and for all rows at once. If a save
            // throws, nothing is emailed.
            if (PerformEmail)
            {
                InvoiceHelper.SendInvoicesByEmail(rows, ExportTypes.PDF);
            }
        }

        /// <summary>
        /// An empty selection shows a warning box and returns false.
        /// </summary>
        public override bool ValidateRows(List<Invoice> rows)
        {
            bool ok = rows.Count > 0;
            if (!ok)
            {                
                MessageBox.Show("Select at least one item.", ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ok;
        }

        /// <summary>
        /// Only the CustomerManager role is listed.
        /// </summary>
        protected override ALBEZO.BusinessLogic.Entities.Roles[] SupportedRoles
        {
            get
            {
                return new Roles[] 
                {
                    Roles.CustomerManager
		        };
            }
        }

        protected override ALBEZO.Common.Security.Versions[] SupportedVersions
        {
            get
            {
                return new ALBEZO.Common.Security.Versions[]
                {
                    ALBEZO.Common.Security.Versions.Basic,
                    ALBEZO.Common.Security.Versions.Pro                                
                };
            }
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the component container, which owns the tooltip, only on explicit disposal.
            // Base disposal runs in both cases.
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
            this.components = new System.ComponentModel.Container();
            this._btnSaveInvoices = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this._btnSaveInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnSaveInvoices.Location = new System.Drawing.Point(0, 0);
            this._btnSaveInvoices.Name = "_btnSaveInvoices";
            this._btnSaveInvoices.Size = new System.Drawing.Size(85, 22);
            this._btnSaveInvoices.TabIndex = 2;
            this._btnSaveInvoices.Text = "Save invoices";
            this._btnSaveInvoices.Click += new System.EventHandler(this._btnInvoiceTimeLogs_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btnSaveInvoices);
            this.Name = "SaveInvoices";
            this.Size = new System.Drawing.Size(85, 22);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
