/*
 * Shows a task's time entries in a read-only grid, together with edit fields for one entry. Fill
 * binds the grid and starts a new entry. Double-clicking a row copies it into the fields and
 * switches to edit mode, and AddTimeEntry switches back. On save the From/To times are checked and
 * TimeEntryNeedToBeSaved is raised. The presenter then reads the field properties, or
 * EditedTimeEntry in edit mode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Controls
{
	/// <summary>
	/// The older generation's time entry page: a task's time entries, and the fields of a new entry
	/// or of the entry double-clicked in the list (InEditMode); TimeEntryPresenter saves them.
	/// </summary>
	public class TimeEntryPage : EditPage
	{
		private TextBox _txtDescription = new TextBox();
		private DateTimePicker _dtpDate = new DateTimePicker();
		private DateTimePicker _dtpDuration = new DateTimePicker();
		private CheckBox _chkFromTo = new CheckBox();
		private DateTimePicker _dtpFrom = new DateTimePicker();
		private DateTimePicker _dtpTo = new DateTimePicker();
		private CheckBox _chkBillable = new CheckBox();
		private NumericUpDown _numCompleted = new NumericUpDown();
		private DataGridView _grid = new DataGridView();
		/// <summary>
		/// Set by OnEntryDoubleClick and cleared by AddTimeEntry. _editedEntryID keeps the id of
		/// the last double-clicked entry.
		/// </summary>
		private bool _inEditMode;
		private int _editedEntryID;

		public event TimeEntryNeedToBeSavedEventHandler TimeEntryNeedToBeSaved;

		public TimeEntryPage()
		{
			_dtpDate.Format = DateTimePickerFormat.Short;
			_dtpDuration.Format = _dtpFrom.Format = _dtpTo.Format = DateTimePickerFormat.Custom;
			// The duration and From/To pickers hold times of day only; the properties below ignore
			// their date part.
			_dtpDuration.CustomFormat = _dtpFrom.CustomFormat = _dtpTo.CustomFormat = "HH:mm";
			_dtpDuration.ShowUpDown = _dtpFrom.ShowUpDown = _dtpTo.ShowUpDown = true;
			_chkFromTo.Text = "From - To";
			_chkBillable.Text = "Billable";
			AddRow("Description:", _txtDescription);
			AddRow("Date:", _dtpDate);
			AddRow("Duration:", _dtpDuration);
			AddRow("", _chkFromTo);
			AddRow("From:", _dtpFrom);
			AddRow("To:", _dtpTo);
			AddRow("", _chkBillable);
			AddRow("Completed, %:", _numCompleted);
			AddButtons();

			_grid.ReadOnly = true;
			_grid.AllowUserToAddRows = false;
			_grid.AllowUserToDeleteRows = false;
			_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			_grid.MultiSelect = false;
			_grid.Location = new System.Drawing.Point(12, RowsBottom);
			_grid.Size = new System.Drawing.Size(560, 200);
			_grid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			_grid.CellDoubleClick += new DataGridViewCellEventHandler(OnEntryDoubleClick);
			Controls.Add(_grid);
		}

		public string Description
		{
			get { return _txtDescription.Text; }
		}

		public DateTime Date
		{
			get { return _dtpDate.Value.Date; }
		}

		/// <summary>
		/// The hours and minutes of the duration, on today's date as the entries store them.
		/// </summary>
		public DateTime Duration
		{
			// E.g. a picker at 01:30 gives today at 01:30.
			get { return DateTime.Today.Add(_dtpDuration.Value.TimeOfDay); }
		}

		/// <summary>
		/// Null unless From - To is checked.
		/// </summary>
		public object From
		{
			// The picker's time is joined to the chosen entry date. It is boxed as an object so
			// null can mean no range.
			get { return _chkFromTo.Checked ? (object)Date.Add(_dtpFrom.Value.TimeOfDay) : null; }
		}

		public object To
		{
			get { return _chkFromTo.Checked ? (object)Date.Add(_dtpTo.Value.TimeOfDay) : null; }
		}

		public bool IsBillable
		{
			get { return _chkBillable.Checked; }
		}

		public int CompletedPercent
		{
			get { return (int)_numCompleted.Value; }
		}

		public bool InEditMode
		{
			get { return _inEditMode; }
			set { _inEditMode = value; }
		}

		/// <summary>
		/// The entry double-clicked in the list, with the fields' values.
		/// </summary>
		public TimeEntry EditedTimeEntry
		{
			get
			{
				// Reloads the stored entry by id, so fields not on this page stay as stored. This
				// only makes sense after a double-click has set _editedEntryID.
				TimeEntry entry = (TimeEntry)TimeEntryService.Mapper.Find(_editedEntryID);
				entry.Description = Description;
				entry.EntryDate = Date;
				entry.Duration = Duration;
				// Null from the properties is stored as DBNull.Value.
				entry.From = From == null ? DBNull.Value : From;
				entry.To = To == null ? DBNull.Value : To;
				entry.IsBillable = IsBillable;
				return entry;
			}
		}

		/// <summary>
		/// Empties the fields for a new entry of the task.
		/// </summary>
		public void AddTimeEntry()
		{
			_inEditMode = false;
			_txtDescription.Text = string.Empty;
			_dtpDate.Value = DateTime.Today;
			_dtpDuration.Value = DateTime.Today;
			_chkFromTo.Checked = false;
			_txtDescription.Focus();
		}

		/// <summary>
		/// Deletes the entry selected in the list (the presenter deletes it from the database).
		/// </summary>
		public void DeleteTimeEntry()
		{
			if (_grid.CurrentRow != null)
				((DataRowView)_grid.CurrentRow.DataBoundItem).Row.Delete();
		}

		protected override void Fill(ViewInfo info)
		{
			TimeEntryInfo entries = (TimeEntryInfo)info;
			// Only the first table of the DataSet is shown.
			_grid.DataSource = entries.AllTimeEntries.Tables[0];
			_numCompleted.Value = entries.ParentTask.CompletedPercent;
			// Each Fill leaves the page ready for a new entry.
			AddTimeEntry();
		}

		public override bool IsDataToSaveValid()
		{
			// Compares times of day only, and strictly: 09:00 to 09:00 fails, and so does 22:00 to
			// 01:00.
			return !_chkFromTo.Checked || _dtpFrom.Value.TimeOfDay < _dtpTo.Value.TimeOfDay;
		}

		/// <summary>
		/// The event carries no data; handlers read this page's properties.
		/// </summary>
		protected override void OnSave(object sender, EventArgs e)
		{
			if (!IsDataToSaveValid())
				MessageBox.Show("Time From must precede time To.", "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else if (TimeEntryNeedToBeSaved != null)
				TimeEntryNeedToBeSaved();
		}

		private void OnEntryDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double-click on a header cell has row index -1.
			if (e.RowIndex < 0)
				return;
			DataRow row = ((DataRowView)_grid.Rows[e.RowIndex].DataBoundItem).Row;
			_editedEntryID = (int)row["EntryLogID"];
			// The as string cast turns DBNull into null, which the TextBox shows as empty.
			_txtDescription.Text = row["Description"] as string;
			// These casts throw if EntryDate, Duration or Billable is DBNull.
			_dtpDate.Value = (DateTime)row["EntryDate"];
			_dtpDuration.Value = DateTime.Today.Add(((DateTime)row["Duration"]).TimeOfDay);
			_chkFromTo.Checked = row["TimeFrom"] != DBNull.Value;
			// Without a stored range, the From and To pickers keep their previous times.
			if (_chkFromTo.Checked)
			{
				_dtpFrom.Value = DateTime.Today.Add(((DateTime)row["TimeFrom"]).TimeOfDay);
				_dtpTo.Value = DateTime.Today.Add(((DateTime)row["TimeTo"]).TimeOfDay);
			}
			_chkBillable.Checked = (bool)row["Billable"];
			_inEditMode = true;
		}
	}
}
