/*
 * A button control for a grid of expenses that approves the checked entries. A click calls the
 * inherited ExecuteOperation, and the overrides below supply what it reads. At least one row is
 * needed, no confirmation is asked, a wait window is requested, and the Professional and Essential
 * versions are listed. The work itself is a single ApproveExpenses service call that carries the
 * entries' EntryLogIDs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Controls.ItemsOperations;

namespace ALBEZO.Modules
{
    /// <summary>
    /// Group operation, limited to administrators, that approves the checked expenses.
    /// </summary>
    public class ApproveExpenses : GroupOperationControl<ExpenseEntry>
    {
        /// <summary>
        /// Docked to fill, so the button takes the control's whole 61 by 22 area.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton _btnApprove;
        private ToolTip toolTip1;
        /// <summary>
        /// Owns the tooltip made in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ApproveExpenses()
        {
            InitializeComponent();
            // Translation and the tooltip lookup run only at run time.
            if (this.IsRunTime())
            {
                Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
                toolTip1.SetToolTip(_btnApprove, GetString(typeof(ApproveExpenses), "ToolTip"));
            }
        }

        private void _btnApprove_Click(object sender, EventArgs e)
        {
            this.ExecuteOperation();
        }

        /// <summary>
        /// All checked entries go to the service in one call, identified by their EntryLogID.
        /// </summary>
        protected override void OperationImplementation(List<ExpenseEntry> rows, params object[] p)
        {
            // Ids keep row order: checked rows with EntryLogID 7 and 9 give the array {7, 9}.
            List<int> ids = new List<int>();
            foreach (ExpenseEntry expense in rows)
            {
                ids.Add(expense.EntryLogID);
            }
            ExpenseEntryService.ApproveExpenses(ids.ToArray());
        }

        public override bool ValidateRows(List<ExpenseEntry> rows)
        {
            // Zero checked rows fail with a warning box; any count above zero passes with no
            // further check.
            bool isValid = rows.Count > 0;
            if (!isValid)
            {
                MessageBox.Show(GetString(typeof(ApproveExpenses), "SelectAtLeastOne"), ApplicationInfo.ALBEZO,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return isValid;
        }

        protected override Roles[] SupportedRoles
        {
            get { return new Roles[] { Roles.Administrator }; }
        }

        protected override Versions[] SupportedVersions
        {
            get { return new Versions[] { Versions.Professional, Versions.Essential }; }
        }

        protected override bool ExecuteConfirmation()
        {
            // Returns true without showing a dialog, whereas DeleteExpensesFromGrid asks Yes/No
            // here.
            return true;
        }

        protected override bool ShowWaitWindow
        {
            get { return true; }
        }

        public override ItemType ItemType
        {
            get { return ItemType.Expense; }
        }

        protected override void Dispose(bool disposing)
        {
            // With disposing false only the base runs, and the managed components are left alone.
            if (disposing && components != null)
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
            this._btnApprove = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // _btnApprove
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(205, 205, 205);
            appearance1.BackColor2 = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(180, 180, 180);
            appearance1.BorderColor3DBase = System.Drawing.Color.FromArgb(180, 180, 180);
            this._btnApprove.Appearance = appearance1;
            this._btnApprove.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            this._btnApprove.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.BackColor = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BorderColor = System.Drawing.Color.Black;
            appearance2.BorderColor3DBase = System.Drawing.Color.Black;
            this._btnApprove.HotTrackAppearance = appearance2;
            this._btnApprove.HotTracking = true;
            this._btnApprove.Location = new System.Drawing.Point(0, 0);
            this._btnApprove.Name = "_btnApprove";
            this._btnApprove.Size = new System.Drawing.Size(61, 22);
            this._btnApprove.TabIndex = 2;
            this._btnApprove.Text = "Approve";
            this._btnApprove.Click += new System.EventHandler(this._btnApprove_Click);
            // 
            // ApproveExpenses
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btnApprove);
            this.Name = "ApproveExpenses";
            this.Size = new System.Drawing.Size(61, 22);
            this.ResumeLayout(false);
        }
    }
}
