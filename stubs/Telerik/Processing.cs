// Stand-in for the absent Telerik Reporting assembly: report processing. A plain stand-in for
// the renderer: whatever the format, it writes the text values of the report, bound to the
// data rows, as plain UTF-8 text, one line per text box, with no layout.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;

namespace Telerik.Reporting.Processing
{
    public class DataObject
    {
        internal DataObject(object rawData) { RawData = rawData; }
        public object RawData { get; }
    }

    /// <summary>A report item while it is processed for one data row.</summary>
    public class ReportItemBase
    {
        internal ReportItemBase(Telerik.Reporting.ReportItemBase definition, Report report, object rawData)
        {
            Report = report;
            DataObject = new DataObject(rawData);
            Style = definition.Style;
        }

        public Report Report { get; }
        public DataObject DataObject { get; }
        public Drawing.Style Style { get; }
    }

    public class TextBox : ReportItemBase
    {
        internal TextBox(Telerik.Reporting.TextBox definition, Report report, object rawData) : base(definition, report, rawData) { }
    }

    /// <summary>A report being processed; a sub-report's Parent is the item in the report holding it.</summary>
    public class Report : ReportItemBase
    {
        internal Report(Telerik.Reporting.Report definition, ReportItemBase parent) : base(definition, parent == null ? null : parent.Report, null)
        {
            Parent = parent;
            DataSource = definition.DataSource;
            DataMember = definition.DataMember;
        }

