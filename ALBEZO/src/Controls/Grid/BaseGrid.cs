using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ALBEZO.Common;
using Infragistics.Win;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Cells.Virtual;

namespace ALBEZO.Controls.Grid
{
	/// <summary>
	/// The data grid of the modules: columns shown, hidden and sized by column settings (matched
	/// to the columns by their Tag), a layout kept as XML, a filter on the rows, a row selection
	/// column and a check column whose checked rows the group operations take.
	/// </summary>
	public class BaseGrid : SourceGrid3.DataGrid
	{
		/// <summary>
		/// The column added to the data source table to hold the check of each row.
		/// </summary>
		public const string CheckColumnName = "BaseGridChecked";

		private List<ColumnSettings> _columnSettings = new List<ColumnSettings>();
		private readonly DataGridColumn _selectionColumn;
		private readonly DataGridColumn _checkColumn;
		private readonly ColumnsPopup _columnsPopup;
		private bool _visibleCheckColumn;
		private bool _visibleSelectionColumn;

		/// <summary>
		/// A click on a row's check box (and SelectAll, DeselectAll): the checked rows changed.
		/// </summary>
		public event EventHandler CheckColumnClick;

		/// <summary>
		/// Raised before the rows are sorted by a column; the handler may give its own sort fields.
		/// </summary>
		public event EventHandler<BeforeSortingEventArgs> BeforeSorting;

		/// <summary>
		/// Raised when the grid is about to paint its rows.
		/// </summary>
		public event EventHandler<EventArgs> PaintRowRange;

		/// <summary>
		/// Raised when the edit of a cell ended.
		/// </summary>
		public event EventHandler<CellContextEventArgs> CellEditingEnded;

		public BaseGrid()
		{
			_selectionColumn = DataGridColumn.CreateRowHeader(this);
			CellVirtual checkCell = new CellVirtual();
			checkCell.View = new SourceGrid3.Cells.Views.CheckBox();
			CheckController checkController = new CheckController(this);
			checkCell.Model.AddModel(checkController);
			checkCell.AddController(checkController);
			_checkColumn = new DataGridColumn(this, null, new DataGridHeader(), checkCell);
			_checkColumn.Width = 22;
			_columnsPopup = new ColumnsPopup(this);
			Controller.AddController(new EditEndedController(this));
			Columns.ColumnWidthChanged += Columns_ColumnWidthChanged;
			Surface.RowPrePaint += delegate(object sender, DataGridViewRowPrePaintEventArgs e)
			{
				if (e.RowIndex == Surface.FirstDisplayedScrollingRowIndex)
					OnPaintRowRange(EventArgs.Empty);
			};
			Surface.ColumnHeaderMouseClick += delegate(object sender, DataGridViewCellMouseEventArgs e)
			{
				if (e.Button == MouseButtons.Right && ShowGridColumnMenuOnRightClick)
					_columnsPopup.Show(Surface, Surface.PointToClient(Control.MousePosition));
			};
		}

		#region column settings

		/// <summary>
		/// The settings of the columns (key = column Tag): visibility, width, roles and versions.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<ColumnSettings> DefaultColumnSettings
		{
			get { return _columnSettings; }
			set { _columnSettings = value ?? new List<ColumnSettings>(); }
		}

		/// <summary>
		/// The settings of the column with this tag, or null.
		/// </summary>
		public ColumnSettings GetColumnSettingsByTag(string tag)
		{
			return _columnSettings.Find(settings => settings.Key == tag);
		}

		private ColumnSettings GetColumnSettings(DataGridColumn column)
		{
			ColumnSettings settings = column.Tag as ColumnSettings;
			if (settings != null)
				return settings;
			string tag = column.Tag as string;
			return tag == null ? null : GetColumnSettingsByTag(tag);
		}

		/// <summary>
		/// Begins creating the columns anew (the columns of an earlier data source go): the caller
		/// inserts its columns after this.
		/// </summary>
		public void StartColumnsAdding()
		{
			Columns.SuspendLayout();
			Columns.Clear();
		}

