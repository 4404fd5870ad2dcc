/*
 * A button control that deletes the checked expenses after a Yes/No confirmation, listing both the
 * Employee and Administrator roles. A click calls the inherited ExecuteOperation, which reads the
 * overrides here. ValidateRows needs at least one row, and ShowWaitWindow is true. Deletion goes
 * through ExpenseEntryService one entry at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.DataFacade.Exceptions;

namespace ALBEZO.Modules
{
    /// <summary>
    /// Group operation that deletes the checked expenses (soft delete, as the grid's own delete).
    /// </summary>
    public class DeleteExpensesFromGrid : GroupOperationControl<ExpenseEntry>
    {
        private Infragistics.Win.Misc.UltraButton _btnDelete;
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;

        public DeleteExpensesFromGrid()
        {
            // Must run first, since the button and tooltip it creates are used right after.
            InitializeComponent();
            // Translation and the tooltip lookup run only at run time.
            if (this.IsRunTime())
            {
                Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
                toolTip1.SetToolTip(_btnDelete, GetString(typeof(DeleteExpensesFromGrid), "ToolTip"));
            }
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            this.ExecuteOperation();
        }

        /// <summary>
        /// Entries are deleted one at a time, so entries handled before a failure stay deleted. An
        /// approved entry cannot be deleted: it is reported through ProcessExecuteFailed, which
        /// stops the remaining entries when it returns true.
        /// </summary>
        protected override void OperationImplementation(List<ExpenseEntry> rows, params object[] p)
        {
            foreach (ExpenseEntry expense in rows)
            {
                try
                {
                    // Any exception other than CannotDeleteObjWithApprovedDataException leaves the
                    // loop uncaught, with earlier entries already deleted.
                    ExpenseEntryService.DeleteExpenseEntry(expense);
                }
                catch (CannotDeleteObjWithApprovedDataException)
                {
                    // Example: three rows with the second approved; the first is deleted and the
                    // second reported, and the third is deleted only if this call returns false.
                    if (base.ProcessExecuteFailed(GetString(typeof(DeleteExpensesFromGrid), "CannotDelete")))
                        return;
                }
            }
        }

        public override bool ValidateRows(List<ExpenseEntry> rows)
        {
            // No rows shows the localized SelectAtLeastOne warning and fails.
            bool isValid = rows.Count > 0;
            if (!isValid)
            {
                MessageBox.Show(GetString(typeof(DeleteExpensesFromGrid), "SelectAtLeastOne"), ApplicationInfo.ALBEZO,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return isValid;
        }

        protected override Roles[] SupportedRoles
        {
            // Employees may delete as well, unlike approving and unapproving, which list only
            // Administrator.
            get { return new Roles[] { Roles.Employee, Roles.Administrator }; }
        }

        protected override Versions[] SupportedVersions
        {
            get { return new Versions[] { Versions.Professional, Versions.Essential }; }
        }

        protected override bool ExecuteConfirmation()
        {
            // Only a Yes answer returns true; No or closing the box returns false.
            return MessageBox.Show(GetString(typeof(DeleteExpensesFromGrid), "DeleteConfirmation"), ApplicationInfo.ALBEZO,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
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
            if (disposing && components != null)
            {
                // Frees the tooltip that InitializeComponent placed in this container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this._btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // _btnDelete
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(205, 205, 205);
            appearance1.BackColor2 = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(180, 180, 180);
            appearance1.BorderColor3DBase = System.Drawing.Color.FromArgb(180, 180, 180);
            this._btnDelete.Appearance = appearance1;
            this._btnDelete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            this._btnDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.BackColor = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BorderColor = System.Drawing.Color.Black;
            appearance2.BorderColor3DBase = System.Drawing.Color.Black;
            this._btnDelete.HotTrackAppearance = appearance2;
            this._btnDelete.HotTracking = true;
            this._btnDelete.Location = new System.Drawing.Point(0, 0);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(61, 22);
            this._btnDelete.TabIndex = 2;
            this._btnDelete.Text = "Delete";
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // DeleteExpensesFromGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btnDelete);
            this.Name = "DeleteExpensesFromGrid";
            this.Size = new System.Drawing.Size(61, 22);
            this.ResumeLayout(false);
        }
    }
}
