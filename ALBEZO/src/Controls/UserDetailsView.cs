/*
 * Edits one User in a form of labelled rows. The User setter copies the entity into the boxes,
 * ValidateView marks bad fields with an ErrorProvider, and Save copies the boxes back and hands
 * the entity to UserService. LimitedView and EnableEpSynchData decide through UpdateVisibility
 * which rows show, and Save writes the hidden rows' values only when they are shown. User must be
 * assigned before Save, and Save does not call ValidateView itself. Every edit in a box is relayed
 * as UserDetailChanged.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Localization;

namespace ALBEZO.Controls
{
    /// <summary>
    /// A user's details: display name, login and e-mail; the full view adds the password (typed
    /// twice) and the hourly rate, and the web login and password when EnableEpSynchData is set.
    /// The fields are filled from User and written back to it by Save. Strong validation (for
    /// synchronization) also requires a valid e-mail address.
    /// </summary>
    public class UserDetailsView : UserControl
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private Label _lbDisplayName;
        private TextBox _txtDisplayName;
        private Label _lbUserName;
        private TextBox _txtUserName;
        private Label _lbEmail;
        private TextBox _txtEmail;
        private Label _lbPassword;
        private TextBox _txtPassword;
        private Label _lbConfirmPassword;
        private TextBox _txtConfirmPassword;
        private Label _lbRate;
        private NumericUpDown _numRate;
        private Label _lbWebLogin;
        private TextBox _txtWebLogin;
        private Label _lbWebPassword;
        private TextBox _txtWebPassword;
        private ErrorProvider _errorProvider;

        /// <summary>
        /// Null until User is assigned; Save writes into this same object.
        /// </summary>
        private User _user;
        /// <summary>
        /// Backing fields for LimitedView and EnableEpSynchData; both setters rerun
        /// UpdateVisibility.
        /// </summary>
        private bool _limitedView;
        private bool _enableEpSynchData;

        /// <summary>
        /// Raised when any field is edited.
        /// </summary>
        public event EventHandler UserDetailChanged;

        public UserDetailsView()
        {
            // The loop below walks Controls, which AddField fills inside InitializeComponent, so
            // this must come first; all eight fields, the NumericUpDown included, get the relay.
            InitializeComponent();
            GlobalizatorRegisrty.Globalizator.Translate(this);
            // Text set by code raises TextChanged too, so assigning User also raises
            // UserDetailChanged for each text box whose text changes.
            foreach (Control control in Controls)
                if (control is TextBox || control is NumericUpDown)
                    control.TextChanged += delegate { if (UserDetailChanged != null) UserDetailChanged(this, EventArgs.Empty); };
        }

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(UserDetailsView), name);
        }

        /// <summary>
        /// When set, ValidateView rejects an empty e-mail as well as a malformed one.
        /// </summary>
        public bool EnableStrongValidation { get; set; }

        /// <summary>
        /// Only display name, login and e-mail.
        /// </summary>
        public bool LimitedView
        {
            get { return _limitedView; }
            set { _limitedView = value; UpdateVisibility(); }
        }

        /// <summary>
        /// The web login and password used by synchronization are shown (full view only).
        /// </summary>
        public bool EnableEpSynchData
        {
            get { return _enableEpSynchData; }
            set { _enableEpSynchData = value; UpdateVisibility(); }
        }

        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                _txtDisplayName.Text = _user.DisplayName;
                _txtUserName.Text = _user.UserName;
                _txtEmail.Text = _user.Email;
                // The stored password is not shown; left empty, Save keeps it.
                _txtPassword.Text = _txtConfirmPassword.Text = string.Empty;
                // NumericUpDown.Value throws outside Minimum..Maximum (0..100000 here), so the
                // rate is clamped first: -5 shows as 0, 250000 as 100000.
                _numRate.Value = System.Math.Min(_numRate.Maximum, System.Math.Max(0, _user.Rate));
                _txtWebLogin.Text = _user.WebLogin;
                _txtWebPassword.Text = _user.WebPassword;
            }
        }

        /// <summary>
        /// True for an address of the form name@domain.zone.
        /// </summary>
        public static bool ValidateEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && EmailRegex.IsMatch(email.Trim());
        }

        /// <summary>
        /// Marks each wrong field; true when there is none.
        /// </summary>
        public bool ValidateView()
        {
            // &= rather than && so every SetError runs and each wrong field gets its mark, not
            // only the first. The e-mail is checked only when strong validation is on or something
            // was typed, and the password pair only in the full view, with the mark on the confirm
            // box.
            bool valid = SetError(_txtDisplayName, _txtDisplayName.Text.Trim().Length == 0, "DisplayNameRequired");
            valid &= SetError(_txtUserName, _txtUserName.Text.Trim().Length == 0, "UserNameRequired");
            valid &= SetError(_txtEmail, (EnableStrongValidation || _txtEmail.Text.Trim().Length > 0) && !ValidateEmail(_txtEmail.Text), "WrongEmail");
            valid &= SetError(_txtConfirmPassword, !LimitedView && _txtPassword.Text != _txtConfirmPassword.Text, "PasswordsDiffer");
            return valid;
        }

        private bool SetError(Control control, bool wrong, string message)
        {
            // An empty message clears the icon, so a field fixed since the last call loses its
            // mark.
            _errorProvider.SetError(control, wrong ? GetString(message) : string.Empty);
            return !wrong;
        }

        /// <summary>
        /// Writes the fields to User and saves it; a new password (full view) is stored hashed
        /// when codePassword is set, an empty one keeps the old.
        /// </summary>
        public void Save(bool codePassword)
        {
            // Names and e-mail are trimmed; the web login and password are written as typed.
            _user.DisplayName = _txtDisplayName.Text.Trim();
            _user.UserName = _txtUserName.Text.Trim();
            _user.Email = _txtEmail.Text.Trim();
            // An empty password box means keep the current password; in the limited view the box
            // is ignored.
            bool newPassword = !LimitedView && _txtPassword.Text.Length > 0;
            if (newPassword)
                _user.Password = _txtPassword.Text;
            if (!LimitedView)
                _user.Rate = _numRate.Value;
            // Only written when these rows are visible: full view with EnableEpSynchData.
            if (!LimitedView && EnableEpSynchData)
            {
                _user.WebLogin = _txtWebLogin.Text;
                _user.WebPassword = _txtWebPassword.Text;
            }
            // The flag is true only with a newly typed password, so an unchanged password is not
            // passed with codePassword set.
            UserService.Save(_user, codePassword && newPassword);
        }

        private void UpdateVisibility()
        {
            // Web rows need both the full view and EnableEpSynchData; the first three rows are not
            // touched here.
            _lbPassword.Visible = _txtPassword.Visible = !_limitedView;
            _lbConfirmPassword.Visible = _txtConfirmPassword.Visible = !_limitedView;
            _lbRate.Visible = _numRate.Visible = !_limitedView;
            _lbWebLogin.Visible = _txtWebLogin.Visible = !_limitedView && _enableEpSynchData;
            _lbWebPassword.Visible = _txtWebPassword.Visible = !_limitedView && _enableEpSynchData;
        }

        private void AddField(Label label, string name, string text, Control field, int row)
        {
            label.Name = "_lb" + name;
            label.Text = text;
            // Rows are 25 px apart and each label sits 3 px below its field so the texts line up:
            // row 3 puts the label at y 82 and the field at y 79.
            label.Location = new System.Drawing.Point(4, 7 + row * 25);
            label.Size = new System.Drawing.Size(120, 16);
            // The control name is a prefix plus name, _txt for a TextBox and _num otherwise;
            // TabIndex follows the row, so Tab walks top to bottom.
            field.Name = (field is TextBox ? "_txt" : "_num") + name;
            field.Location = new System.Drawing.Point(130, 4 + row * 25);
            field.Size = new System.Drawing.Size(250, 20);
            field.TabIndex = row;
            Controls.Add(label);
            Controls.Add(field);
        }

        /// <summary>
        /// Eight rows, 0 to 7; the last field ends at y 199 (4 + 7*25 + 20), inside the 204 px
        /// height. The closing UpdateVisibility applies the default: full view without web rows.
        /// </summary>
        private void InitializeComponent()
        {
            this._lbDisplayName = new Label();
            this._txtDisplayName = new TextBox();
            this._lbUserName = new Label();
            this._txtUserName = new TextBox();
            this._lbEmail = new Label();
            this._txtEmail = new TextBox();
            this._lbPassword = new Label();
            this._txtPassword = new TextBox();
            this._lbConfirmPassword = new Label();
            this._txtConfirmPassword = new TextBox();
            this._lbRate = new Label();
            this._numRate = new NumericUpDown();
            this._lbWebLogin = new Label();
            this._txtWebLogin = new TextBox();
            this._lbWebPassword = new Label();
            this._txtWebPassword = new TextBox();
            this._errorProvider = new ErrorProvider();
            this.SuspendLayout();
            this._txtDisplayName.MaxLength = 50;
            this._txtUserName.MaxLength = 50;
            this._txtEmail.MaxLength = 100;
            this._txtPassword.UseSystemPasswordChar = true;
            this._txtConfirmPassword.UseSystemPasswordChar = true;
            this._txtWebPassword.UseSystemPasswordChar = true;
            this._numRate.DecimalPlaces = 2;
            this._numRate.Maximum = 100000;
            AddField(this._lbDisplayName, "DisplayName", "Display name:", this._txtDisplayName, 0);
            AddField(this._lbUserName, "UserName", "Login:", this._txtUserName, 1);
            AddField(this._lbEmail, "Email", "E-mail:", this._txtEmail, 2);
            AddField(this._lbPassword, "Password", "Password:", this._txtPassword, 3);
            AddField(this._lbConfirmPassword, "ConfirmPassword", "Confirm password:", this._txtConfirmPassword, 4);
            AddField(this._lbRate, "Rate", "Hourly rate:", this._numRate, 5);
            AddField(this._lbWebLogin, "WebLogin", "Web login:", this._txtWebLogin, 6);
            AddField(this._lbWebPassword, "WebPassword", "Web password:", this._txtWebPassword, 7);
            this._errorProvider.ContainerControl = this;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Name = "UserDetailsView";
            this.Size = new System.Drawing.Size(411, 204);
            this.ResumeLayout(false);
            UpdateVisibility();
        }
    }
}