		/// <summary>
		/// Ends creating the columns: the selection and check columns go first.
		/// </summary>
		public void EndColumnsAdding()
		{
			PlaceSpecialColumns();
			Columns.ResumeLayout();
		}

		/// <summary>
		/// Shows, hides and sizes the columns as their settings say.
		/// </summary>
		public void RefreshColumnSettings()
		{
			foreach (DataGridColumn column in Columns)
			{
				ColumnSettings settings = GetColumnSettings(column);
				if (settings == null)
				{
					// A tagged column the view has no setting for is not part of the view.
					if (column.Tag is string)
						column.Visible = false;
					continue;
				}
				column.Visible = settings.Visible;
				column.Width = settings.Width;
			}
		}

		private void Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
		{
			ColumnSettings settings = GetColumnSettings(e.Column);
			if (settings != null && e.Column.Visible)
				settings.Width = e.Column.Width;
		}

		/// <summary>
		/// The visibility and width of each column setting, as XML.
		/// </summary>
		public string SaveGridLayoutToXml()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("GridLayout");
			document.AppendChild(root);
			foreach (ColumnSettings settings in _columnSettings)
			{
				XmlElement element = document.CreateElement("Column");
				element.SetAttribute("Key", settings.Key);
				element.SetAttribute("Visible", XmlConvert.ToString(settings.Visible));
				element.SetAttribute("Width", XmlConvert.ToString(settings.Width));
				root.AppendChild(element);
			}
			return document.OuterXml;
		}

		/// <summary>
		/// Takes the visibility and width of the columns from a saved layout; an empty or
		/// unreadable layout keeps the default settings. Mandatory columns stay visible.
		/// </summary>
		public void LoadGridLayoutFromXml(string xml)
		{
			if (!string.IsNullOrEmpty(xml))
			{
				XmlDocument document = new XmlDocument();
				try
				{
					document.LoadXml(xml);
				}
				catch (XmlException)
				{
					document = null;
				}
				if (document != null && document.DocumentElement != null)
				{
					foreach (XmlElement element in document.DocumentElement.SelectNodes("Column"))
					{
						ColumnSettings settings = GetColumnSettingsByTag(element.GetAttribute("Key"));
						if (settings == null)
							continue;
						if (!settings.Mandatory)
							settings.Visible = XmlConvert.ToBoolean(element.GetAttribute("Visible"));
						settings.Width = XmlConvert.ToInt32(element.GetAttribute("Width"));
					}
				}
			}
			RefreshColumnSettings();
		}

		/// <summary>
		/// The menu of the columns the user may show or hide, for a drop-down button.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IPopupItemProvider PopUpControlContainer
		{
			get { return _columnsPopup; }
		}

		/// <summary>
		/// A right click on a column header shows the menu of the columns.
		/// </summary>
		public bool ShowGridColumnMenuOnRightClick { get; set; }

		/// <summary>
		/// The shown columns the user may hide or show: a check item per column setting.
		/// </summary>
		private class ColumnsPopup : IPopupItemProvider
		{
			private readonly BaseGrid _grid;

			public ColumnsPopup(BaseGrid grid)
			{
				_grid = grid;
			}

			public void ShowPopupItem(string key, Control owner)
			{
				Show(owner, new Point(0, owner.Height));
			}

			public void Show(Control owner, Point location)
			{
				ContextMenuStrip menu = new ContextMenuStrip();
				foreach (DataGridColumn column in _grid.Columns)
				{
					ColumnSettings settings = _grid.GetColumnSettings(column);
					if (settings == null || !settings.CanDisplayed)
						continue;
					string caption = column.HeaderCell is DataGridColumnHeader ? ((DataGridColumnHeader)column.HeaderCell).Caption : settings.Key;
					ToolStripMenuItem item = new ToolStripMenuItem(caption);
					item.Checked = settings.Visible;
					item.Enabled = !settings.Mandatory;
					item.Click += delegate
					{
						settings.Visible = !settings.Visible;
						_grid.RefreshColumnSettings();
					};
					menu.Items.Add(item);
				}
				menu.Closed += delegate { owner.BeginInvoke(new MethodInvoker(menu.Dispose)); };
				menu.Show(owner, location);
			}
		}

