/*
 * "Put on invoice" button that acts on a selection of time entries through GroupOperationControl.
 * A click runs the base ExecuteOperation. The overrides here require at least one row and never
 * ask for confirmation. They build invoices from the rows with GenerateInvoiceHelper and open them
 * with ShowInvoices. The static ShowUnbilledData converts unbilled time and expenses into
 * CustomerUnbilledData items and branches on their count. With none it shows a message. With one
 * it opens a single InvoiceForm. With more it opens UnbilledDataForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.Modules.Invoices.Forms;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using Rensatix.Windows.UI.Framework;

namespace ALBEZO.Modules.Invoices
{
    public class InvoiceTimeLogs : GroupOperationControl<TimeEntry>
	{
		public InvoiceTimeLogs() : base() 
		{
		    InitializeComponent();
		    // One helper per control, reused for every operation.
		    this.GenerateInvoiceHelper = new GenerateInvoiceHelper();

		    // Translation and the localized tooltip are skipped at design time.
		    if (IsRunTime()) {
		        Globalizator.Translate(this);

                toolTip1.SetToolTip(_btnInvoiceTimeLogs, GetString(typeof(InvoiceTimeLogs), "ToolTip"));
		    }
		}

		/// <summary>
		/// Exactly one invoice opens InvoiceForm directly; any other count, including zero, opens
		/// InvoiceListForm. Both dialogs are modal to winOwner.
		/// </summary>
		public static void ShowInvoices(List<Invoice> invoices, IWin32Window winOwner)
		{
            if (invoices.Count == 1)
            {
                ALBEZO.Modules.Invoices.Forms.InvoiceForm form = new ALBEZO.Modules.Invoices.Forms.InvoiceForm(invoices[0]);
                form.ShowDialog(winOwner);
            }
            else
            {
                InvoiceListForm form = new InvoiceListForm(invoices);
                form.ShowDialog(winOwner);
            }		    
		}

        /// <summary>
        /// Returns true when the multi-customer dialog closes with OK or the one customer's invoice
        /// is saved; the empty path returns false.
        /// </summary>
        public static bool ShowUnbilledData(List<TimeEntry> unbilledTimeLogs,
                                            List<ExpenseEntry> unbilledExpenses,
                                            bool isExpensesUsing,
                                            IWin32Window winOwner)
        {
            List<CustomerUnbilledData> customerUnbilledData =
                CustomerUnbilledData.ConvertFromEntries(unbilledTimeLogs, unbilledExpenses);

            // Nothing to invoice: the user is told, and false is returned without opening any
            // form.
            if (customerUnbilledData.Count == 0)
            {
                MessageBox.Show("No unbilled time or expenses found", ApplicationInfo.ALBEZO, MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return false;
            }
            else if (customerUnbilledData.Count == 1)
            {
                GenerateInvoiceHelper helper = new GenerateInvoiceHelper();
                // Uses only element [0] of BuildInvoices; an empty result would make this index
                // throw ArgumentOutOfRangeException.
                Invoice invoice = helper.BuildInvoices(customerUnbilledData[0].UnbilledTimeLogs, 
                    customerUnbilledData[0].UnbilledExpenses)[0];
                InvoiceForm form = new InvoiceForm(invoice,false,isExpensesUsing);
                
                form.ShowDialog(winOwner);
                // A saved invoice counts as the multi-customer dialog's OK, which reloads the last
                // view (the invoice list) first.
                bool saved = form.Invoice.InvoiceID > 0;
                if (saved && Shell.ViewManager.LastView != null)
                {
                    // Cancel starts false and its value after Deactivate is not checked, so
                    // Activate always follows.
                    bool cancel = false;
                    Shell.ViewManager.LastView.Deactivate(ref cancel);
                    Shell.ViewManager.LastView.Activate();
                }
                return saved;
            }
            else
            {
                UnbilledDataForm form = new UnbilledDataForm(customerUnbilledData, isExpensesUsing);
                // Returns true only when the dialog closes with DialogResult.OK.
                return form.ShowDialog(winOwner)== DialogResult.OK;
            }
        }

		#region Private Fields

		/// <summary>
		/// Set once in the constructor; OperationImplementation uses it to build invoices.
		/// </summary>
		private GenerateInvoiceHelper GenerateInvoiceHelper{get;set;}

		#endregion

		#region Events

		private void _btnInvoiceTimeLogs_Click(object sender, EventArgs e)
		{
			ExecuteOperation();
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Empty rows do nothing. BusySplash covers only the invoice building and is hidden before
		/// the modal invoice dialog opens.
		/// </summary>
		protected override void OperationImplementation(List<TimeEntry> rows, params object[] p)
		{
			// build invoice
			if(rows.Count > 0)
			{
				BusySplash.Show("Working… Please wait.");
				List<Invoice> invoices = GenerateInvoiceHelper.BuildInvoices(rows);
                BusySplash.Hide();
				// show the form
				ShowInvoices(invoices, this.ParentForm);
			}
		}

	    /// <summary>
	    /// The base wait window is turned off; OperationImplementation shows its own BusySplash
	    /// around the building step instead.
	    /// </summary>
	    protected override bool ShowWaitWindow 
        {
	        get { return false; }
	    }

        public override ItemType ItemType
		{
			get { return ItemType.TimeLog; }
		}

		/// <summary>
		/// An empty selection gives a localized warning and false; one or more rows pass.
		/// </summary>
		public override bool ValidateRows(List<TimeEntry> rows)
		{
			bool res = rows.Count > 0;

			if(!res) 
			{
                MessageBox.Show(GetString(typeof(InvoiceTimeLogs),"SelectAtLeastOne"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation);
			}

			return res;
		}

		/// <summary>
		/// Always true, so no confirmation prompt comes before the operation runs.
		/// </summary>
		protected override bool ExecuteConfirmation()
		{			
			return true;
		}

		protected override Roles[] SupportedRoles
		{
			get
			{
				// Only Roles.TimeTracking is listed; a new array is returned on each read.
				return new Roles[]{Roles.TimeTracking};					
			}
		}

        protected override Versions[] SupportedVersions
        {
            get {
                // Lists Versions.Basic and Versions.Standard; a new array is returned on each
                // read.
                return new Versions[]{Versions.Basic,Versions.Standard};
            }
        }

		#endregion

		#region Designer

		private Infragistics.Win.Misc.UltraButton _btnInvoiceTimeLogs;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this._btnInvoiceTimeLogs = new Infragistics.Win.Misc.UltraButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			//
			// _btnInvoiceTimeLogs
			//
			appearance1.BackColor = System.Drawing.Color.FromArgb(205, 205, 205);
			appearance1.BackColor2 = System.Drawing.Color.White;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance1.BorderColor = System.Drawing.Color.FromArgb(180, 180, 180);
			appearance1.BorderColor3DBase = System.Drawing.Color.FromArgb(180, 180, 180);
			this._btnInvoiceTimeLogs.Appearance = appearance1;
			this._btnInvoiceTimeLogs.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
			this._btnInvoiceTimeLogs.Dock = System.Windows.Forms.DockStyle.Fill;
			appearance2.BackColor = System.Drawing.Color.FromArgb(192, 192, 200);
			appearance2.BackColor2 = System.Drawing.Color.FromArgb(192, 192, 200);
			appearance2.BorderColor = System.Drawing.Color.Black;
			appearance2.BorderColor3DBase = System.Drawing.Color.Black;
			this._btnInvoiceTimeLogs.HotTrackAppearance = appearance2;
			this._btnInvoiceTimeLogs.HotTracking = true;
			this._btnInvoiceTimeLogs.Location = new System.Drawing.Point(0, 0);
			this._btnInvoiceTimeLogs.Name = "_btnInvoiceTimeLogs";
			this._btnInvoiceTimeLogs.Size = new System.Drawing.Size(85, 22);
			this._btnInvoiceTimeLogs.TabIndex = 2;
			this._btnInvoiceTimeLogs.Text = "Put on invoice";
			this._btnInvoiceTimeLogs.Click += new System.EventHandler(this._btnInvoiceTimeLogs_Click);
			//
			// InvoiceTimeLogs
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._btnInvoiceTimeLogs);
			this.Name = "InvoiceTimeLogs";
			this.Size = new System.Drawing.Size(85, 22);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
