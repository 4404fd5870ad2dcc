/*
 * Dialog that lists several invoices in a grid, with Save all and Cancel buttons. The constructor
 * hands the list to the grid and restores its layout from application settings; Load fills the
 * grid, and Closed writes the layout back. Save all creates only the grid's invoices whose
 * InvoiceID is -1. The Invoices property holds a list separate from the grid's source.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ALBEZO.Modules.Invoices
{
    public class InvoiceListForm : Form
    {
        //INVOICE GRID
        private ALBEZO.Modules.InvoiceGrid _invoiceGrid;
        private Panel _buttonPanel;
        private Button _btnSaveAll;
        private Button _btnCancel;
        private List<Invoice> invoices = null;

        public InvoiceListForm(List<Invoice> invoices)
        {
            InitializeComponent();

            // The grid source and saved layout are set in the constructor, so both are in place
            // before Load calls UpdateGrid.
            Load += InvoiceListForm_Load;
            Closed += InvoiceListForm_Closed;

            _invoiceGrid.InvoiceSource = invoices;
            _invoiceGrid.LoadGridSettings(ALBEZO.Modules.Invoices.Properties.Settings.Default.ListOfInvoiceGridSettings);
        }

        private void InvoiceListForm_Closed(object sender, EventArgs e)
        {
            // Stores the current layout so the next InvoiceListForm restores it in its
            // constructor.
            ALBEZO.Modules.Invoices.Properties.Settings.Default.ListOfInvoiceGridSettings = _invoiceGrid.SaveGridSetting();
        }

        private void InvoiceListForm_Load(object sender, EventArgs e)
        {
            _invoiceGrid.UpdateGrid();
        }

        public List<Invoice> Invoices
        {
            get
            {
                return invoices;
            }
            set
            {
                invoices = value;
            }
        }

        /// <summary>
        /// Iterates the grid's source, not the Invoices property; an invoice whose InvoiceID is
        /// anything other than -1 is not passed to CreateInvoice.
        /// </summary>
        private void SaveAllInvoices()
        {
            foreach (ALBEZO.Modules.Invoices.Invoice i in _invoiceGrid.InvoiceSource)
            {
                if (i.InvoiceID == -1)
                {
                    InvoiceService.CreateInvoice(i);
                }
            }
        }

        /// <summary>
        /// Because this button's DialogResult is OK, the modal dialog closes with OK once the save
        /// finishes.
        /// </summary>
        private void _btnSaveAll_Click(object sender, EventArgs e)
        {
            SaveAllInvoices();
        }

        // Designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter run Save all; CancelButton makes Esc close the dialog with
        /// Cancel and no save.
        /// </summary>
        private void InitializeComponent()
        {
            this._buttonPanel = new System.Windows.Forms.Panel();
            this._btnSaveAll = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._invoiceGrid = new ALBEZO.Modules.InvoiceGrid();
            this._buttonPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // _buttonPanel
            //
            this._buttonPanel.Controls.Add(this._btnSaveAll);
            this._buttonPanel.Controls.Add(this._btnCancel);
            this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonPanel.Location = new System.Drawing.Point(0, 257);
            this._buttonPanel.Name = "_buttonPanel";
            this._buttonPanel.Size = new System.Drawing.Size(752, 28);
            this._buttonPanel.TabIndex = 1;
            //
            // _btnSaveAll
            //
            this._btnSaveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSaveAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnSaveAll.Location = new System.Drawing.Point(593, 2);
            this._btnSaveAll.Name = "_btnSaveAll";
            this._btnSaveAll.Size = new System.Drawing.Size(75, 23);
            this._btnSaveAll.TabIndex = 1;
            this._btnSaveAll.Text = "Save all";
            this._btnSaveAll.UseVisualStyleBackColor = true;
            this._btnSaveAll.Click += _btnSaveAll_Click;

            //
            // _btnCancel
            //
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(674, 2);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 0;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            //
            // _invoiceGrid
            //
            this._invoiceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._invoiceGrid.InvoiceSource = null;
            this._invoiceGrid.Location = new System.Drawing.Point(0, 0);
            this._invoiceGrid.Name = "_invoiceGrid";
            this._invoiceGrid.Size = new System.Drawing.Size(752, 257);
            this._invoiceGrid.TabIndex = 0;
            //
            // InvoiceListForm
            //
            this.AcceptButton = this._btnSaveAll;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(752, 285);
            this.Controls.Add(this._invoiceGrid);
            this.Controls.Add(this._buttonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InvoiceListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Invoices";
            this._buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
