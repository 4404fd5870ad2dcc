/*
 * Shows the free time gaps between one day's consecutive entries of a caller's grid, in a
 * read-only grid on a small dialog. The constructor builds the controls, then scans the caller's
 * grid into a typed dataset, then binds that dataset's Intervals table to the dialog's grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Infragistics.Win.UltraWinGrid;

using ALBEZO.Common;

namespace ALBEZO.GUI
{
	public class FreeIntervals : System.Windows.Forms.Form
	{
		private UltraGrid _gridIntervals;
		private DataSetTimeInterval _dsIntervals = new DataSetTimeInterval();

		#region Constructor
		/// <summary>
		/// InitializeComponent must run first, because it creates _gridIntervals, which is bound on
		/// the last line.
		/// </summary>
		public FreeIntervals(UltraGrid grid, DateTime date)
		{

			InitializeComponent();

			FillDataSet(grid, date);

			_gridIntervals.DataSource = _dsIntervals.Intervals;
		}
		#endregion

		#region Fill DataSet
		/// <summary>
		/// For example, a row 13:00–14:00 followed by a row starting 14:30 adds a gap from 14:00 to
		/// 14:30 with a length of 00:30. Only rows whose EntryDate matches the given date are
		/// considered, and no gap is added before a row starting at the default time.
		/// </summary>
		private void FillDataSet(UltraGrid grid, DateTime date)
		{
			for(int i = 0; i < grid.Rows.Count; i++)
			{
				UltraGridRow gridRow = grid.Rows[i];

				// The cast throws if a cell holds null or DBNull.
				DateTime entryDate = (DateTime)gridRow.Cells["EntryDate"].Value;

				if(DateUtilities.IsDatesEqual(entryDate, date))
				{
					DateTime timeFrom = (DateTime)gridRow.Cells["TimeFrom"].Value;

					//skip the blue interval which starts from 00:00
					if(timeFrom > DateUtilities.GetDefaultTime())
					{
						// The gap runs to the next row in grid order, so rows must be sorted by
						// time. The last row has no following row and gets no gap after it.
						if(i + 1 < grid.Rows.Count)
						{
							UltraGridRow nextRow = grid.Rows[i + 1];

							DateTime timeTo = (DateTime)gridRow.Cells["TimeTo"].Value;
							// The next row's date is not checked.
							DateTime nTimeFrom = (DateTime)nextRow.Cells["TimeFrom"].Value;
						
							//create space between rows
							MakeRowInterval(timeTo, nTimeFrom, 
								DateUtilities.TimeSpanToDateTime(nTimeFrom-timeTo));
						}
					}
				}
			}
		}
		/// <summary>
		/// Adds exactly one row to the Intervals table for each call.
		/// </summary>
		private void MakeRowInterval(DateTime from, DateTime to, DateTime duration)
		{
			DataSetTimeInterval.IntervalsRow row = _dsIntervals.Intervals.NewIntervalsRow();
			
			row[1] = from;
			row[2] = to;
			// Columns go by position: 0 is the length, 1 the start and 2 the end. For example,
			// 10:30 to 11:15 stores a length of 00:45.
			row[0] = duration;

			_dsIntervals.Intervals.AddIntervalsRow(row);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Intialize
		#region Intialize Graphical Data
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The grid is set to refuse adding, deleting and editing rows, so the list can only be
		/// viewed and selected.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			_gridIntervals = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this._gridIntervals)).BeginInit();
			this.SuspendLayout();
			// 
			// _gridIntervals
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			appearance1.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(242)), ((System.Byte)(199)));
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
			this._gridIntervals.DisplayLayout.Appearance = appearance1;
			this._gridIntervals.DisplayLayout.InterBandSpacing = 10;
			this._gridIntervals.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this._gridIntervals.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this._gridIntervals.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.Color.Transparent;
			this._gridIntervals.DisplayLayout.Override.CardAreaAppearance = appearance2;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(242)), ((System.Byte)(199)));
			appearance3.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131)));
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance3.ForeColor = System.Drawing.Color.Black;
			appearance3.TextHAlign = Infragistics.Win.HAlign.Left;
			appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			this._gridIntervals.DisplayLayout.Override.HeaderAppearance = appearance3;
			appearance4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131)));
			this._gridIntervals.DisplayLayout.Override.RowAppearance = appearance4;
			appearance5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(242)), ((System.Byte)(199)));
			appearance5.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131)));
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this._gridIntervals.DisplayLayout.Override.RowSelectorAppearance = appearance5;
			this._gridIntervals.DisplayLayout.Override.RowSelectorWidth = 12;
			this._gridIntervals.DisplayLayout.Override.RowSpacingBefore = 2;
			appearance6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131)));
			appearance6.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(242)), ((System.Byte)(199)));
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance6.ForeColor = System.Drawing.Color.Black;
			this._gridIntervals.DisplayLayout.Override.SelectedRowAppearance = appearance6;
			this._gridIntervals.DisplayLayout.RowConnectorColor = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(184)), ((System.Byte)(131)));
			this._gridIntervals.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
			this._gridIntervals.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gridIntervals.Location = new System.Drawing.Point(0, 0);
			this._gridIntervals.Name = "_gridIntervals";
			this._gridIntervals.Size = new System.Drawing.Size(368, 237);
			this._gridIntervals.TabIndex = 0;
			// 
			// FreeIntervals
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 237);
			this.Controls.Add(this._gridIntervals);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FreeIntervals";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Please select an available time interval";
			((System.ComponentModel.ISupportInitialize)(this._gridIntervals)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
