// Stand-in for the absent Infragistics grid: layout, band, column, summary and filter settings.
// The grid itself (UltraGrid.cs) shows them on a plain DataGridView. Own code from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowAddNew { Default, No, Yes, TemplateOnBottom, TemplateOnTop, FixedAddRowOnTop }
    public enum AllowColSizing { Default, None, Free, Synchronized }
    public enum ViewStyleBand { Default, Vertical, Horizontal, OutlookGroupBy }
    public enum SortIndicator { Default, None, Ascending, Descending, Disabled }
    public enum ScrollStyle { Default, Deferred, Immediate }
    public enum ScrollBounds { Default, ScrollToLastItem, ScrollToFill }
    public enum RowSizingArea { Default, RowSelectorsOnly, RowBordersOnly, EntireRow }
    public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }
    public enum RowConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }
    public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum ColumnStyle { Default, Edit, EditButton, CheckBox, DropDown, DropDownList, DropDownValidate, Button, DropDownCalendar, Date, Time }
    public enum ButtonDisplayStyle { Default, Always, OnMouseEnter, OnCellActivate, OnRowActivate }
    public enum SupportDataErrorInfo { Default, None, RowsOnly, CellsOnly, RowsAndCells }
    public enum RowFilterAction { Default, DisableFilteredOutRows, HideFilteredOutRows, AppearancesOnly }
    public enum FilterComparisionOperator { Equals, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like, Match, Custom }
    public enum SummaryType { Average, Count, Maximum, Minimum, Sum, Custom, Formula }
    public enum SummaryPosition { Default, Left, Center, Right, UseSummaryPositionColumn }
    public enum UltraGridAction { ActivateTemplateRow, EnterEditMode, ExitEditMode, DeleteRows, FirstRowInGrid, LastRowInGrid, NextRow, PrevRow }

    /// <summary>Settings that apply to all bands of a layout (mostly styling, kept as set).</summary>
    public class UltraGridOverride
    {
        private readonly Dictionary<string, Appearance> _appearances = new Dictionary<string, Appearance>();

        private Appearance Get(string name)
        {
            Appearance a;
            if (!_appearances.TryGetValue(name, out a)) _appearances[name] = a = new Appearance();
            return a;
        }

        public AllowAddNew AllowAddNew { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public DefaultableBoolean SummaryFooterCaptionVisible { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public RowSizing RowSizing { get; set; }
        public RowSizingArea RowSizingArea { get; set; }
        public int RowSelectorWidth { get; set; }
        public int RowSpacingBefore { get; set; }
        public RowFilterAction RowFilterAction { get; set; }
        public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
        public Appearance CardAreaAppearance { get { return Get("CardArea"); } set { _appearances["CardArea"] = value; } }
        public Appearance HeaderAppearance { get { return Get("Header"); } set { _appearances["Header"] = value; } }
        public Appearance RowAppearance { get { return Get("Row"); } set { _appearances["Row"] = value; } }
        public Appearance RowSelectorAppearance { get { return Get("RowSelector"); } set { _appearances["RowSelector"] = value; } }
        public Appearance SelectedRowAppearance { get { return Get("SelectedRow"); } set { _appearances["SelectedRow"] = value; } }
        public Appearance FilteredInCellAppearance { get { return Get("FilteredInCell"); } set { _appearances["FilteredInCell"] = value; } }
        public Appearance FilteredOutCellAppearance { get { return Get("FilteredOutCell"); } set { _appearances["FilteredOutCell"] = value; } }
        public Appearance SummaryValueAppearance { get { return Get("SummaryValue"); } set { _appearances["SummaryValue"] = value; } }
        public Appearance SummaryFooterAppearance { get { return Get("SummaryFooter"); } set { _appearances["SummaryFooter"] = value; } }
    }

    /// <summary>The layout of a grid: its bands and overall settings.</summary>
    public class UltraGridLayout
    {
        private readonly UltraGridOverride _override = new UltraGridOverride();
        private readonly BandsCollection _bands;
        private Appearance _appearance = new Appearance();

        internal UltraGridLayout(UltraGrid grid)
        {
            Grid = grid;
            _bands = new BandsCollection(this);
        }

        internal UltraGrid Grid { get; private set; }
        public UltraGridOverride Override { get { return _override; } }
        public BandsCollection Bands { get { return _bands; } }
        /// <summary>The bands the designer stored; the first one describes the bound table.</summary>
        public BandsCollection BandsSerializer { get { return _bands; } }
        public Appearance Appearance { get { return _appearance; } set { _appearance = value ?? new Appearance(); } }
        public AutoFitStyle AutoFitStyle { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public int InterBandSpacing { get; set; }
        public Color RowConnectorColor { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
    }

    public class BandsCollection
    {
        private readonly List<UltraGridBand> _bands = new List<UltraGridBand>();
        private readonly UltraGridLayout _layout;

        internal BandsCollection(UltraGridLayout layout) { _layout = layout; }

        /// <summary>A band by position; the first band always exists.</summary>
        public UltraGridBand this[int index]
        {
            get
            {
                if (index == 0 && _bands.Count == 0) Add(new UltraGridBand(string.Empty, -1));
                return _bands[index];
            }
        }

        public UltraGridBand Add(UltraGridBand band) { band.Layout = _layout; _bands.Add(band); return band; }
    }

    /// <summary>A column caption and its place among the columns.</summary>
    public class ColumnHeader
    {
        private readonly UltraGridColumn _column;
        private string _caption;
        private int _visiblePosition = -1;

        internal ColumnHeader(UltraGridColumn column) { _column = column; }

        public string Caption { get { return _caption ?? _column.Key; } set { _caption = value; _column.Apply(); } }
        public int VisiblePosition { get { return _visiblePosition; } set { _visiblePosition = value; _column.Apply(); } }
    }

    /// <summary>A column of a band, shown as the DataGridView column of the same data member.</summary>
    public class UltraGridColumn
    {
        private readonly ColumnHeader _header;
        private int _width;
        private bool _hidden;
        private Activation _cellActivation;
        private ValueList _valueList;
        private string _format;

        public UltraGridColumn(string key)
        {
            Key = key;
            _header = new ColumnHeader(this);
        }

        /// <summary>
        /// This stub keeps only the key and drops the index, value list, sort index and sort
        /// direction, which Infragistics applies to the column.
        /// </summary>
        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool descending) : this(key) { }

        public string Key { get; private set; }
        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get { return _header; } }
        public ColumnStyle Style { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public bool VertScrollBar { get; set; }
        public string MaskInput { get; set; }
        public string NullText { get; set; }
        public object DefaultCellValue { get; set; }
        public EditorWithMask Editor { get; set; }
        public Control EditorControl { get; set; }

        public int Width { get { return _width; } set { _width = value; Apply(); } }
        public bool Hidden { get { return _hidden; } set { _hidden = value; Apply(); } }
        public Activation CellActivation { get { return _cellActivation; } set { _cellActivation = value; Apply(); } }
        public string Format { get { return _format; } set { _format = value; Apply(); } }
        public ValueList ValueList { get { return _valueList; } set { _valueList = value; Apply(); } }

        internal UltraGrid Grid { get { return Band == null || Band.Layout == null ? null : Band.Layout.Grid; } }

        internal DataGridViewColumn GridColumn
        {
            get
            {
                UltraGrid grid = Grid;
                if (grid == null) return null;
                foreach (DataGridViewColumn c in grid.Columns)
                    if (string.Equals(c.DataPropertyName, Key, StringComparison.OrdinalIgnoreCase) || c.Name == Key) return c;
                return null;
            }
        }

        /// <summary>Shows the settings on the grid's column, when the grid has one.</summary>
        internal void Apply()
        {
            UltraGrid grid = Grid;
            if (grid != null) grid.ApplyColumn(this);
        }
    }

    public class ColumnsCollection : IEnumerable
    {
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();
        private readonly UltraGridBand _band;

        internal ColumnsCollection(UltraGridBand band) { _band = band; }

        /// <summary>The column of the key, made on first use when the bound data has it.</summary>
        public UltraGridColumn this[string key]
        {
            get
            {
                foreach (UltraGridColumn c in _columns) if (string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)) return c;
                // In this stub any unknown key makes and keeps a new column, whether or not the
                // data has it, unlike Infragistics, which throws for a key it does not have.
                return Add(key);
            }
        }

        internal bool Exists(string key) { foreach (UltraGridColumn c in _columns) if (string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)) return true; return false; }
        private UltraGridColumn Add(string key) { return Add(new UltraGridColumn(key)); }
        private UltraGridColumn Add(UltraGridColumn column) { column.Band = _band; _columns.Add(column); column.Apply(); return column; }
        public void AddRange(object[] columns) { foreach (object c in columns) Add((UltraGridColumn)c); }
        public IEnumerator GetEnumerator() { return _columns.ToArray().GetEnumerator(); }
    }

    /// <summary>Works out a summary value over the rows.</summary>
    public interface ICustomSummaryCalculator
    {
        void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows);
        void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row);
        object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows);
    }

    /// <summary>A summary shown below the rows for one column.</summary>
    public class SummarySettings
    {
        internal SummarySettings(SummaryType type, ICustomSummaryCalculator calculator, UltraGridColumn column, SummaryPosition position)
        {
            SummaryType = type;
            CustomSummaryCalculator = calculator;
            SourceColumn = column;
            SummaryPosition = position;
            DisplayFormat = "{0}";
        }

        internal SummaryType SummaryType { get; private set; }
        internal ICustomSummaryCalculator CustomSummaryCalculator { get; private set; }
        public UltraGridColumn SourceColumn { get; private set; }
        internal SummaryPosition SummaryPosition { get; private set; }
        public string DisplayFormat { get; set; }

        /// <summary>The summary over the rows, formatted with DisplayFormat.</summary>
        internal string Compute(RowsCollection rows)
        {
            object value = null;
            if (CustomSummaryCalculator != null)
            {
                CustomSummaryCalculator.BeginCustomSummary(this, rows);
                foreach (UltraGridRow row in rows) CustomSummaryCalculator.AggregateCustomSummary(this, row);
                value = CustomSummaryCalculator.EndCustomSummary(this, rows);
            }
            else if (SummaryType == SummaryType.Count) value = rows.Count;
            else if (SummaryType == SummaryType.Sum)
            {
                decimal sum = 0;
                foreach (UltraGridRow row in rows)
                {
                    object v = row.Cells[SourceColumn].Value;
                    if (v != null && v != DBNull.Value) sum += Convert.ToDecimal(v);
                }
                value = sum;
            }
            // This stub works out only Count, Sum and custom summaries. Average, Maximum, Minimum
            // and Formula leave value null, so "{0}" shows an empty string, unlike Infragistics,
            // which computes them.
            return string.Format(DisplayFormat ?? "{0}", value);
        }
    }

    public class SummarySettingsCollection
    {
        private readonly List<SummarySettings> _items = new List<SummarySettings>();
        private readonly UltraGridBand _band;

        internal SummarySettingsCollection(UltraGridBand band) { _band = band; }

        internal int Count { get { return _items.Count; } }
        public SummarySettings this[int index] { get { return _items[index]; } }

        public SummarySettings Add(SummaryType type, ICustomSummaryCalculator calculator, UltraGridColumn column, SummaryPosition position, UltraGridColumn positionColumn)
        {
            SummarySettings s = new SummarySettings(type, calculator, column, position);
            _items.Add(s);
            if (_band.Layout != null && _band.Layout.Grid != null) _band.Layout.Grid.UpdateSummaries();
            return s;
        }

        public void Clear() { _items.Clear(); }
        internal IEnumerable<SummarySettings> All { get { return _items.ToArray(); } }
    }

    /// <summary>A condition a column's values must meet for a row to be shown.</summary>
    internal class FilterCondition
    {
        public FilterCondition(FilterComparisionOperator op, object value) { ComparisionOperator = op; CompareValue = value; }
        public FilterComparisionOperator ComparisionOperator { get; private set; }
        public object CompareValue { get; private set; }

        internal bool Matches(object value)
        {
            if (value == null || value == DBNull.Value || CompareValue == null) return ComparisionOperator == FilterComparisionOperator.NotEquals;
            int c = value is IComparable && value.GetType() == CompareValue.GetType()
                ? ((IComparable)value).CompareTo(CompareValue)
                : string.Compare(value.ToString(), CompareValue.ToString(), StringComparison.CurrentCultureIgnoreCase);
            switch (ComparisionOperator)
            {
                case FilterComparisionOperator.Equals: return c == 0;
                case FilterComparisionOperator.NotEquals: return c != 0;
                case FilterComparisionOperator.LessThan: return c < 0;
                case FilterComparisionOperator.LessThanOrEqualTo: return c <= 0;
                case FilterComparisionOperator.GreaterThan: return c > 0;
                case FilterComparisionOperator.GreaterThanOrEqualTo: return c >= 0;
                // Like, Match and Custom accept every value in this stub, unlike Infragistics,
                // which tests the value against a wildcard or regular-expression pattern.
                default: return true;
            }
        }
    }

    public class FilterConditionsCollection
    {
        private readonly List<FilterCondition> _items = new List<FilterCondition>();
        private readonly UltraGridBand _band;

        internal FilterConditionsCollection(UltraGridBand band) { _band = band; }

        public void Add(FilterComparisionOperator op, object value) { _items.Add(new FilterCondition(op, value)); _band.FiltersChanged(); }
        public void Clear() { _items.Clear(); _band.FiltersChanged(); }
        internal IEnumerable<FilterCondition> All { get { return _items.ToArray(); } }
    }

    public class ColumnFilter
    {
        internal ColumnFilter(UltraGridBand band, string key) { Key = key; FilterConditions = new FilterConditionsCollection(band); }
        internal string Key { get; private set; }
        public FilterConditionsCollection FilterConditions { get; private set; }
    }

    public class ColumnFiltersCollection
    {
        private readonly Dictionary<string, ColumnFilter> _filters = new Dictionary<string, ColumnFilter>(StringComparer.OrdinalIgnoreCase);
        private readonly UltraGridBand _band;

        internal ColumnFiltersCollection(UltraGridBand band) { _band = band; }

        public ColumnFilter this[string key]
        {
            get
            {
                ColumnFilter f;
                if (!_filters.TryGetValue(key, out f)) _filters[key] = f = new ColumnFilter(_band, key);
                return f;
            }
        }

        internal IEnumerable<ColumnFilter> All { get { return new List<ColumnFilter>(_filters.Values); } }
    }

    public class SortedColumnsCollection
    {
        private readonly UltraGridBand _band;
        internal SortedColumnsCollection(UltraGridBand band) { _band = band; }

        /// <summary>Drops the sorting of the rows.</summary>
        public void Clear()
        {
            UltraGrid grid = _band.Layout == null ? null : _band.Layout.Grid;
            if (grid == null) return;
            System.Data.DataView view = grid.BoundView;
            if (view != null) view.Sort = string.Empty;
        }
    }

    /// <summary>The columns and settings for one level of rows.</summary>
    public class UltraGridBand
    {
        private readonly ColumnsCollection _columns;
        private readonly SummarySettingsCollection _summaries;
        private readonly ColumnFiltersCollection _filters;
        private readonly SortedColumnsCollection _sorted;

        /// <summary>
        /// This stub drops the key and parent index, which in Infragistics name the band and tie it
        /// to its parent band.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
            _columns = new ColumnsCollection(this);
            _summaries = new SummarySettingsCollection(this);
            _filters = new ColumnFiltersCollection(this);
            _sorted = new SortedColumnsCollection(this);
        }

        internal UltraGridLayout Layout { get; set; }
        public ColumnsCollection Columns { get { return _columns; } }
        public SummarySettingsCollection Summaries { get { return _summaries; } }
        public ColumnFiltersCollection ColumnFilters { get { return _filters; } }
        public SortedColumnsCollection SortedColumns { get { return _sorted; } }
        public string AddButtonCaption { get; set; }
        public string SummaryFooterCaption { get; set; }

        internal void FiltersChanged()
        {
            if (Layout != null && Layout.Grid != null) Layout.Grid.ApplyFilters();
        }

        /// <summary>True when the row meets every condition of the column filters.</summary>
        internal bool Passes(UltraGridRow row)
        {
            foreach (ColumnFilter f in _filters.All)
                foreach (FilterCondition c in f.FilterConditions.All)
                    if (row.Cells.HasCell(f.Key) && !c.Matches(row.Cells[f.Key].Value)) return false;
            return true;
        }
    }
}
