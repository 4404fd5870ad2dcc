/*
 * Builds BaseGrid instances over an in-memory three-row DataTable and checks layout persistence,
 * row filtering, check-box selection feeding a group operation, and date-range periods. The
 * constructor replaces NavigationHelper.CurrentUser with an administrator object and Dispose puts
 * the previous user back, so the change stays inside each test. CreateGrid keeps a fixed order:
 * column settings, StartColumnsAdding, inserting tagged columns, RefreshColumnSettings,
 * EndColumnsAdding, and only then binding the table's DefaultView. All grids built in one test
 * share _table, so an edit to a row is seen by every one of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Controls.Grid;
using ALBEZO.Controls.ItemsOperations;
using SourceGrid3;
using SourceGrid3.Cells;
using Xunit;

namespace ALBEZO.Tests.Controls
{
    /// <summary>
    /// The modules' grid as they set it up: columns from column settings, a saved layout, a filter
    /// of the rows, checked rows handed to a group operation; the administrator logged in.
    /// </summary>
    [Collection("Database")]
    public class GridTests : IDisposable
    {
        /// <summary>
        /// Captured when the test class is created, so Dispose can restore it.
        /// </summary>
        private readonly User _previousUser = NavigationHelper.CurrentUser;
        private readonly DataTable _table = new DataTable();

        public GridTests()
        {
            // A minimal user, not read from the database: id 1 with the Administrator role, which
            // every ColumnSettings and the operation below list as supported.
            NavigationHelper.CurrentUser = new User { UserId = 1, RoleId = Roles.Administrator };
            _table.Columns.Add("Date", typeof(DateTime));
            _table.Columns.Add("UserId", typeof(int));
            _table.Columns.Add("Billable", typeof(bool));
            _table.Columns.Add("Invoiced", typeof(int));
            // Row 0 is today at 9:00, user 1, billable, Invoiced -1; row 1 is ten days ago, user
            // 1, not billable, 0; row 2 is today at 15:00, user 2, billable, 0. The filter test's
            // expected index lists are read off these values.
            _table.Rows.Add(DateTime.Today.AddHours(9), 1, true, -1);
            _table.Rows.Add(DateTime.Today.AddDays(-10), 1, false, 0);
            _table.Rows.Add(DateTime.Today.AddHours(15), 2, true, 0);
            // The rows start out unchanged; the check-box test expects IsDataRowChanged to stay
            // false until a field is edited.
            _table.AcceptChanges();
        }

        public void Dispose()
        {
            NavigationHelper.CurrentUser = _previousUser;
        }

        private BaseGrid CreateGrid()
        {
            BaseGrid grid = new BaseGrid();
            // Settings are matched to columns by tag; the last argument is the width, which the
            // layout test reads back as 80 for Date.
            grid.DefaultColumnSettings = new List<ColumnSettings>
            {
                new ColumnSettings("Date", true, true, new[] { Roles.Administrator }, new[] { Versions.Pro }, 80),
                new ColumnSettings("User", false, true, new[] { Roles.Administrator }, new[] { Versions.Pro }, 100),
            };
            // Columns are inserted between StartColumnsAdding and EndColumnsAdding, and
            // RefreshColumnSettings applies the settings to them before any data source is bound.
            grid.StartColumnsAdding();
            grid.Columns.Insert(grid.Columns.Count, Column(grid, "Date", "Date"));
            // The UserId data column is tagged "User", so settings and lookups use the tag rather
            // than the field name.
            grid.Columns.Insert(grid.Columns.Count, Column(grid, "UserId", "User"));
            grid.RefreshColumnSettings();
            grid.EndColumnsAdding();
            grid.DataSource = _table.DefaultView;
            return grid;
        }

        private DataGridColumn Column(BaseGrid grid, string dataColumn, string tag)
        {
            DataColumn column = _table.Columns[dataColumn];
            // Tag is set on the column itself because ColumnByTag compares against it.
            return new DataGridColumn(grid, column, new DataGridColumnHeader(tag), new SourceGrid3.Cells.DataGrid.Cell(column)) { Tag = tag };
        }

        private static DataGridColumn ColumnByTag(BaseGrid grid, string tag)
        {
            foreach (DataGridColumn column in grid.Columns)
                if (tag.Equals(column.Tag))
                    return column;
            // Returns null when no column carries the tag, so a failed lookup shows up as a
            // NullReferenceException in the test.
            return null;
        }

        [Fact]
        public void GridShowsTheRowsAndKeepsHiddenColumnsAndWidthsThroughItsLayout()
        {
            BaseGrid grid = CreateGrid();
            // All three table rows are shown before any filter is applied.
            Assert.Equal(3, grid.GetRows().Count);
            Assert.Equal(80, ColumnByTag(grid, "Date").Width);
            Assert.True(ColumnByTag(grid, "User").Visible);

            grid.GetColumnSettingsByTag("User").Visible = false;
            grid.RefreshColumnSettings();
            Assert.False(ColumnByTag(grid, "User").Visible);
            ColumnByTag(grid, "Date").Width = 120;
            // The layout is captured after both the visibility change and the width change, so
            // both must carry over to the reopened grid.
            string layout = grid.SaveGridLayoutToXml();

            BaseGrid reopened = CreateGrid();
            reopened.LoadGridLayoutFromXml(layout);
            Assert.False(ColumnByTag(reopened, "User").Visible);
            Assert.Equal(120, ColumnByTag(reopened, "Date").Width);

            // The user shows the column again; no saved layout keeps the defaults.
            reopened.GetColumnSettingsByTag("User").Visible = true;
            reopened.RefreshColumnSettings();
            Assert.True(ColumnByTag(reopened, "User").Visible);
            BaseGrid fresh = CreateGrid();
            fresh.LoadGridLayoutFromXml(null);
            Assert.True(ColumnByTag(fresh, "User").Visible);
        }

        /// <summary>
        /// Each property is tied to a table column through its attribute's DataSourceFieldName; a
        /// null property is expected to add no condition, as the partly filled filters below show.
        /// </summary>
        private class LogFilter : BaseGridFilter
        {
            [DatePeriodFilterValue(DataSourceFieldName = "Date")]
            public DatePeriod Period { get; set; }

            [NumberSetFilterValue(DataSourceFieldName = "UserId", SelectAllValue = -1)]
            public List<int> UsersId { get; set; }

            [NumberFilterValue(DataSourceFieldName = "Billable")]
            public bool? Billable { get; set; }

            [AccessBooleanFilterValue(DataSourceFieldName = "Invoiced")]
            public bool? Invoiced { get; set; }
        }

        /// <summary>
        /// Returns the positions in _table of the rows the grid shows, so expectations are written
        /// as row indices; IndexOf works because every row comes from _table.
        /// </summary>
        private static List<int> Shown(BaseGrid grid, LogFilter filter)
        {
            grid.ApplyFilter(filter);
            return grid.GetRows().ConvertAll(row => row.Table.Rows.IndexOf(row));
        }

        [Fact]
        public void FilterNarrowsTheRowsByDateRangeUsersAndYesNoColumns()
        {
            BaseGrid grid = CreateGrid();
            DatePeriod today = new DatePeriod(DateTime.Today, DateTime.Today);

            // Today's period keeps rows 0 and 2, at 9 and 15 o'clock, and drops row 1 from ten
            // days ago, so the time of day does not exclude a row.
            Assert.Equal(new[] { 0, 2 }, Shown(grid, new LogFilter { Period = today }));
            // Adding user 1 drops row 2, which belongs to user 2.
            Assert.Equal(new[] { 0 }, Shown(grid, new LogFilter { Period = today, UsersId = new List<int> { 1 } }));
            // "All users" (-1) filters nothing.
            Assert.Equal(new[] { 0, 1, 2 }, Shown(grid, new LogFilter { UsersId = new List<int> { -1, 1 } }));
            // Billable is a bool column filtered through NumberFilterValue; false keeps only row
            // 1.
            Assert.Equal(new[] { 1 }, Shown(grid, new LogFilter { Billable = false }));
            // Access's yes is -1.
            Assert.Equal(new[] { 0 }, Shown(grid, new LogFilter { Invoiced = true }));
            // False keeps the rows whose Invoiced is 0, rows 1 and 2.
            Assert.Equal(new[] { 1, 2 }, Shown(grid, new LogFilter { Invoiced = false }));
            // A null filter shows every row again after the earlier filters narrowed them.
            Assert.Equal(new[] { 0, 1, 2 }, Shown(grid, null));
        }

        /// <summary>
        /// Records each row the operation reaches, in order, so the tests can read from Done which
        /// rows were processed.
        /// </summary>
        private class RecordingOperation : GroupOperationControl<DataRow>
        {
            public readonly List<DataRow> Done = new List<DataRow>();

            public void Run()
            {
                // Exposes the protected ExecuteOperation so a test can start the operation without
                // any UI.
                ExecuteOperation();
            }

            public override ItemType ItemType
            {
                get { return ItemType.TimelogGrid; }
            }

            protected override Roles[] SupportedRoles
            {
                get { return new[] { Roles.Administrator }; }
            }

            protected override Versions[] SupportedVersions
            {
                get { return new[] { Versions.Pro }; }
            }

            /// <summary>
            /// No wait window and a confirmation that always returns true keep every run free of
            /// dialogs.
            /// </summary>
            protected override bool ShowWaitWindow
            {
                get { return false; }
            }

            protected override bool ExecuteConfirmation()
            {
                return true;
            }

            public override bool ValidateRows(List<DataRow> rows)
            {
                return rows.Count > 0;
            }

            /// <summary>
            /// A row of user 2 fails.
            /// </summary>
            protected override void OperationImplementation(List<DataRow> rows, params object[] p)
            {
                foreach (DataRow row in rows)
                {
                    // ProcessExecuteFailed is consulted only for user 2's rows; if it returns true
                    // the loop ends and later rows are skipped, otherwise the failed row is
                    // recorded like any other.
                    if ((int)row["UserId"] == 2 && ProcessExecuteFailed("Not allowed"))
                        return;
                    Done.Add(row);
                }
            }
        }

        [Fact]
        public void CheckedRowsReachTheGroupOperation()
        {
            BaseGrid grid = CreateGrid();
            // The check column is made visible before its cell is clicked.
            grid.VisibleCheckColumn = true;
            int checkClicks = 0;
            grid.CheckColumnClick += delegate { checkClicks++; };

            // A click on the check box of the second row.
            Position position = new Position(grid.FixedRows + 1, 1);
            // Row index grid.FixedRows + 1 skips the fixed header rows to reach the second data
            // row, _table.Rows[1]; the click goes through the cell's controller.
            ICellVirtual cell = grid.GetCell(position);
            cell.Controller.OnClick(new CellContext(grid, position, cell), EventArgs.Empty);
            Assert.Equal(1, checkClicks);
            // GetCheckedRows returns the table's own DataRow objects, which are compared with the
            // row from _table.
            Assert.Equal(new[] { _table.Rows[1] }, grid.GetCheckedRows());
            // A check is no change of the data.
            Assert.False(grid.IsDataRowChanged(_table.Rows[1]));
            // A real edit of a field turns IsDataRowChanged true.
            _table.Rows[1]["Billable"] = true;
            Assert.True(grid.IsDataRowChanged(_table.Rows[1]));

            RecordingOperation operation = new RecordingOperation();
            // Expected true for the administrator set in the constructor, whose role is listed in
            // SupportedRoles.
            Assert.True(operation.IsSupported);
            bool refuse = true;
            // OperationNeedSource supplies the checked rows; when it sets Cancel, the first Run is
            // expected to process nothing, which the empty Done list confirms.
            operation.OperationNeedSource += delegate(object sender, System.ComponentModel.CancelEventArgs e)
            {
                e.Cancel = refuse;
                operation.ItemsSource = grid.GetCheckedRows();
            };
            operation.Run();
            Assert.Empty(operation.Done);
            refuse = false;
            operation.Run();
            Assert.Equal(new[] { _table.Rows[1] }, operation.Done);

            // With every row checked, a failed row whose handler cancels stops the rest.
            grid.SelectAll();
            Assert.Equal(3, grid.GetCheckedRows().Count);
            operation.Done.Clear();
            // Cancelling on the message passed to ProcessExecuteFailed is expected to make that
            // call return true, which ends the loop in OperationImplementation.
            operation.ExecuteFailed += delegate(object sender, ExecuteFailedCancelEventArgs e) { e.Cancel = e.Message == "Not allowed"; };
            operation.Run();
            // Rows 0 and 1 belong to user 1 and are done; row 2 belongs to user 2 and is not
            // recorded.
            Assert.Equal(new[] { _table.Rows[0], _table.Rows[1] }, operation.Done);
            grid.DeselectAll();
            Assert.Empty(grid.GetCheckedRows());
        }

        [Fact]
        public void DateRangesCountFromTheWeekStartAndCrossTheYear()
        {
            // DayOfWeekStart is a global setting; it is saved here and restored in finally so
            // other tests see the original value.
            DayOfWeek weekStart = ALBEZO.Common.Properties.MainSettings.Default.DayOfWeekStart;
            try
            {
                ALBEZO.Common.Properties.MainSettings.Default.DayOfWeekStart = DayOfWeek.Monday;
                DateTime wednesday = new DateTime(2026, 1, 7);
                ALBEZO.Controls.Filters.LogDateRangeFilterValue range = new ALBEZO.Controls.Filters.LogDateRangeFilterValue();

                // With no SelectedRange set and a Monday week start, GetPeriod is expected to give
                // the week around the Wednesday: two days before it up to four days after it.
                DatePeriod week = range.GetPeriod(wednesday);
                Assert.Equal(new DateTime(2026, 1, 5), week.DateFrom);
                Assert.Equal(new DateTime(2026, 1, 11), week.DateTo);
                // LastMonth taken from a day in the year's first month must return the whole last
                // month of the previous year, from its first day to its last.
                range.SelectedRange = ALBEZO.Controls.Filters.DateRangeKind.LastMonth;
                DatePeriod lastMonth = range.GetPeriod(wednesday);
                Assert.Equal(new DateTime(2025, 12, 1), lastMonth.DateFrom);
                Assert.Equal(new DateTime(2025, 12, 31), lastMonth.DateTo);
                // With a Sunday week start, last week begins on the Sunday ten days before the
                // Wednesday, which falls in the previous year.
                ALBEZO.Common.Properties.MainSettings.Default.DayOfWeekStart = DayOfWeek.Sunday;
                range.SelectedRange = ALBEZO.Controls.Filters.DateRangeKind.LastWeek;
                Assert.Equal(new DateTime(2025, 12, 28), range.GetPeriod(wednesday).DateFrom);
            }
            finally
            {
                ALBEZO.Common.Properties.MainSettings.Default.DayOfWeekStart = weekStart;
            }
        }
    }
}
