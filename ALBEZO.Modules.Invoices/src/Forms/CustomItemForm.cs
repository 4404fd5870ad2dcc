/*
 * Shows a CustomItemPane with OK and Cancel buttons. On OK, the handler checks the pane's required
 * fields and then passes the pane's item to CustomItemService to be updated or added. Valid input
 * sets DialogResult.OK, which closes the modal dialog, and invalid input shows an error and leaves
 * the dialog open. Cancel closes through the DialogResult the designer gives it, and callers read
 * the item back from the pane through the CustomItem property.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using ALBEZO.Modules.Controls;

namespace ALBEZO.Modules.Forms
{
    /// <summary>
    /// Dialog for adding or editing one custom item. The OK button's caption and handler are chosen
    /// once, in the constructor, from the item passed in.
    /// </summary>
    public class CustomItemForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private CustomItemPane _customItemPane;
        private Button _btnCancel;
        private Button _btnOK;

        /// <summary>
        /// Opens the dialog in add mode, because a null item takes the new-item branch.
        /// </summary>
        public CustomItemForm()
            : this(null)
        {
        }

        public CustomItemForm(ALBEZO.BusinessLogic.Entities.CustomItem editedItem)
        {
            InitializeComponent();
            // Runs after InitializeComponent so the controls exist, and the caption and OK text
            // assigned below replace whatever it set.
            Globalizator.Translate(this);

            // Edit mode needs an existing item with a non-zero ItemId. A null item or one with
            // ItemId 0 is added as new.
            if (editedItem != null && editedItem.ItemId != 0)
            {
                Text = GetString("FormCaptionEdit");
                _btnOK.Text = GetString("SaveItem");
                _btnOK.Click += new EventHandler(_btnSave_Click);
            }
            else
            {
                Text = GetString("FormCaptionNew");
                _btnOK.Text = GetString("AddItem");
                _btnOK.Click += new EventHandler(_btnCreateNew_Click);
            }
            // Assigned after the handler is wired. For a new item this may be null, and the pane's
            // getter supplies the result.
            _customItemPane.CustomItem = editedItem;
        }

        /// <summary>
        /// Looks up a localized string keyed by this form's type.
        /// </summary>
        static string GetString(string name)
        {
            return Globalizator.GetString(typeof(CustomItemForm), name);
        }

        /// <summary>
        /// Reads the pane each time, so the value reflects the pane's current state even after
        /// Cancel.
        /// </summary>
        public CustomItem CustomItem
        {
            get { return _customItemPane.CustomItem; }
        }

        #region EventHandlers

        private void _btnSave_Click(object sender, EventArgs e)
        {
            if (_customItemPane.ValidateRequiredFields())
            {
                // DialogResult is set only after UpdateCustomItem returns without throwing, so the
                // dialog closes only once the call has finished.
                Modules.Invoices.CustomItemService.UpdateCustomItem(_customItemPane.CustomItem);
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(GetString("FillRequiredFields"), ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting None keeps the dialog open so the user can fill in the missing fields.
                DialogResult = DialogResult.None;
            }
        }

        private void _btnCreateNew_Click(object sender, EventArgs e)
        {
            if (_customItemPane.ValidateRequiredFields())
            {
                ALBEZO.Modules.Invoices.CustomItemService.AddCustomItem(_customItemPane.CustomItem);
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(GetString("FillRequiredFields"), ALBEZO.Common.ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
            }
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// _btnOK gets no DialogResult here, so on OK only the handler wired in the constructor
        /// closes the form. As AcceptButton it also runs on Enter, and Escape triggers the
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this._customItemPane = new ALBEZO.Modules.Controls.CustomItemPane();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _customItemPane
            // 
            this._customItemPane.Location = new System.Drawing.Point(3, 12);
            this._customItemPane.Name = "_customItemPane";
            this._customItemPane.Size = new System.Drawing.Size(324, 176);
            this._customItemPane.TabIndex = 0;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(252, 205);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Location = new System.Drawing.Point(171, 205);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // CustomItemForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(337, 240);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._customItemPane);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomItemForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CustomItemForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