        public ReportItemBase Parent { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class RenderingResult
    {
        internal RenderingResult(byte[] documentBytes)
        {
            DocumentBytes = documentBytes;
        }

        public byte[] DocumentBytes { get; }
    }

    public class ReportProcessor
    {
        /// <summary>Writes the report's text values as plain text; the format name is not used.</summary>
        public RenderingResult RenderReport(string format, Telerik.Reporting.Report report, Hashtable deviceInfo)
        {
            StringBuilder text = new StringBuilder();
            WriteReport(text, report, null);
            // The deviceInfo settings are ignored as well, whereas Telerik reads rendering options
            // from them.
            return new RenderingResult(Encoding.UTF8.GetBytes(text.ToString()));
        }

        private static void WriteReport(StringBuilder text, Telerik.Reporting.Report definition, ReportItemBase parent)
        {
            Report report = new Report(definition, parent);
            // This event is raised on every run, even when DataSource is already set, whereas
            // Telerik raises NeedDataSource only when no data source is set.
            definition.OnNeedDataSource(report);
            DataView rows = RowsOf(report.DataSource, report.DataMember);

            // The header, then the group headers, the detail once per row, group footers, footer.
            foreach (ReportSectionBase section in Sections<ReportHeaderSection>(definition))
                WriteItems(text, section, report, FirstRow(rows));
            // Rows are not split by group: each header is written once with the first row, unlike
            // Telerik, which repeats group headers and footers for every group instance.
            foreach (Group group in definition.Groups)
                if (group.GroupHeader != null)
                    WriteItems(text, group.GroupHeader, report, FirstRow(rows));
            foreach (ReportSectionBase section in Sections<DetailSection>(definition))
            {
                if (rows == null)
                    WriteItems(text, section, report, null);
                else
                    foreach (DataRowView row in rows)
                        WriteItems(text, section, report, row.Row);
            }
            for (int i = definition.Groups.Count - 1; i >= 0; i--)
                if (definition.Groups[i].GroupFooter != null)
                    WriteItems(text, definition.Groups[i].GroupFooter, report, FirstRow(rows));
            // The page footer is written once after everything else, not at the foot of each page
            // as in Telerik.
            foreach (ReportSectionBase section in Sections<PageFooterSection>(definition))
                WriteItems(text, section, report, FirstRow(rows));
        }

        private static System.Collections.Generic.IEnumerable<ReportSectionBase> Sections<T>(Telerik.Reporting.Report report) where T : ReportSectionBase
        {
            foreach (Telerik.Reporting.ReportItemBase item in report.Items)
                if (item is T)
                    yield return (ReportSectionBase)item;
        }

        private static DataRow FirstRow(DataView rows)
        {
            return rows == null || rows.Count == 0 ? null : rows[0].Row;
        }

        private static DataView RowsOf(object dataSource, string dataMember)
        {
            if (dataSource is DataSet)
            {
                DataSet set = (DataSet)dataSource;
                DataTable table = string.IsNullOrEmpty(dataMember) ? (set.Tables.Count > 0 ? set.Tables[0] : null) : set.Tables[dataMember];
                return table == null ? null : table.DefaultView;
            }
            if (dataSource is DataTable)
                return ((DataTable)dataSource).DefaultView;
            // Any other source, such as the object lists Telerik can bind, gives no rows here, so
            // the detail section is written once with a null row.
            return dataSource as DataView;
        }

        private static void WriteItems(StringBuilder text, ReportItemContainer container, Report report, DataRow row)
        {
            if (!container.Visible)
                return;
            StringBuilder line = new StringBuilder();
            foreach (Telerik.Reporting.ReportItemBase item in container.Items)
            {
                if (!item.Visible)
                    continue;
                if (item is Telerik.Reporting.TextBox)
                {
                    Telerik.Reporting.TextBox definition = (Telerik.Reporting.TextBox)item;
                    TextBox processing = new TextBox(definition, report, row);
                    // A handler cannot change the output: the processing TextBox has no Value, and
                    // the text comes from the definition, whereas Telerik renders the processing
                    // item's Value.
                    definition.OnItemDataBinding(processing);
                    string value = Evaluate(definition.Value, definition.Format, row);
                    if (value.Length > 0)
                        line.Append(line.Length > 0 ? "\t" : string.Empty).Append(value);
                }
                else if (item is SubReport)
                {
                    Flush(text, line);
                    Telerik.Reporting.Report source = ((SubReport)item).ReportSource;
                    if (source != null)
                        WriteReport(text, source, new ReportItemBase(item, report, row));
                }
                else if (item is ReportItemContainer)
                {
                    Flush(text, line);
                    WriteItems(text, (ReportItemContainer)item, report, row);
                }
            }
            Flush(text, line);
        }

        private static void Flush(StringBuilder text, StringBuilder line)
        {
            if (line.Length > 0)
                text.Append(line).Append(Environment.NewLine);
            line.Length = 0;
        }

        /// <summary>
        /// A literal stays as it is. After "=", terms joined by + are: 'text', Fields.Name (the
        /// row's value, through Format), PageNumber and PageCount (one page of plain text).
        /// </summary>
        internal static string Evaluate(string value, string format, DataRow row)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            if (!value.StartsWith("="))
                return value;
            StringBuilder result = new StringBuilder();
            foreach (string rawTerm in SplitTerms(value.Substring(1)))
            {
                string term = rawTerm.Trim();
                if (term.Length >= 2 && term.StartsWith("'") && term.EndsWith("'"))
                    result.Append(term, 1, term.Length - 2);
                else if (term.StartsWith("Fields.", StringComparison.OrdinalIgnoreCase))
                {
                    string field = term.Substring("Fields.".Length);
                    object data = row != null && row.Table.Columns.Contains(field) ? row[field] : null;
                    if (data != null && data != DBNull.Value)
                        result.Append(string.IsNullOrEmpty(format) ? Convert.ToString(data, CultureInfo.CurrentCulture) : string.Format(CultureInfo.CurrentCulture, format, data));
                }
                else if (term == "PageNumber" || term == "PageCount")
                    result.Append("1");
                else
                    result.Append(term);
            }
            return result.ToString();
        }

        private static System.Collections.Generic.List<string> SplitTerms(string expression)
        {
            System.Collections.Generic.List<string> terms = new System.Collections.Generic.List<string>();
            StringBuilder term = new StringBuilder();
            bool quoted = false;
            foreach (char c in expression)
            {
                if (c == '\'')
                    quoted = !quoted;
                if (c == '+' && !quoted)
                {
                    terms.Add(term.ToString());
                    term.Length = 0;
                }
                else
                    term.Append(c);
            }
            terms.Add(term.ToString());
            return terms;
        }
    }
}
