/*
 * Builds the project form's rows in the constructor. Fill loads a ProjectViewInfo into them, and
 * the read-only properties give the presenter what the user typed. IsDataToSaveValid needs a
 * non-blank name and a selected status.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
	/// <summary>
	/// The older generation's project page: name, status, description and rate of the project
	/// ProjectPresenter shows and saves.
	/// </summary>
	public class ProjectPage : EditPage
	{
		private TextBox _txtName = new TextBox();
		private ComboBox _cbStatus = new ComboBox();
		private TextBox _txtDescription = new TextBox();
		private NumericUpDown _numRate = new NumericUpDown();

		public ProjectPage()
		{
			_cbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbStatus.DisplayMember = "StatusName";
			_txtDescription.Multiline = true;
			_txtDescription.Height = 60;
			_numRate.DecimalPlaces = 2;
			// Lifts NumericUpDown's default maximum of 100 so any rate can be typed.
			_numRate.Maximum = decimal.MaxValue;
			AddRow("Project name:", _txtName);
			AddRow("Status:", _cbStatus);
			AddRow("Description:", _txtDescription);
			AddRow("Rate:", _numRate);
			AddButtons();
		}

		public string ProjectName
		{
			// Trimmed, so a name of spaces only reads as empty and fails IsDataToSaveValid.
			get { return _txtName.Text.Trim(); }
		}

		public Status ProjectStatus
		{
			get { return (Status)_cbStatus.SelectedItem; }
		}

		public string Description
		{
			get { return _txtDescription.Text; }
		}

		public decimal Rate
		{
			get { return _numRate.Value; }
		}

		/// <summary>
		/// The project's current status is the first of the statuses.
		/// </summary>
		protected override void Fill(ViewInfo info)
		{
			// Any other ViewInfo type throws InvalidCastException here.
			ProjectViewInfo projectInfo = (ProjectViewInfo)info;
			_txtName.Text = projectInfo.CurrentProject.Name;
			// Cleared first so a repeated Fill does not list the statuses twice.
			_cbStatus.Items.Clear();
			foreach (Status status in projectInfo.Statuses)
				_cbStatus.Items.Add(status);
			if (_cbStatus.Items.Count > 0)
				_cbStatus.SelectedIndex = 0;
			_txtDescription.Text = projectInfo.CurrentProject.Description;
			// NumericUpDown throws if the value falls below its Minimum, 0 by default.
			_numRate.Value = projectInfo.CurrentProject.Rate;
		}

		public override bool IsDataToSaveValid()
		{
			return ProjectName.Length > 0 && _cbStatus.SelectedItem != null;
		}
	}
}
