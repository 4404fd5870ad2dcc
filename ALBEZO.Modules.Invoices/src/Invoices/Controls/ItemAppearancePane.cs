/*
 * Edits how invoice lines are built: detailed lines with optional columns, or summary lines
 * grouped by chosen fields. The same four checkboxes serve as columns in detailed mode and as
 * grouping fields in summary mode. The description box applies to detailed mode alone and is
 * disabled under summary. The ItemsAppearance property converts between the controls and a new
 * appearance object in each direction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// Detailed (a line per time log, with the chosen columns in its description) or summary
	/// (a line per group of the chosen fields) invoice lines.
	/// </summary>
	public class ItemAppearancePane : UserControl
	{
		private readonly RadioButton _rbDetailed = new RadioButton();
		private readonly RadioButton _rbSummary = new RadioButton();
		private readonly CheckBox _chkDate = new CheckBox();
		private readonly CheckBox _chkUser = new CheckBox();
		private readonly CheckBox _chkProject = new CheckBox();
		private readonly CheckBox _chkTask = new CheckBox();
		private readonly CheckBox _chkDescription = new CheckBox();

		public ItemAppearancePane()
		{
			_rbDetailed.Text = GetString("Detailed");
			_rbSummary.Text = GetString("Summary");
			_chkDate.Text = GetString("EntryDate");
			_chkUser.Text = GetString("UserName");
			_chkProject.Text = GetString("ProjectName");
			_chkTask.Text = GetString("TaskName");
			_chkDescription.Text = GetString("TimeEntryDescription");
			_rbDetailed.SetBounds(3, 3, 200, 20);
			_rbSummary.SetBounds(210, 3, 200, 20);
			CheckBox[] boxes = { _chkDate, _chkUser, _chkProject, _chkTask, _chkDescription };
			for (int i = 0; i < boxes.Length; i++)
				boxes[i].SetBounds(20, 28 + i * 22, 250, 20);
			Controls.AddRange(new Control[] { _rbDetailed, _rbSummary });
			Controls.AddRange(boxes);
			_rbDetailed.Checked = true;
			// Radio buttons in the same container uncheck each other, so this one handler on
			// _rbSummary covers switching in both directions.
			_rbSummary.CheckedChanged += delegate { _chkDescription.Enabled = !_rbSummary.Checked; };
			Size = new Size(420, 145);
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(ItemAppearancePane), name);
		}

		public ItemsAppearance ItemsAppearance
		{
			get
			{
				// A fresh object is built on every read, and the description checkbox is not part
				// of a summary grouping.
				if (_rbSummary.Checked)
				{
					SummaryItemsAppearance summary = new SummaryItemsAppearance();
					summary.GroupBy = new GroupBy { EntryDate = _chkDate.Checked, UserName = _chkUser.Checked, ProjectName = _chkProject.Checked, TaskName = _chkTask.Checked };
					return summary;
				}
				DetailedItemsAppearance detailed = new DetailedItemsAppearance();
				detailed.IsEntryDateIncluded = _chkDate.Checked;
				detailed.IsIncludeUserColumn = _chkUser.Checked;
				detailed.IsProjectNameIncluded = _chkProject.Checked;
				detailed.IsTaskNameIncluded = _chkTask.Checked;
				detailed.IsTimeEntryDescIncluded = _chkDescription.Checked;
				return detailed;
			}
			set
			{
				// A value of neither kind leaves the controls as they are.
				SummaryItemsAppearance summary = value as SummaryItemsAppearance;
				if (summary != null)
				{
					// Switching to summary here disables the description box through the
					// CheckedChanged handler, but its checked state is left untouched.
					_rbSummary.Checked = true;
					_chkDate.Checked = summary.GroupBy.EntryDate;
					_chkUser.Checked = summary.GroupBy.UserName;
					_chkProject.Checked = summary.GroupBy.ProjectName;
					_chkTask.Checked = summary.GroupBy.TaskName;
					return;
				}
				DetailedItemsAppearance detailed = value as DetailedItemsAppearance;
				if (detailed != null)
				{
					_rbDetailed.Checked = true;
					_chkDate.Checked = detailed.IsEntryDateIncluded;
					_chkUser.Checked = detailed.IsIncludeUserColumn;
					_chkProject.Checked = detailed.IsProjectNameIncluded;
					_chkTask.Checked = detailed.IsTaskNameIncluded;
					_chkDescription.Checked = detailed.IsTimeEntryDescIncluded;
				}
			}
		}

		/// <summary>
		/// The appearance needs a column or a grouping; a message says so otherwise.
		/// </summary>
		public bool ValidateGroupingSettings()
		{
			// A disabled pane passes without a check. Otherwise the appearance's own Validate
			// decides, and a failure shows an error message and returns false.
			if (!Enabled || ItemsAppearance.Validate())
				return true;
			MessageBox.Show(GetString("SelectGrouping"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}
}
