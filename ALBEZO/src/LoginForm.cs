/*
 * Shows a fixed-size, always-on-top login dialog that collects a user name, a password and a
 * remember flag. The constructor builds the controls, translates them, then pre-fills the user box
 * with the last saved user and clears the password. The OK button's enabled state is recomputed
 * from the user box when the form loads and on every key press or text change in either box.
 * Pressing F1 or the help button over a text box shows a localized hint.
 */
namespace ALBEZO.GUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ALBEZO;
    using ALBEZO.Localization;
    using ALBEZO.Common;
    using ALBEZO.Common.Properties;
    using MainSettings = ALBEZO.Common.Properties.MainSettings;

	/// <summary>
	/// Login dialog. The caller reads User, Password and RememberPassword after it closes; OK
	/// closes it with DialogResult.OK.
	/// </summary>
	public class LoginForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label _lbUser;
        private System.Windows.Forms.Label _lbPassword;
        private System.Windows.Forms.TextBox _tbUser;
        private System.Windows.Forms.TextBox _tbPassword;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Button _btnCancel;
        private CheckBox _cbxRemember;
        /// <summary>
        /// Shows the image stored under "pictureBox1.Image" in the form's resources, and is skipped
        /// when tabbing.
        /// </summary>
        private PictureBox pictureBox1;

		public LoginForm()
		{
			// Must run first, because it creates the controls that Translate and the following
			// assignments use.
			InitializeComponent();

            // The caption is set after Translate, so it overrides whatever Translate assigns to
            // the form's Text.
            GlobalizatorRegisrty.Globalizator.Translate( this ); 
            Text = GlobalizatorRegisrty.Globalizator.GetString( "Caption" );

            // Replaces the designer's default texts: the last saved user name, and an empty
            // password.
            _tbUser.Text = MainSettings.Default.LastUser;
            _tbPassword.Text = "";
		}

        /// <summary>
        /// The "Administrator" texts set here are overwritten by the constructor, so the user never
        /// sees them.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoginForm));
            this._lbUser = new System.Windows.Forms.Label();
            this._lbPassword = new System.Windows.Forms.Label();
            this._tbUser = new System.Windows.Forms.TextBox();
            this._tbPassword = new System.Windows.Forms.TextBox();
            this._btnOk = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._cbxRemember = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _lbUser
            // 
            this._lbUser.Location = new System.Drawing.Point(112, 8);
            this._lbUser.Name = "_lbUser";
            this._lbUser.Size = new System.Drawing.Size(64, 23);
            this._lbUser.TabIndex = 0;
            this._lbUser.Text = "User:";
            // 
            // _lbPassword
            // 
            this._lbPassword.Location = new System.Drawing.Point(112, 64);
            this._lbPassword.Name = "_lbPassword";
            this._lbPassword.Size = new System.Drawing.Size(64, 23);
            this._lbPassword.TabIndex = 2;
            this._lbPassword.Text = "Password:";
            // 
            // _tbUser
            // 
            this._tbUser.Location = new System.Drawing.Point(112, 32);
            this._tbUser.Name = "_tbUser";
            this._tbUser.Size = new System.Drawing.Size(216, 20);
            this._tbUser.TabIndex = 1;
            this._tbUser.Text = "Administrator";
            this._tbUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbUser_KeyDown);
            this._tbUser.TextChanged += new System.EventHandler(this._tbUser_TextChanged);
            // 
            // _tbPassword
            // 
            this._tbPassword.Location = new System.Drawing.Point(112, 88);
            this._tbPassword.Name = "_tbPassword";
            this._tbPassword.PasswordChar = '*';
            this._tbPassword.Size = new System.Drawing.Size(216, 20);
            this._tbPassword.TabIndex = 3;
            this._tbPassword.Text = "Administrator";
            this._tbPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbPassword_KeyDown);
            this._tbPassword.TextChanged += new System.EventHandler(this._tbPassword_TextChanged);
            // 
            // _btnOk
            // 
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Enabled = false;
            this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOk.Location = new System.Drawing.Point(344, 8);
            this._btnOk.Name = "_btnOk";
            this._btnOk.TabIndex = 5;
            this._btnOk.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(344, 40);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "Cancel";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(32, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(38, 50);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // _cbxRemember
            // 
            this._cbxRemember.Location = new System.Drawing.Point(112, 112);
            this._cbxRemember.Name = "_cbxRemember";
            this._cbxRemember.Size = new System.Drawing.Size(160, 24);
            this._cbxRemember.TabIndex = 4;
            this._cbxRemember.Text = "Remember my password";
            // 
            // LoginForm
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(426, 143);
            this.Controls.Add(this._cbxRemember);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._tbPassword);
            this.Controls.Add(this._tbUser);
            this.Controls.Add(this._lbPassword);
            this.Controls.Add(this._lbUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enter user name and password";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.LoginForm_Activated);
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LoginForm_HelpRequested);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Looks strings up under the LoginForm type, unlike the form-wide "Caption" lookup.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(LoginForm), name);
        }

        private void LoginForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // MousePos is in screen coordinates, and PointToClient moves it into each box's own
            // coordinates; a point 5 px right of and 3 px below the password box's corner becomes
            // (5,3) and passes the test.
            System.Drawing.Point pos4 = _tbPassword.PointToClient(hlpevent.MousePos);
            System.Drawing.Point pos2 = _tbUser.PointToClient(hlpevent.MousePos);
            // A point counts as over a text box when it is right of and below that box's top-left
            // corner. Both boxes are tested.
            if (pos4.X >= 0 && pos4.Y >= 0 || pos2.X >= 0 && pos2.Y >= 0)
            {
                // The hint text comes from the type-scoped "Default" string, and the box title
                // comes from ApplicationInfo.ALBEZO.
                MessageBox.Show(GetString("Default"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Marks help as handled only for the text boxes; elsewhere default help processing
                // continues.
                hlpevent.Handled = true;
            }
        }

        private void _tbUser_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // OK needs a non-empty user name; an empty password is accepted.
            _btnOk.Enabled = (_tbUser.Text != null && _tbUser.Text.Length > 0);
        }

        /// <summary>
        /// Tests the user box rather than this box, so typing a password never changes OK unless
        /// the user name is empty.
        /// </summary>
        private void _tbPassword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            _btnOk.Enabled = (_tbUser.Text != null && _tbUser.Text.Length > 0);

        }

        private void _tbUser_TextChanged(object sender, System.EventArgs e)
        {
            _btnOk.Enabled = (_tbUser.Text != null && _tbUser.Text.Length > 0);
        }

        private void _tbPassword_TextChanged(object sender, System.EventArgs e)
        {
            _btnOk.Enabled = (_tbUser.Text != null && _tbUser.Text.Length > 0);
        }

        private void LoginForm_Load(object sender, System.EventArgs e)
        {
            // Recomputed here so OK starts enabled when the saved user name is not empty.
            _btnOk.Enabled = (_tbUser.Text != null && _tbUser.Text.Length > 0);
            // Brings the dialog to the foreground with focus once it has loaded.
            Activate();
        }

        /// <summary>
        /// Reads the text box when called, so it returns whatever the box holds at that moment.
        /// </summary>
        public string User
        {
            get
            {
                return _tbUser.Text;
            }
        }

        public string Password
        {
            get
            {
                return _tbPassword.Text;
            }
        }

        /// <summary>
        /// Starts false, because the designer never sets Checked.
        /// </summary>
        public bool RememberPassword
        {
            get
            {
                return _cbxRemember.Checked;
            }
        }

        private void LoginForm_Activated(object sender, System.EventArgs e)
        {
        }
    }
}