		#endregion

		#region selection and check columns

		/// <summary>
		/// Shows the narrow column before the rows.
		/// </summary>
		public bool VisibleSelectionColumn
		{
			get { return _visibleSelectionColumn; }
			set
			{
				_visibleSelectionColumn = value;
				PlaceSpecialColumns();
			}
		}

		/// <summary>
		/// Shows a check box on each row; the checks are kept in the data source table.
		/// </summary>
		public bool VisibleCheckColumn
		{
			get { return _visibleCheckColumn; }
			set
			{
				_visibleCheckColumn = value;
				if (value && DataSource != null && !DataSource.Table.Columns.Contains(CheckColumnName))
				{
					DataColumn column = DataSource.Table.Columns.Add(CheckColumnName, typeof(bool));
					column.DefaultValue = false;
					foreach (DataRow row in DataSource.Table.Rows)
						if (row.RowState != DataRowState.Deleted)
							SetChecked(row, false);
				}
				PlaceSpecialColumns();
			}
		}

		/// <summary>
		/// What starts editing the grid's cells; a cell's editor made later takes it.
		/// </summary>
		public EditableMode EditableMode { get; set; } = EditableMode.Default;

		/// <summary>
		/// Shows the editing state of the rows.
		/// </summary>
		public bool DispayEditingState { get; set; }

		private void PlaceSpecialColumns()
		{
			if (!ContainsColumn(_selectionColumn))
				Columns.Insert(0, _selectionColumn);
			if (!ContainsColumn(_checkColumn))
				Columns.Insert(1, _checkColumn);
			_selectionColumn.Visible = _visibleSelectionColumn;
			_checkColumn.Visible = _visibleCheckColumn;
		}

		private bool ContainsColumn(DataGridColumn column)
		{
			foreach (DataGridColumn each in Columns)
				if (each == column)
					return true;
			return false;
		}

		private static bool IsChecked(DataRow row)
		{
			return row.Table.Columns.Contains(CheckColumnName) && row[CheckColumnName] is bool && (bool)row[CheckColumnName];
		}

		/// <summary>
		/// Sets the check of a row, keeping the row's state: a check is no change of the data.
		/// </summary>
		private static void SetChecked(DataRow row, bool value)
		{
			bool unchanged = row.RowState == DataRowState.Unchanged;
			row[CheckColumnName] = value;
			if (unchanged)
				row.AcceptChanges();
		}

		/// <summary>
		/// The rows shown (after the filter).
		/// </summary>
		public List<DataRow> GetRows()
		{
			List<DataRow> rows = new List<DataRow>();
			if (DataSource != null)
				foreach (DataRowView rowView in DataSource)
					rows.Add(rowView.Row);
			return rows;
		}

		/// <summary>
		/// The rows shown whose check box is checked.
		/// </summary>
		public List<DataRow> GetCheckedRows()
		{
			return GetRows().FindAll(IsChecked);
		}

		/// <summary>
		/// Checks every row shown.
		/// </summary>
		public void SelectAll()
		{
			SetAllChecked(true);
		}

		/// <summary>
		/// Clears the check of every row shown.
		/// </summary>
		public void DeselectAll()
		{
			SetAllChecked(false);
		}

		private void SetAllChecked(bool value)
		{
			if (DataSource == null || !DataSource.Table.Columns.Contains(CheckColumnName))
				return;
			foreach (DataRow row in GetRows())
				SetChecked(row, value);
			Surface.Invalidate();
			OnCheckColumnClick(EventArgs.Empty);
		}

		/// <summary>
		/// True when a value of the row other than its check changed.
		/// </summary>
		public bool IsDataRowChanged(DataRow row)
		{
			if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
				return true;
			if (!row.HasVersion(DataRowVersion.Original))
				return false;
			DataRowVersion current = row.HasVersion(DataRowVersion.Proposed) ? DataRowVersion.Proposed : DataRowVersion.Current;
			foreach (DataColumn column in row.Table.Columns)
			{
				if (column.ColumnName == CheckColumnName || column.Expression.Length > 0)
					continue;
				if (!Equals(row[column, DataRowVersion.Original], row[column, current]))
					return true;
			}
			return false;
		}

