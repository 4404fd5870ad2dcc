/*
 * A fixed dialog with a label, one text box and OK and Cancel buttons. The caller sets
 * RequestText, and Value if wanted, before ShowDialog, then reads Value after OK.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Asks for one line of text: RequestText is the question, Value the answer (OK) or the
    /// text to start from.
    /// </summary>
    public class RequestForm : Form
    {
        private Label _lbRequest;
        private TextBox _txtValue;
        private Button _btnOK;
        private Button _btnCancel;

        public RequestForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The answer is at most maxLength characters long.
        /// </summary>
        public RequestForm(int maxLength) : this()
        {
            // Runs after this() has built the text box that MaxLength is set on.
            _txtValue.MaxLength = maxLength;
        }

        public string RequestText
        {
            get { return _lbRequest.Text; }
            set { _lbRequest.Text = value; }
        }

        public string Value
        {
            get { return _txtValue.Text; }
            set { _txtValue.Text = value; }
        }

        /// <summary>
        /// AcceptButton and CancelButton below let Enter and Esc close the dialog with OK or
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            _lbRequest = new Label();
            _lbRequest.Location = new System.Drawing.Point(12, 12);
            _lbRequest.Size = new System.Drawing.Size(300, 16);
            _txtValue = new TextBox();
            _txtValue.Location = new System.Drawing.Point(12, 32);
            _txtValue.Size = new System.Drawing.Size(300, 20);
            _btnOK = new Button();
            _btnOK.Text = "OK";
            _btnOK.DialogResult = DialogResult.OK;
            _btnOK.Location = new System.Drawing.Point(156, 64);
            _btnCancel = new Button();
            _btnCancel.Text = "Cancel";
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(237, 64);

            SuspendLayout();
            Controls.AddRange(new Control[] { _lbRequest, _txtValue, _btnOK, _btnCancel });
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
            ClientSize = new System.Drawing.Size(324, 99);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ApplicationInfo.ALBEZO;
            ResumeLayout(false);
        }
    }
}
