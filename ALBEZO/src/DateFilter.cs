/*
 * Modal dialog with two short-format date pickers and three buttons. Each button closes it with
 * its own DialogResult, which is how the caller tells the answers apart before reading DateFrom
 * and DateTo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.GUI
{
	/// <summary>
	/// Asks the older timesheet grid's date filter: OK filters from DateFrom to DateTo, Yes
	/// (All Dates) lets every date through, Cancel clears the filter.
	/// </summary>
	public class DateFilter : Form
	{
		private DateTimePicker _dtpFrom = new DateTimePicker();
		private DateTimePicker _dtpTo = new DateTimePicker();

		public DateFilter()
		{
			Text = "Date Filter";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 110);

			AddLabel("From:", 15);
			AddLabel("To:", 45);
			_dtpFrom.Format = _dtpTo.Format = DateTimePickerFormat.Short;
			_dtpFrom.SetBounds(70, 12, 215, 20);
			_dtpTo.SetBounds(70, 42, 215, 20);
			Controls.Add(_dtpFrom);
			Controls.Add(_dtpTo);

			// Enter triggers OK and Esc triggers Cancel; All Dates has no key.
			AcceptButton = AddButton("OK", DialogResult.OK, 50);
			AddButton("All Dates", DialogResult.Yes, 130);
			CancelButton = AddButton("Cancel", DialogResult.Cancel, 210);
		}

		public DateTime DateFrom
		{
			// The picker's Value keeps its time of day even though only the date is shown.
			get { return _dtpFrom.Value; }
		}

		public DateTime DateTo
		{
			get { return _dtpTo.Value; }
		}

		private void AddLabel(string text, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(12, top, 55, 20);
			Controls.Add(label);
		}

		private Button AddButton(string text, DialogResult result, int left)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			// The buttons share one row at y 78, 80 px apart from x 50.
			button.SetBounds(left, 78, 75, 23);
			Controls.Add(button);
			return button;
		}
	}
}
