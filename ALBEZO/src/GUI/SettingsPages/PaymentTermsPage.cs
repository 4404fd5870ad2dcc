/*
 * Shows the payment terms from TermsService in a single-column list and changes that set through
 * the Add, Edit and Delete buttons. LoadSettings fills the list and stores each Terms object in
 * its row's Tag. The button handlers read that Tag, call TermsService, and then update only the
 * affected row instead of reloading the list. Duplicate names are checked against the row texts in
 * the list, not against the service. Localized strings are looked up by key under this page's
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Localization;

namespace ALBEZO.GUI.SettingsPages
{
	/// <summary>
	/// Options page that lists the payment terms and adds, renames or deletes them through
	/// TermsService; each list row keeps its Terms object in Tag.
	/// </summary>
	[OptionsPageDescription("Default lists", "Payment terms", "DefaultLists_PaymentTerms")]
	[SystemModuleSecurity(Roles.Manager)]
    [SystemModuleSecurity(Roles.Administrator)]
    [SystemVersionSecurity(Versions.Professional)]
	public class PaymentTermsPage : OptionsPageBase
	{
		private System.Windows.Forms.Button _btnAdd;
		/// <summary>
		/// MultiSelect is off in the designer, so whenever SelectedItems is non-empty,
		/// SelectedItems[0] is the single selected row.
		/// </summary>
		private System.Windows.Forms.ListView _lvTerms;
		private System.Windows.Forms.ColumnHeader _lvTermsName;
		private System.Windows.Forms.Label _lblTerms;
		private System.Windows.Forms.Button _btnDelete;
		private System.Windows.Forms.Button _btnEdit;
		private System.ComponentModel.IContainer components = null;
		public PaymentTermsPage()
		{
			InitializeComponent();
            GlobalizatorRegisrty.Globalizator.Translate(this);
		}

		public override void LoadSettings()
		{
			// Clearing first keeps a repeated load from duplicating rows.
			_lvTerms.Items.Clear();
			foreach(Terms terms in TermsService.GetAllTerms())
			{
				_lvTerms.Items.Add(terms.Title).Tag = terms;
			}
            // The column header text is set again from the localized "_lvTermsName" string on
            // every load.
            _lvTermsName.Text = GetString("_lvTermsName");
			base.LoadSettings ();
		}
        /// <summary>
        /// Looks up a localized string by key, scoped to the PaymentTermsPage type.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(PaymentTermsPage), name);
        }
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Deletion is refused while only one term is listed, so this page never empties the
			// list.
			if (_lvTerms.Items.Count > 1)
			{
				// If there is more than one row but nothing is selected, the click does nothing
				// and shows no message.
				if(_lvTerms.SelectedItems.Count == 0)return;
				string termName = _lvTerms.SelectedItems[0].Text;
                if (MessageBox.Show(string.Format(GetString("DeleteItem"), termName), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// The Terms object comes from the row's Tag. The row is removed only after
					// this call returns, so an exception from the service leaves the row in place.
					TermsService.DeleteTerms(_lvTerms.SelectedItems[0].Tag as Terms);
					_lvTerms.SelectedItems[0].Remove();
				}
			}
			else
                MessageBox.Show(GetString("DontDeleteItem"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Only an OK result from the dialog goes on to the duplicate check and the service
			// call.
			RequestForm rForm = new RequestForm(50);
            rForm.RequestText = GetString("AddItem");
			if(rForm.ShowDialog() == DialogResult.OK)
			{
				string strValue = rForm.Value;
				// The duplicate check uses ordinal, case-sensitive comparison against the listed
				// titles, so "Net 30" and "net 30" both pass.
				foreach(ListViewItem item in _lvTerms.Items)
				{
					if(item.Text.Equals(strValue))
					{
                        MessageBox.Show(string.Format(GetString("Exist"), strValue));
						return;
					}
				}
				// The service receives the text exactly as typed. The new row shows the Title of
				// the returned object, not strValue.
				Terms terms = TermsService.AddNewTerms(strValue);
				// A row is added only when the service returns the new Terms object.
				if(terms != null)
				{
					_lvTerms.Items.Add(terms.Title).Tag = terms;
				}
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// Without a selected row there is nothing to rename.
			if(_lvTerms.SelectedItems.Count == 0)return;
			RequestForm rForm = new RequestForm(50);
            rForm.RequestText = GetString("EditItem");
			// The dialog opens with the current row text already filled in.
			rForm.Value = _lvTerms.SelectedItems[0].Text;
			if(rForm.ShowDialog() == DialogResult.OK)
			{
				string strValue = rForm.Value;
				foreach(ListViewItem item in _lvTerms.Items)
				{
					// The edited row itself is skipped so that confirming an unchanged name is not
					// reported as a duplicate.
					if(item != _lvTerms.SelectedItems[0] && item.Text.Equals(strValue))
					{
						MessageBox.Show(string.Format(GetString("Exist"), strValue));
						return;
					}
				}
				// If a row has no Terms object in its Tag, the rename is dropped after the dialog
				// closes.
				Terms terms = _lvTerms.SelectedItems[0].Tag as Terms;
				if(terms != null)
				{
					terms.Title = strValue;
					// The row text changes only when the update reports success.
					if (TermsService.UpdateTermsInfo(terms))
					{
						_lvTerms.SelectedItems[0].Text = terms.Title;
					}
				}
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
            this._btnAdd = new System.Windows.Forms.Button();
            this._lvTerms = new System.Windows.Forms.ListView();
            this._lvTermsName = new System.Windows.Forms.ColumnHeader();
            this._lblTerms = new System.Windows.Forms.Label();
            this._btnDelete = new System.Windows.Forms.Button();
            this._btnEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(260, 6);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(75, 23);
            this._btnAdd.TabIndex = 22;
            this._btnAdd.Text = "Add";
            this._btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // _lvTerms
            // 
            this._lvTerms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._lvTermsName});
            this._lvTerms.FullRowSelect = true;
            this._lvTerms.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvTerms.HideSelection = false;
            this._lvTerms.Location = new System.Drawing.Point(108, 6);
            this._lvTerms.MultiSelect = false;
            this._lvTerms.Name = "_lvTerms";
            this._lvTerms.Size = new System.Drawing.Size(144, 180);
            this._lvTerms.TabIndex = 21;
            this._lvTerms.UseCompatibleStateImageBehavior = false;
            this._lvTerms.View = System.Windows.Forms.View.Details;
            // 
            // _lvTermsName
            // 
            this._lvTermsName.Text = "Name";
            this._lvTermsName.Width = 130;
            // 
            // _lblTerms
            // 
            this._lblTerms.AutoSize = true;
            this._lblTerms.Location = new System.Drawing.Point(4, 6);
            this._lblTerms.Name = "_lblTerms";
            this._lblTerms.Size = new System.Drawing.Size(82, 13);
            this._lblTerms.TabIndex = 20;
            this._lblTerms.Text = "Standart Terms:";
            // 
            // _btnDelete
            // 
            this._btnDelete.Location = new System.Drawing.Point(260, 38);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(75, 23);
            this._btnDelete.TabIndex = 23;
            this._btnDelete.Text = "Delete";
            this._btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // _btnEdit
            // 
            this._btnEdit.Location = new System.Drawing.Point(260, 70);
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(75, 23);
            this._btnEdit.TabIndex = 24;
            this._btnEdit.Text = "Edit";
            this._btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // PaymentTermsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._lvTerms);
            this.Controls.Add(this._lblTerms);
            this.Controls.Add(this._btnDelete);
            this.Controls.Add(this._btnEdit);
            this.Name = "PaymentTermsPage";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
