using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Controls;

namespace ALBEZO.GUI
{
	/// <summary>
	/// Adds an entity in a dialog: the time entry pane (EntityType.TimeLog, the one type its
	/// callers open) with the customer, project and task given already picked; OK saves it.
	/// </summary>
	public class EntityForm : Form
	{
		private readonly IEntityPane _pane;

		public EntityForm(EntityType entityType, Customer customer, Project project, Task task)
		{
			_pane = new TimeEntryPane();
			UserControl paneControl = _pane.GetAsUserControl();
			paneControl.Location = new Point(0, 0);
			Controls.Add(paneControl);
			if (customer != null)
				_pane.EntityPane.SelectedCustomer = customer;
			if (project != null)
				_pane.EntityPane.SelectedProject = project;
			if (task != null)
				_pane.EntityPane.SelectedTask = task;

			Button ok = new Button();
			ok.Text = "OK";
			ok.Location = new Point(paneControl.Width - 170, paneControl.Height + 8);
			ok.Click += delegate
			{
				if (_pane.SaveEntity() != null)
					DialogResult = DialogResult.OK;
			};
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(paneControl.Width - 85, paneControl.Height + 8);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(paneControl.Width, paneControl.Height + 40);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = ApplicationInfo.ALBEZO;
		}
	}
}
