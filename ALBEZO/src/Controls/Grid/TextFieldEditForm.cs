/*
 * A fixed dialog with a multiline text box and three buttons: Save and Save for All set the OK
 * result and then raise SaveCurrent or SaveAll, while Cancel closes it with Cancel. The caller
 * sets EditedText before showing it, and reads it in the handler or after the dialog returns.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Controls.Grid
{
    /// <summary>
    /// Edits a text field of an item from its grid cell: Save keeps it for the current item
    /// (SaveCurrent), Save for All for every item (SaveAll).
    /// </summary>
    public class TextFieldEditForm : Form
    {
        private readonly TextBox _txtText = new TextBox();

        public event EventHandler SaveCurrent;
        public event EventHandler SaveAll;

        public TextFieldEditForm()
        {
            _txtText.Multiline = true;
            _txtText.AcceptsReturn = true;
            _txtText.ScrollBars = ScrollBars.Vertical;
            _txtText.Location = new System.Drawing.Point(12, 12);
            _txtText.Size = new System.Drawing.Size(360, 150);
            Button save = NewButton("Save", 113);
            save.Click += delegate { Raise(SaveCurrent); };
            Button saveAll = NewButton("Save for All", 194);
            saveAll.Click += delegate { Raise(SaveAll); };
            Button cancel = NewButton("Cancel", 297);
            cancel.DialogResult = DialogResult.Cancel;
            Controls.Add(_txtText);
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(384, 207);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ApplicationInfo.ALBEZO;
        }

        public string EditedText
        {
            get { return _txtText.Text; }
            set { _txtText.Text = value; }
        }

        private Button NewButton(string text, int x)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new System.Drawing.Point(x, 172);
            // Captions longer than six characters, such as "Save for All", get a 100-pixel button;
            // the x positions passed in leave room for it, e.g. 194 + 100 ends before Cancel at
            // 297.
            button.Width = text.Length > 6 ? 100 : 75;
            Controls.Add(button);
            return button;
        }

        private void Raise(EventHandler handler)
        {
            // The OK result is set before the handler runs, so a modally shown form closes once
            // the click is handled.
            DialogResult = DialogResult.OK;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
