using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Base of the older generation's edit pages (ProjectPage, TaskPage, TimeEntryPage): labelled
	/// editors in rows, Save and Cancel, and ChangeState on each edit once View has filled them.
	/// </summary>
	public abstract class EditPage : UserControl, IPage
	{
		private ViewInfo _info;
		private int _y = 12;
		private readonly ArrayList _editors = new ArrayList();
		private bool _handlersSet;

		public event ChangeStateEventHandler ChangeState;
		public event AfterDoSaveEventHandler AfterDoSave;
		public event AfterDoCancelEventHandler AfterDoCancel;

		/// <summary>
		/// Fills the editors from the view info.
		/// </summary>
		protected abstract void Fill(ViewInfo info);

		public abstract bool IsDataToSaveValid();

		public void View(ViewInfo info)
		{
			RemoveHandlers();
			_info = info;
			Fill(info);
			SetHandlers();
		}

		/// <summary>
		/// Drops the edits: the editors show the last viewed values again.
		/// </summary>
		public void Clear()
		{
			if (_info != null)
				View(_info);
		}

		public void SetSize()
		{
			Dock = DockStyle.Fill;
			BringToFront();
		}

		public void EnablePage()
		{
			foreach (Control editor in _editors)
				editor.Enabled = true;
		}

		public void DisablePage()
		{
			foreach (Control editor in _editors)
				editor.Enabled = false;
		}

		public void RemoveHandlers()
		{
			if (!_handlersSet)
				return;
			foreach (Control editor in _editors)
			{
				editor.TextChanged -= new EventHandler(OnChanged);
				if (editor is CheckBox)
					((CheckBox)editor).CheckedChanged -= new EventHandler(OnChanged);
			}
			_handlersSet = false;
		}

		private void SetHandlers()
		{
			foreach (Control editor in _editors)
			{
				editor.TextChanged += new EventHandler(OnChanged);
				if (editor is CheckBox)
					((CheckBox)editor).CheckedChanged += new EventHandler(OnChanged);
			}
			_handlersSet = true;
		}

		private void OnChanged(object sender, EventArgs e)
		{
			if (ChangeState != null)
				ChangeState(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Puts a label and its editor in the next row; the editor's edits raise ChangeState.
		/// </summary>
		protected void AddRow(string label, Control editor)
		{
			Label caption = new Label();
			caption.Text = label;
			caption.AutoSize = true;
			caption.Location = new Point(12, _y + 3);
			editor.Location = new Point(130, _y);
			editor.Width = 250;
			Controls.Add(caption);
			Controls.Add(editor);
			_editors.Add(editor);
			_y += editor.Height + 8;
		}

		/// <summary>
		/// Save and Cancel below the rows; the page's presenter saves or drops the edits.
		/// </summary>
		protected void AddButtons()
		{
			Button save = new Button();
			save.Text = "Save";
			save.Location = new Point(130, _y + 4);
			save.Click += new EventHandler(OnSave);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.Location = new Point(215, _y + 4);
			cancel.Click += new EventHandler(OnCancel);
			Controls.Add(save);
			Controls.Add(cancel);
			_y += 35;
		}

		/// <summary>
		/// The top of the space below the rows and buttons.
		/// </summary>
		protected int RowsBottom
		{
			get { return _y; }
		}

		protected virtual void OnSave(object sender, EventArgs e)
		{
			if (AfterDoSave != null)
				AfterDoSave(this);
		}

		private void OnCancel(object sender, EventArgs e)
		{
			if (AfterDoCancel != null)
				AfterDoCancel(this);
		}
	}
}
