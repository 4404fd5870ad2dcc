/*
 * A fixed modal box whose Description reads and writes the multi-line text. OK and Cancel close it
 * through their DialogResult, and Enter adds a new line because AcceptsReturn is set.
 */
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Edits a grid cell's description in a larger, multi-line box; OK keeps the text.
    /// </summary>
    public class EditDescriptionForm : Form
    {
        private TextBox _txtDescription;
        private Button _btnOK;
        private Button _btnCancel;

        public EditDescriptionForm()
        {
            InitializeComponent();
        }

        public string Description
        {
            get { return _txtDescription.Text; }
            set { _txtDescription.Text = value; }
        }

        private void InitializeComponent()
        {
            _txtDescription = new TextBox();
            _txtDescription.Multiline = true;
            _txtDescription.AcceptsReturn = true;
            _txtDescription.ScrollBars = ScrollBars.Vertical;
            _txtDescription.Location = new System.Drawing.Point(12, 12);
            _txtDescription.Size = new System.Drawing.Size(360, 150);
            _btnOK = new Button();
            _btnOK.Text = "OK";
            _btnOK.DialogResult = DialogResult.OK;
            _btnOK.Location = new System.Drawing.Point(216, 172);
            _btnCancel = new Button();
            _btnCancel.Text = "Cancel";
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(297, 172);

            SuspendLayout();
            Controls.AddRange(new Control[] { _txtDescription, _btnOK, _btnCancel });
            CancelButton = _btnCancel;
            ClientSize = new System.Drawing.Size(384, 207);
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
