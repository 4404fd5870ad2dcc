/*
 * Builds the task form's rows in the constructor. Fill loads a TaskViewInfo into them, refilling
 * the status and category lists and selecting the first of each. The read-only properties give the
 * presenter what the user typed. IsDataToSaveValid needs a non-blank title plus a selected status
 * and category.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
	/// <summary>
	/// The older generation's task page: title, status, category, description, rate and percent
	/// completed of the task TaskPresenter shows and saves.
	/// </summary>
	public class TaskPage : EditPage
	{
		private TextBox _txtName = new TextBox();
		private ComboBox _cbStatus = new ComboBox();
		private ComboBox _cbCategory = new ComboBox();
		private TextBox _txtDescription = new TextBox();
		private NumericUpDown _numRate = new NumericUpDown();
		private NumericUpDown _numCompleted = new NumericUpDown();

		public TaskPage()
		{
			_cbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbStatus.DisplayMember = "StatusName";
			_cbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbCategory.DisplayMember = "Name";
			_txtDescription.Multiline = true;
			_txtDescription.Height = 60;
			_numRate.DecimalPlaces = 2;
			// Lifts the default maximum of 100 for the rate; the completed control keeps
			// NumericUpDown's default 0 to 100 range.
			_numRate.Maximum = decimal.MaxValue;
			AddRow("Task name:", _txtName);
			AddRow("Status:", _cbStatus);
			AddRow("Category:", _cbCategory);
			AddRow("Description:", _txtDescription);
			AddRow("Rate:", _numRate);
			AddRow("Completed, %:", _numCompleted);
			AddButtons();
		}

		public string TaskName
		{
			// Trimmed, so a title of spaces only fails IsDataToSaveValid.
			get { return _txtName.Text.Trim(); }
		}

		public Status TaskStatus
		{
			get { return (Status)_cbStatus.SelectedItem; }
		}

		public Category TaskCategory
		{
			get { return (Category)_cbCategory.SelectedItem; }
		}

		public string Description
		{
			get { return _txtDescription.Text; }
		}

		public decimal Rate
		{
			get { return _numRate.Value; }
		}

		public int CompletedPercent
		{
			// DecimalPlaces is left at 0, so the cast loses nothing.
			get { return (int)_numCompleted.Value; }
		}

		/// <summary>
		/// The task's current status and category are the first of their lists.
		/// </summary>
		protected override void Fill(ViewInfo info)
		{
			TaskViewInfo taskInfo = (TaskViewInfo)info;
			_txtName.Text = taskInfo.CurrentTask.Title;
			// Cleared first so a repeated Fill does not list the items twice.
			_cbStatus.Items.Clear();
			foreach (Status status in taskInfo.Statuses)
				_cbStatus.Items.Add(status);
			if (_cbStatus.Items.Count > 0)
				_cbStatus.SelectedIndex = 0;
			_cbCategory.Items.Clear();
			foreach (Category category in taskInfo.Categories)
				_cbCategory.Items.Add(category);
			if (_cbCategory.Items.Count > 0)
				_cbCategory.SelectedIndex = 0;
			_txtDescription.Text = taskInfo.CurrentTask.Description;
			// Rate is an object here: null or DBNull.Value become 0, and anything else goes
			// through Convert.ToDecimal.
			_numRate.Value = taskInfo.CurrentTask.Rate == null || taskInfo.CurrentTask.Rate == DBNull.Value ? 0 : Convert.ToDecimal(taskInfo.CurrentTask.Rate);
			// A value outside 0 to 100 makes NumericUpDown throw ArgumentOutOfRangeException.
			_numCompleted.Value = taskInfo.CurrentTask.CompletedPercent;
		}

		public override bool IsDataToSaveValid()
		{
			return TaskName.Length > 0 && _cbStatus.SelectedItem != null && _cbCategory.SelectedItem != null;
		}
	}
}
