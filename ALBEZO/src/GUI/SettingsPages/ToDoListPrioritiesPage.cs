/*
 * Lets a user maintain the to-do priorities on a settings page. LoadSettings fills the list view
 * from PriorityService and stores each Priority object in its row's Tag. The edit, delete and
 * color handlers read that object back from the selected row, so the list must be filled before
 * they can act. Add and Delete change the data through PriorityService and also keep the shared
 * ObjectsTree.Priorities map, keyed by PriorityID, in step with the list. Selecting a row paints
 * the color swatch from the priority's stored color string, and clicking the swatch saves a newly
 * picked color through the service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using ALBEZO.Common;
using ALBEZO.Controls;

namespace ALBEZO.GUI.SettingsPages
{
    [SystemModuleSecurityAttribute(Roles.SystemManager)]
    [SystemVersionSecurityAttribute(Versions.Full)]
    [SystemVersionSecurityAttribute(Versions.Pro)]
    [SystemModuleSecurityAttribute(Roles.SystemAdministrator)]
    [OptionsPageDescription("Default lists",
        "To-do list priorities", "DefaultLists_TodoPriorities")]
    public class ToDoListPrioritiesPage : OptionsPageBase
    {
        /// <summary>
        /// Swatch showing the selected priority's color; clicking it opens the color picker. The
        /// designer starts it hidden.
        /// </summary>
        private Panel pnlColor;
        private ListView _lvPriority;
        private ColumnHeader _lvPriorityName;
        private Label _lblPriority;
        private Button _btnAddPriority;
        private Button _btnDelPriority;
        private Button _btnEditPriority;
        private Label _lblSelectColor;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ToDoListPrioritiesPage()
        {
            this.InitializeComponent();
            // Translation runs after InitializeComponent because the controls it relabels must
            // already exist.
            GlobalizatorRegisrty.Globalizator.Translate(this);
        }

        /// <summary>
        /// Load data
        /// </summary>
        public override void LoadSettings()
        {
            // Clearing first keeps repeated loads from duplicating rows.
            this._lvPriority.Items.Clear();
            foreach (Priority priority in PriorityService.GetAllPriority())
            {
                ListViewItem item = this._lvPriority.Items.Add(priority.Title);
                // The Tag holds the Priority itself so the handlers can update or delete it
                // without looking it up again by title.
                item.Tag = priority;
            }
            // The column caption is set here, after translation, which replaces the designer's
            // "Name" text on every load.
            this._lvPriorityName.Text = GetString("ListViewColumnName");
            base.LoadSettings();
        }

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ToDoListPrioritiesPage), name);
        }

        private void btnAddPriority_Click(object sender, EventArgs e)
        {
            RequestForm reqFormPriority = new RequestForm(50);
            reqFormPriority.RequestText = GetString("AddPriority");
            if (reqFormPriority.ShowDialog() == DialogResult.OK)
            {
                // The new priority gets an empty color string, which ConvertToColor later resolves
                // through its fallback branch.
                Priority priorityNew = PriorityService.AddNewPriority(reqFormPriority.Value, string.Empty);
                ListViewItem lvItemPriority = this._lvPriority.Items.Add(priorityNew.Title);
                lvItemPriority.Tag = priorityNew;
                // The guard keeps a key that is already present from being added to the shared map
                // a second time.
                if (!ALBEZO.Controls.ObjectsTree.Priorities.ContainsKey(priorityNew.PriorityID))
                {
                    ALBEZO.Controls.ObjectsTree.Priorities.Add(priorityNew.PriorityID, priorityNew);
                }


            }
        }

        private void btnDelPriority_Click(object sender, EventArgs e)
        {
            // Deletion is refused while one row or fewer remains, so the list keeps at least one
            // priority.
            if (this._lvPriority.Items.Count > 1)
            {
                if (this._lvPriority.SelectedItems.Count == 0) return;
                string title = this._lvPriority.SelectedItems[0].Text;
                if (MessageBox.Show(string.Format(GetString("DeleteItem"), title),
                    ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Priority pr = (Priority)this._lvPriority.SelectedItems[0].Tag;
                    if (PriorityService.DeletePriority(pr))
                    {
                        // The row is removed only if the service reports success, so the list
                        // stays in step with stored data.
                        this._lvPriority.SelectedItems[0].Remove();
                    }
                    if (ALBEZO.Controls.ObjectsTree.Priorities.ContainsKey(pr.PriorityID))
                    {
                        ALBEZO.Controls.ObjectsTree.Priorities.Remove(pr.PriorityID);
                    }
                }
            }
            else
            {
                MessageBox.Show(GetString("DontDeleteItem"), ApplicationInfo.ALBEZO,
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnEditPriority_Click(object sender, EventArgs e)
        {
            if (this._lvPriority.SelectedItems.Count == 0) return;
            RequestForm reqFormPriority = new RequestForm(50);
            reqFormPriority.RequestText = GetString("EditPriority");
            reqFormPriority.Value = this._lvPriority.SelectedItems[0].Text;
            if (reqFormPriority.ShowDialog() == DialogResult.OK)
            {
                string title = reqFormPriority.Value;
                // The duplicate check is exact and case-sensitive and includes the selected row.
                // Submitting an unchanged title therefore shows the "Exist" message, but changing
                // only its casing passes.
                foreach (ListViewItem item in this._lvPriority.Items)
                {
                    if (item.Text.Equals(title))
                    {
                        MessageBox.Show(string.Format(GetString("Exist"), title));
                        return;
                    }
                }
                Priority priority = this._lvPriority.SelectedItems[0].Tag as Priority;
                if (priority != null)
                {
                    // The title is changed on the tagged object before the save, so the object
                    // keeps the new title even if the update reports failure.
                    priority.Title = title;

                    if (PriorityService.UpdatePriorityInfo(priority))
                    {
                        this._lvPriority.SelectedItems[0].Text = priority.Title;
                    }
                }
            }
        }

        private void pnlColor_Click(object sender, EventArgs e)
        {
            if (this._lvPriority.SelectedItems.Count == 0) return;
            ColorDialog dialog = new ColorDialog();
            dialog.AllowFullOpen = false;
            Priority priority = this._lvPriority.SelectedItems[0].Tag as Priority;
            dialog.Color = ConvertToColor(priority.Color);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.pnlColor.BackColor = dialog.Color;
                // Color.Name gives a known color's name, or otherwise eight hex digits in ARGB
                // order, which ConvertToColor can read back.
                priority.Color = dialog.Color.Name;
                if (PriorityService.UpdatePriorityInfo(priority))
                {
                    this._lvPriority.SelectedItems[0].SubItems[1].Text = priority.Color;
                }
            }
        }

        /// <summary>
        /// Turns a stored color string into a Color. The first two characters, the alpha digits,
        /// are skipped and the next three pairs are read as hex red, green and blue. For example,
        /// "ff3366cc" gives r=0x33=51, g=0x66=102 and b=0xcc=204.
        /// </summary>
        private Color ConvertToColor(string ctrColor)
        {
            try
            {
                int r = int.Parse(ctrColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                int g = int.Parse(ctrColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                int b = int.Parse(ctrColor.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                return Color.FromArgb(r, g, b);
            }
            catch
            {
                // Any parse or substring failure lands here. A short name such as "Red" fails
                // Substring(2, 2) and is resolved by name instead.
                return Color.FromName(ctrColor);
            }
        }

        private void _lvPriority_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler returns early when nothing is selected, since the event also fires when
            // the selection is cleared.
            if (this._lvPriority.SelectedItems.Count == 0) return;
            Priority priority = this._lvPriority.SelectedItems[0].Tag as Priority;
            this.pnlColor.BackColor = ConvertToColor(priority.Color);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with code.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlColor = new System.Windows.Forms.Panel();
            this._lvPriority = new System.Windows.Forms.ListView();
            this._lvPriorityName = new System.Windows.Forms.ColumnHeader();
            this._lblPriority = new System.Windows.Forms.Label();
            this._btnAddPriority = new System.Windows.Forms.Button();
            this._btnDelPriority = new System.Windows.Forms.Button();
            this._btnEditPriority = new System.Windows.Forms.Button();
            this._lblSelectColor = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pnlColor
            // 
            this.pnlColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlColor.Location = new System.Drawing.Point(291, 43);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new System.Drawing.Size(25, 25);
            this.pnlColor.TabIndex = 19;
            this.pnlColor.Visible = false;
            this.pnlColor.Click += new System.EventHandler(this.pnlColor_Click);
            // 
            // _lvPriority
            // 
            this._lvPriority.Columns.AddRange(new ColumnHeader[] {
            this._lvPriorityName});
            this._lvPriority.FullRowSelect = true;
            this._lvPriority.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this._lvPriority.HideSelection = false;
            this._lvPriority.HoverSelection = true;
            this._lvPriority.Location = new System.Drawing.Point(6, 19);
            this._lvPriority.MultiSelect = false;
            this._lvPriority.Name = "_lvPriority";
            this._lvPriority.Size = new System.Drawing.Size(251, 144);
            this._lvPriority.TabIndex = 17;
            this._lvPriority.UseCompatibleStateImageBehavior = false;
            this._lvPriority.View = View.Details;
            this._lvPriority.SelectedIndexChanged += new System.EventHandler(this._lvPriority_SelectedIndexChanged);
            // 
            // _lvPriorityName
            // 
            this._lvPriorityName.Text = "Name";
            this._lvPriorityName.Width = 220;
            // 
            // lblPriority
            // 
            this._lblPriority.AutoSize = true;
            this._lblPriority.Location = new System.Drawing.Point(3, 0);
            this._lblPriority.Name = "_lblPriority";
            this._lblPriority.Size = new System.Drawing.Size(41, 13);
            this._lblPriority.TabIndex = 16;
            this._lblPriority.Text = "Priority:";
            this._lblPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddPriority
            // 
            this._btnAddPriority.Location = new System.Drawing.Point(6, 169);
            this._btnAddPriority.Name = "_btnAddPriority";
            this._btnAddPriority.Size = new System.Drawing.Size(75, 23);
            this._btnAddPriority.TabIndex = 20;
            this._btnAddPriority.Text = "Add";
            this._btnAddPriority.Click += new System.EventHandler(this.btnAddPriority_Click);
            // 
            // btnDelPriority
            // 
            this._btnDelPriority.Location = new System.Drawing.Point(94, 169);
            this._btnDelPriority.Name = "_btnDelPriority";
            this._btnDelPriority.Size = new System.Drawing.Size(75, 23);
            this._btnDelPriority.TabIndex = 21;
            this._btnDelPriority.Text = "Delete";
            this._btnDelPriority.Click += new System.EventHandler(this.btnDelPriority_Click);
            // 
            // btnEditPriority
            // 
            this._btnEditPriority.Location = new System.Drawing.Point(182, 169);
            this._btnEditPriority.Name = "_btnEditPriority";
            this._btnEditPriority.Size = new System.Drawing.Size(75, 23);
            this._btnEditPriority.TabIndex = 22;
            this._btnEditPriority.Text = "Edit";
            this._btnEditPriority.Click += new System.EventHandler(this.btnEditPriority_Click);
            // 
            // lblSelectColor
            // 
            this._lblSelectColor.Location = new System.Drawing.Point(267, 19);
            this._lblSelectColor.Name = "_lblSelectColor";
            this._lblSelectColor.Size = new System.Drawing.Size(72, 24);
            this._lblSelectColor.TabIndex = 18;
            this._lblSelectColor.Text = "Click to Select color:";
            this._lblSelectColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lblSelectColor.Visible = false;
            // 
            // ToDoListPrioritiesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this.pnlColor);
            this.Controls.Add(this._lvPriority);
            this.Controls.Add(this._lblPriority);
            this.Controls.Add(this._btnAddPriority);
            this.Controls.Add(this._btnDelPriority);
            this.Controls.Add(this._btnEditPriority);
            this.Controls.Add(this._lblSelectColor);
            this.Name = "ToDoListPrioritiesPage";
            this.Size = new System.Drawing.Size(514, 238);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