		protected virtual void OnCheckColumnClick(EventArgs e)
		{
			if (CheckColumnClick != null)
				CheckColumnClick(this, e);
		}

		/// <summary>
		/// The check box of a row shows its check; a click on it toggles the check.
		/// </summary>
		private class CheckController : ControllerBase, SourceGrid3.Cells.Models.IValueModel
		{
			private readonly BaseGrid _grid;

			public CheckController(BaseGrid grid)
			{
				_grid = grid;
			}

			public override void OnClick(CellContext sender, EventArgs e)
			{
				DataRowView rowView = _grid.Rows.IndexToDataSourceRow(sender.Position.Row);
				if (rowView == null || !rowView.Row.Table.Columns.Contains(CheckColumnName))
					return;
				SetChecked(rowView.Row, !IsChecked(rowView.Row));
				_grid.Surface.InvalidateRow(sender.Position.Row - _grid.FixedRows);
				_grid.OnCheckColumnClick(EventArgs.Empty);
			}

			public object GetValue(CellContext cellContext)
			{
				DataRowView rowView = _grid.Rows.IndexToDataSourceRow(cellContext.Position.Row);
				return rowView != null && IsChecked(rowView.Row);
			}

			public void SetValue(CellContext cellContext, object value)
			{
				DataRowView rowView = _grid.Rows.IndexToDataSourceRow(cellContext.Position.Row);
				if (rowView != null && rowView.Row.Table.Columns.Contains(CheckColumnName))
					SetChecked(rowView.Row, value is bool && (bool)value);
			}
		}

		#endregion

		#region filter, sorting, events

		/// <summary>
		/// Shows only the rows the filter lets through.
		/// </summary>
		public void ApplyFilter(BaseGridFilter filter)
		{
			EndEditingRow(false);
			if (DataSource != null)
				DataSource.RowFilter = filter == null ? string.Empty : filter.GetFilterString();
		}

		protected override void SortByColumn(DataGridColumn column, bool ascending)
		{
			BeforeSortingEventArgs e = new BeforeSortingEventArgs(new SortRangeRowsEventArgs(column.Index, ascending));
			if (BeforeSorting != null)
				BeforeSorting(this, e);
			if (e.Cancel)
				return;
			if (e.UseBaseSort)
			{
				base.SortByColumn(column, ascending);
				return;
			}
			EndEditingRow(false);
			List<string> fields = new List<string>();
			foreach (string field in e.SortFields.Split(','))
				fields.Add("[" + field.Trim() + "] " + (ascending ? "ASC" : "DESC"));
			DataSource.Sort = string.Join(", ", fields.ToArray());
		}

		protected virtual void OnPaintRowRange(EventArgs e)
		{
			if (PaintRowRange != null && DataSource != null)
				PaintRowRange(this, e);
		}

		/// <summary>
		/// Raises CellEditingEnded when the edit of any cell ends.
		/// </summary>
		private class EditEndedController : ControllerBase
		{
			private readonly BaseGrid _grid;

			public EditEndedController(BaseGrid grid)
			{
				_grid = grid;
			}

			public override void OnEditEnded(CellContext sender, EventArgs e)
			{
				if (_grid.CellEditingEnded != null)
					_grid.CellEditingEnded(_grid, new CellContextEventArgs { CellContext = sender });
			}
		}

		/// <summary>
		/// The sort about to be done: by the column (UseBaseSort), by other fields, or none (Cancel).
		/// </summary>
		public class BeforeSortingEventArgs : CancelEventArgs
		{
			public BeforeSortingEventArgs(SortRangeRowsEventArgs baseArgs)
			{
				BaseArgs = baseArgs;
				UseBaseSort = true;
			}

			public SortRangeRowsEventArgs BaseArgs { get; private set; }

			public bool UseBaseSort { get; set; }

			/// <summary>
			/// The data source fields to sort by, comma separated, when UseBaseSort is false.
			/// </summary>
			public string SortFields { get; set; }
		}

		#endregion
	}
}
