/*
 * Shows the users in a checkable list so the operator can pick accounts to delete until the user
 * count fits a maximum. The constructor fills the list and the note. Each check change decides
 * whether OK is enabled. OK makes a backup, ignoring any failure, and then deletes the checked
 * users inside one transaction scope. The user with id 1 is shown in red and is never counted as
 * selected. Other buttons open license registration or the order web page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using System.Transactions;
using ALBEZO.Localization;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    public class CorrectingUserCountForm : Form
    {
        /// <summary>
        /// Allowed number of users; with _users.Count it sets how many rows must be checked before
        /// OK is enabled.
        /// </summary>
        private readonly int _maxUserCount;       
        private readonly UserCollection _users;
        private ListView _lvUsers;
        private Button _btnCancel;
        private Button _btnOK;
        private ColumnHeader _chDisplayName;
        private ColumnHeader _chLogin;
        private ColumnHeader _chRole;
        private ColumnHeader _chNotice;
        private Label _lbNote;
        private Button _btnAddLicense;
        private Button _btnBuyLicense;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
         
        private System.ComponentModel.IContainer components = null;

        public CorrectingUserCountForm(int maxUserCount, UserCollection users)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            GlobalizatorRegisrty.Globalizator.Translate(this);

            _maxUserCount = maxUserCount;
            _users = users;

            FillListView(_users);
            // The note is assigned after translation, so the formatted counts are what the label
            // finally shows, e.g. 7 users against a maximum of 5.
            _lbNote.Text =
                string.Format(GetString("Note"),
                              users.Count,
                              maxUserCount);
        }
        private static string GetString (string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString (typeof (CorrectingUserCountForm), name);
        }
        /// <summary>
        /// Each row's Tag keeps its User for SelectedUsers. The role column shows the raw RoleId
        /// number.
        /// </summary>
        private void FillListView(UserCollection users)
        {                           
            foreach (User user in users)
            {
                ListViewItem li = _lvUsers.Items.Add(user.DisplayName);
                li.Tag = user;
                li.SubItems.Add(user.UserName);
                li.SubItems.Add(user.RoleId.ToString());

                // The user with id 1 gets a notice and red text; SelectedUsers skips this row even
                // when it is checked.
                li.SubItems.Add((user.UserId == 1) ? "Cannot delete embedded user" : "");
                li.ForeColor = (user.UserId == 1) ? System.Drawing.Color.Red : System.Drawing.Color.Black;
            }            
        }

        private void CorrectingUserCountForm_Shown(object sender, EventArgs e)
        {
            Activate();
        }

        /// <summary>
        /// Builds a new list on every read, keeping checked rows in list order and leaving out user
        /// id 1.
        /// </summary>
        private List<User> SelectedUsers
        {
            get
            {
                List<User> result = new List<User>();
                foreach (ListViewItem li in _lvUsers.Items)
                {
                    if ((((User)(li.Tag)).UserId != 1) && (li.Checked))
                    {
                        result.Add(((User)(li.Tag)));
                    }
                }
                return result;
            } 
        }

        private void _lvUsers_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // The excess is users minus maximum: with 7 users and a maximum of 5, at least 2 must
            // be checked. If the count is already within the maximum, any check change enables OK.
            // OK starts disabled and changes only on these events.
            _btnOK.Enabled = (SelectedUsers.Count >= _users.Count - _maxUserCount);
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Any exception from the backup is swallowed, so the deletions still run.
            try
            {
                ExporterHelper exportHelper = new ExporterHelper();
                exportHelper.CreateBackup();
            }
            catch { }

            // If a Delete throws, Complete is never reached and the scope is disposed without
            // committing. The button's DialogResult closes the form after this handler.
            using (TransactionScope scope = new TransactionScope())
            {
                foreach (User user in SelectedUsers)
                {
                    UserService.Delete(user);
                }
                scope.Complete();
            }
        }

        private void _btnAddLicense_Click(object sender, EventArgs e)
        {
            RegisterHelper.Default.Register(DateTime.Today, true, this);
        }

        private void ApplicationRestart()
        {
            // The relaunch of ALBEZO.exe runs on a separate thread, and Application.Exit follows
            // at once.
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            System.Threading.Thread thrProcesApplicationDownload = new System.Threading.Thread(processApplicationDownload);
            thrProcesApplicationDownload.Start();
            Application.Exit();
        }

        private void processApplicationDownload()
        {
            System.Diagnostics.ProcessStartInfo si = new System.Diagnostics.ProcessStartInfo(NavigationHelper.WorkingFolder + "\\ALBEZO.exe");
            si.WorkingDirectory = NavigationHelper.WorkingFolder;
            System.Diagnostics.Process.Start(si);
        }

        private void _btnBuyLicense_Click(object sender, EventArgs e)
        {
            // Process.Start hands the URL to the system's default handler; a failure is shown in
            // an error box.
            String urlPrivate = "http://www.shop.example/order/";

            try
            {
                System.Diagnostics.Process ProcPrivateUser = System.Diagnostics.Process.Start(urlPrivate);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorrectingUserCountForm));
            this._lvUsers = new System.Windows.Forms.ListView();
            this._chDisplayName = new System.Windows.Forms.ColumnHeader();
            this._chLogin = new System.Windows.Forms.ColumnHeader();
            this._chRole = new System.Windows.Forms.ColumnHeader();
            this._chNotice = new System.Windows.Forms.ColumnHeader();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._lbNote = new System.Windows.Forms.Label();
            this._btnAddLicense = new System.Windows.Forms.Button();
            this._btnBuyLicense = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lvUsers
            // 
            this._lvUsers.AllowDrop = true;
            this._lvUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lvUsers.CheckBoxes = true;
            this._lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chDisplayName,
            this._chLogin,
            this._chRole,
            this._chNotice});
            this._lvUsers.GridLines = true;
            this._lvUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvUsers.Location = new System.Drawing.Point(12, 59);
            this._lvUsers.MultiSelect = false;
            this._lvUsers.Name = "_lvUsers";
            this._lvUsers.Size = new System.Drawing.Size(588, 223);
            this._lvUsers.TabIndex = 0;
            this._lvUsers.UseCompatibleStateImageBehavior = false;
            this._lvUsers.View = System.Windows.Forms.View.Details;
            this._lvUsers.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._lvUsers_ItemChecked);
            // 
            // _chDisplayName
            // 
            this._chDisplayName.Text = "Display name";
            this._chDisplayName.Width = 130;
            // 
            // _chLogin
            // 
            this._chLogin.Text = "Login";
            this._chLogin.Width = 105;
            // 
            // _chRole
            // 
            this._chRole.Text = "Role";
            this._chRole.Width = 113;
            // 
            // _chNotice
            // 
            this._chNotice.Text = "Notice";
            this._chNotice.Width = 129;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(525, 291);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Enabled = false;
            this._btnOK.Location = new System.Drawing.Point(444, 291);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _lbNote
            // 
            this._lbNote.Location = new System.Drawing.Point(13, 13);
            this._lbNote.Name = "_lbNote";
            this._lbNote.Size = new System.Drawing.Size(587, 43);
            this._lbNote.TabIndex = 3;
            this._lbNote.Text = resources.GetString("_lbNote.Text");
            // 
            // _btnAddLicense
            // 
            this._btnAddLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAddLicense.Location = new System.Drawing.Point(350, 291);
            this._btnAddLicense.Name = "_btnAddLicense";
            this._btnAddLicense.Size = new System.Drawing.Size(88, 23);
            this._btnAddLicense.TabIndex = 4;
            this._btnAddLicense.Text = "Add license...";
            this._btnAddLicense.UseVisualStyleBackColor = true;
            this._btnAddLicense.Click += new System.EventHandler(this._btnAddLicense_Click);
            // 
            // _btnBuyLicense
            // 
            this._btnBuyLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnBuyLicense.Location = new System.Drawing.Point(257, 291);
            this._btnBuyLicense.Name = "_btnBuyLicense";
            this._btnBuyLicense.Size = new System.Drawing.Size(87, 23);
            this._btnBuyLicense.TabIndex = 5;
            this._btnBuyLicense.Text = "Buy license";
            this._btnBuyLicense.UseVisualStyleBackColor = true;
            this._btnBuyLicense.Click += new System.EventHandler(this._btnBuyLicense_Click);
            // 
            // CorrectingUserCountForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(612, 326);
            this.Controls.Add(this._btnBuyLicense);
            this.Controls.Add(this._btnAddLicense);
            this.Controls.Add(this._lbNote);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._lvUsers);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CorrectingUserCountForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "user";
            this.Shown += new System.EventHandler(this.CorrectingUserCountForm_Shown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
