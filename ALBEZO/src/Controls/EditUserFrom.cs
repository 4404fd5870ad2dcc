/*
 * Shows a user's details in a limited UserDetailsView as a modal dialog that will not close while
 * the view fails validation. The Closing handler cancels any close whose validation fails. OK and
 * Cancel each detach that handler first, and OK does so only after validation passes and the view
 * is saved. The User property hands the view's user back to the caller once the dialog returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ALBEZO.Controls
{
    public partial class EditUserFrom : Form
    {
        public EditUserFrom(ALBEZO.BusinessLogic.Entities.User user, bool useStrongValidation)
        {
            InitializeComponent();

            this.Load += new EventHandler(EditUserFrom_Load);
            this.Closing += new CancelEventHandler(EditUserFrom_Closing);

            this._userDetailsView.EnableStrongValidation = useStrongValidation;
            this._userDetailsView.User = user;
            this._userDetailsView.UserDetailChanged += new EventHandler(_userDetailsView_UserDetailChanged);
        }

        private void _userDetailsView_UserDetailChanged(object sender, EventArgs e)
        {
            this._userDetailsView.ValidateView();
        }

        public ALBEZO.BusinessLogic.Entities.User User
        {
            get { return _userDetailsView.User; }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            if (this._userDetailsView.ValidateView())
            {
                // Detached so the Close below does not run validation a second time.
                this.Closing -= EditUserFrom_Closing;
                this._userDetailsView.Save(false);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel, so the form closes after this
            // click; detaching first lets it close even with invalid details.
            this.Closing -= EditUserFrom_Closing;
        }

        private void EditUserFrom_Load(object sender, EventArgs e)
        {
            this._userDetailsView.ValidateView();
        }

        private void EditUserFrom_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = !this._userDetailsView.ValidateView();
        }

    }
}
