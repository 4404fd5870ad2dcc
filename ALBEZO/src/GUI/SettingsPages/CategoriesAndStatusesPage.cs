/*
 * Shows three side-by-side lists, categories plain and the two status kinds with checkboxes,
 * refilled by LoadSettings. Add, Edit and Delete ask for a name through RequestName and act on
 * _lvCurrent, picking the service by list or by the Tag's type, then patch the list item or
 * reload. Ticking or clearing a status box writes its Disabled flag at once; _loading keeps the
 * refill from doing so.
 */
using System;
using System.Data;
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
    /// Options page for the default lists that new projects copy: task categories, project
    /// statuses and task statuses (through the New*Service classes). Rows keep their category
    /// DataRow or status object in Tag; a checked status is in use, an unchecked one disabled.
    /// </summary>
    [OptionsPageDescription("Default lists", "Categories & statuses", "DefaultLists_CategoriesAndStatuses")]
    [SystemModuleSecurity(Roles.Administrator)]
    [SystemVersionSecurity(Versions.Professional)]
    public class CategoriesAndStatusesPage : OptionsPageBase
    {
        private Label _lbCategories;
        private Label _lbProjectStatuses;
        private Label _lbTaskStatuses;
        private ListView _lvCategories;
        private ListView _lvProjectStatuses;
        private ListView _lvTaskStatuses;
        private Button _btnAdd;
        private Button _btnEdit;
        private Button _btnDelete;
        /// <summary>
        /// The list the buttons act on; it starts as the categories list and changes only when
        /// another list gets focus, so clicking a button keeps it.
        /// </summary>
        private ListView _lvCurrent;
        /// <summary>
        /// True while LoadSettings refills the lists, so status_ItemChecked ignores the checks it
        /// sets.
        /// </summary>
        private bool _loading;

        public CategoriesAndStatusesPage()
        {
            InitializeComponent();
            GlobalizatorRegisrty.Globalizator.Translate(this);
            _lvCurrent = _lvCategories;
        }

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(CategoriesAndStatusesPage), name);
        }

        public override void LoadSettings()
        {
            _loading = true;
            _lvCategories.Items.Clear();
            // Category items show the Name column and keep the DataRow, whose ID column Edit uses
            // later.
            foreach (DataRow row in NewCategoriesService.GetAllCategories())
                _lvCategories.Items.Add(row["Name"].ToString()).Tag = row;
            _lvProjectStatuses.Items.Clear();
            foreach (NewProjectStatus status in NewProjectsStatusService.GetAllStatuses())
                AddStatusItem(_lvProjectStatuses, status.Name, status.Disabled, status);
            _lvTaskStatuses.Items.Clear();
            foreach (NewTaskStatus status in NewTasksStatusService.GetAllStatuses())
                AddStatusItem(_lvTaskStatuses, status.Name, status.Disabled, status);
            _loading = false;
            base.LoadSettings();
        }

        private static void AddStatusItem(ListView list, string name, bool disabled, object status)
        {
            ListViewItem item = list.Items.Add(name);
            // Checked is set before Tag, so any ItemChecked raised here finds no status object and
            // writes nothing, even during Add when _loading is false.
            item.Checked = !disabled;
            item.Tag = status;
        }

        /// <summary>
        /// The buttons act on the list last clicked; Delete does not apply to task statuses,
        /// which the service only disables.
        /// </summary>
        private void list_Enter(object sender, EventArgs e)
        {
            _lvCurrent = (ListView)sender;
            _btnDelete.Enabled = _lvCurrent != _lvTaskStatuses;
        }

        /// <summary>
        /// Asks for a name; an empty one or one the list already holds (other than the row being
        /// renamed) is refused.
        /// </summary>
        private string RequestName(string request, string value, ListViewItem edited)
        {
            RequestForm rForm = new RequestForm(50);
            rForm.RequestText = GetString(request);
            rForm.Value = value;
            // Cancel or a blank name gives null, which each caller treats as no change.
            if (rForm.ShowDialog() != DialogResult.OK || rForm.Value.Trim().Length == 0)
                return null;
            foreach (ListViewItem item in _lvCurrent.Items)
            {
                // Compared trimmed and case-insensitively: with Open in the list, " open " is
                // refused; the edited item is skipped, so a rename may change only the case.
                if (item != edited && string.Compare(item.Text, rForm.Value.Trim(), true) == 0)
                {
                    MessageBox.Show(string.Format(GetString("Exist"), rForm.Value), ApplicationInfo.ALBEZO);
                    return null;
                }
            }
            return rForm.Value.Trim();
        }

        private void _btnAdd_Click(object sender, EventArgs e)
        {
            string name = RequestName("AddItem", string.Empty, null);
            if (name == null)
                return;
            if (_lvCurrent == _lvCategories)
            {
                // Categories are reloaded so the new row arrives as a DataRow; this also refills
                // both status lists.
                NewCategoriesService.InsertCategory(name);
                LoadSettings();
            }
            else if (_lvCurrent == _lvProjectStatuses)
            {
                NewProjectStatus status = new NewProjectStatus();
                status.Name = name;
                // A status list just gains a checked item holding the object InsertStatus returns.
                AddStatusItem(_lvCurrent, name, false, NewProjectsStatusService.InsertStatus(status));
            }
            else
            {
                NewTaskStatus status = new NewTaskStatus();
                status.Name = name;
                AddStatusItem(_lvCurrent, name, false, NewTasksStatusService.InsertStatus(status));
            }
        }

        private void _btnEdit_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so the first selected item is the only one.
            if (_lvCurrent.SelectedItems.Count == 0) return;
            ListViewItem item = _lvCurrent.SelectedItems[0];
            string name = RequestName("EditItem", item.Text, item);
            if (name == null)
                return;
            // Categories are renamed by their ID column, statuses through their own object.
            if (item.Tag is DataRow)
                NewCategoriesService.UpdateCategory(Convert.ToInt32(((DataRow)item.Tag)["ID"]), name);
            else if (item.Tag is NewProjectStatus)
            {
                ((NewProjectStatus)item.Tag).Name = name;
                NewProjectsStatusService.UpdateStatus((NewProjectStatus)item.Tag);
            }
            else
            {
                ((NewTaskStatus)item.Tag).Name = name;
                NewTasksStatusService.UpdateStatus((NewTaskStatus)item.Tag);
            }
            item.Text = name;
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            if (_lvCurrent.SelectedItems.Count == 0 || _lvCurrent == _lvTaskStatuses) return;
            ListViewItem item = _lvCurrent.SelectedItems[0];
            if (MessageBox.Show(string.Format(GetString("DeleteItem"), item.Text), ApplicationInfo.ALBEZO,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // A category is deleted by its shown name, not its ID; anything else here is a project
            // status, since task statuses were turned away above.
            if (item.Tag is DataRow)
                NewCategoriesService.DeleteCategory(item.Text);
            else
                NewProjectsStatusService.DeleteStatus((NewProjectStatus)item.Tag);
            item.Remove();
        }

        private void status_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_loading) return;
            // Disabled is set to the inverse of Checked before saving; project statuses go through
            // UpdateStatusDisabled, task statuses through UpdateStatus.
            if (e.Item.Tag is NewProjectStatus)
            {
                ((NewProjectStatus)e.Item.Tag).Disabled = !e.Item.Checked;
                NewProjectsStatusService.UpdateStatusDisabled((NewProjectStatus)e.Item.Tag);
            }
            else if (e.Item.Tag is NewTaskStatus)
            {
                ((NewTaskStatus)e.Item.Tag).Disabled = !e.Item.Checked;
                NewTasksStatusService.UpdateStatus((NewTaskStatus)e.Item.Tag);
            }
        }

        private static ListView NewList(string name, int left, bool checkBoxes)
        {
            ListView list = new ListView();
            list.Name = name;
            list.CheckBoxes = checkBoxes;
            list.FullRowSelect = true;
            // Keeps the selected row highlighted while a button has the focus.
            list.HideSelection = false;
            list.MultiSelect = false;
            list.HeaderStyle = ColumnHeaderStyle.None;
            list.View = View.Details;
            // One 120 px column with no header in Details view gives one line per item.
            list.Columns.Add(string.Empty, 120);
            list.Location = new System.Drawing.Point(left, 24);
            list.Size = new System.Drawing.Size(140, 200);
            return list;
        }

        /// <summary>
        /// Lists sit 148 px apart at x 4, 152 and 300, with checkboxes only on the two status
        /// lists; Enter is wired on all three and ItemChecked only on the status lists.
        /// </summary>
        private void InitializeComponent()
        {
            this._lbCategories = new System.Windows.Forms.Label();
            this._lbProjectStatuses = new System.Windows.Forms.Label();
            this._lbTaskStatuses = new System.Windows.Forms.Label();
            this._lvCategories = NewList("_lvCategories", 4, false);
            this._lvProjectStatuses = NewList("_lvProjectStatuses", 152, true);
            this._lvTaskStatuses = NewList("_lvTaskStatuses", 300, true);
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnEdit = new System.Windows.Forms.Button();
            this._btnDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            this._lbCategories.AutoSize = true;
            this._lbCategories.Location = new System.Drawing.Point(4, 6);
            this._lbCategories.Name = "_lbCategories";
            this._lbCategories.Text = "Task categories:";
            this._lbProjectStatuses.AutoSize = true;
            this._lbProjectStatuses.Location = new System.Drawing.Point(152, 6);
            this._lbProjectStatuses.Name = "_lbProjectStatuses";
            this._lbProjectStatuses.Text = "Project statuses:";
            this._lbTaskStatuses.AutoSize = true;
            this._lbTaskStatuses.Location = new System.Drawing.Point(300, 6);
            this._lbTaskStatuses.Name = "_lbTaskStatuses";
            this._lbTaskStatuses.Text = "Task statuses:";
            // 
            // lists
            // 
            this._lvCategories.Enter += new System.EventHandler(this.list_Enter);
            this._lvProjectStatuses.Enter += new System.EventHandler(this.list_Enter);
            this._lvTaskStatuses.Enter += new System.EventHandler(this.list_Enter);
            this._lvProjectStatuses.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.status_ItemChecked);
            this._lvTaskStatuses.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.status_ItemChecked);
            // 
            // buttons
            // 
            this._btnAdd.Location = new System.Drawing.Point(4, 232);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(75, 23);
            this._btnAdd.Text = "Add";
            this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
            this._btnEdit.Location = new System.Drawing.Point(86, 232);
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(75, 23);
            this._btnEdit.Text = "Edit";
            this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
            this._btnDelete.Location = new System.Drawing.Point(168, 232);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(75, 23);
            this._btnDelete.Text = "Delete";
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // CategoriesAndStatusesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this._lbCategories);
            this.Controls.Add(this._lbProjectStatuses);
            this.Controls.Add(this._lbTaskStatuses);
            this.Controls.Add(this._lvCategories);
            this.Controls.Add(this._lvProjectStatuses);
            this.Controls.Add(this._lvTaskStatuses);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._btnEdit);
            this.Controls.Add(this._btnDelete);
            this.Name = "CategoriesAndStatusesPage";
            this.Size = new System.Drawing.Size(450, 265);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
