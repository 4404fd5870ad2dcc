using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Localization;

namespace ALBEZO.Controls
{
    /// <summary>
    /// A dialog that adds one entry through the pane for its entity type, with the customer,
    /// project and task it is given already chosen (null leaves a choice empty).
    /// </summary>
    public class EntityForm : Form
    {
        private IEntityPane _pane;
        private FlowLayoutPanel _panelButtons;
        private Button _btnOK;
        private Button _btnCancel;

        public EntityForm(EntityType entityType, Customer customer, Project project, Task task)
        {
            switch (entityType)
            {
                case EntityType.TimeLog:
                    _pane = new TimeEntryPane();
                    break;
                default:
                    throw new NotSupportedException(entityType.ToString());
            }

            InitializeComponent();
            GlobalizatorRegisrty.Globalizator.Translate(this);

            _pane.EntityPane.SelectedCustomer = customer;
            _pane.EntityPane.SelectedProject = project;
            _pane.EntityPane.SelectedTask = task;
        }

        private void InitializeComponent()
        {
            UserControl pane = _pane.GetAsUserControl();
            pane.Dock = DockStyle.Top;

            _btnOK = new Button();
            _btnOK.Name = "_btnOK";
            _btnOK.Text = "OK";
            _btnOK.Click += new EventHandler(_btnOK_Click);
            _btnCancel = new Button();
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Text = "Cancel";
            _btnCancel.DialogResult = DialogResult.Cancel;

            _panelButtons = new FlowLayoutPanel();
            _panelButtons.Name = "_panelButtons";
            _panelButtons.FlowDirection = FlowDirection.RightToLeft;
            _panelButtons.Dock = DockStyle.Bottom;
            _panelButtons.Height = 32;
            _panelButtons.Controls.Add(_btnCancel);
            _panelButtons.Controls.Add(_btnOK);

            SuspendLayout();
            Controls.Add(_panelButtons);
            Controls.Add(pane);
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(pane.PreferredSize.Width, pane.PreferredSize.Height + _panelButtons.Height);
            Name = "EntityForm";
            Text = ApplicationInfo.ALBEZO;
            ResumeLayout(false);
        }

        /// <summary>
        /// The dialog closes only when the entry was saved; the pane reports what is missing.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            if (_pane.SaveEntity() != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
