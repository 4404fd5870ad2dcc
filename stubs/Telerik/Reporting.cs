// Stand-in for the absent Telerik Reporting assembly: report definitions (sections, panels, text
// boxes, pictures, sub-reports) bound to a DataSet or DataTable, as the callers build them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class ReportItemBase
    {
        public string Name { get; set; }
        public Style Style { get; } = new Style();
        public PointU Location { get; set; }
        public SizeU Size { get; set; }
        public bool KeepTogether { get; set; } = true;
        public List<FormattingRule> ConditionalFormatting { get; } = new List<FormattingRule>();

        public Unit Width
        {
            get { return Size.Width; }
            set { Size = new SizeU(value, Size.Height); }
        }

        public Unit Height
        {
            get { return Size.Height; }
            set { Size = new SizeU(Size.Width, value); }
        }

        public bool Visible
        {
            get { return Style.Visible; }
            set { Style.Visible = value; }
        }

        /// <summary>The item holding this one.</summary>
        public ReportItemBase Parent { get; internal set; }
    }

    public class ReportItemCollection : List<ReportItemBase>
    {
        private readonly ReportItemBase _owner;

        internal ReportItemCollection(ReportItemBase owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Parent is set only through these hiding methods: Insert, the indexer, or a call made
        /// through List or IList leaves it unset, whereas Telerik sets the parent of every item
        /// added to a collection.
        /// </summary>
        public new void Add(ReportItemBase item)
        {
            item.Parent = _owner;
            base.Add(item);
        }

        public new void AddRange(IEnumerable<ReportItemBase> items)
        {
            foreach (ReportItemBase item in items)
                Add(item);
        }
    }

    /// <summary>An item that holds other items.</summary>
    public class ReportItemContainer : ReportItemBase
    {
        public ReportItemContainer()
        {
            Items = new ReportItemCollection(this);
        }

        public ReportItemCollection Items { get; }
    }

    public class Panel : ReportItemContainer { }

    public class TextBox : ReportItemBase
    {
        /// <summary>A literal, or an expression after "=" (Fields.X, PageNumber, 'text', joined by +).</summary>
        public string Value { get; set; } = string.Empty;
        public string Format { get; set; }
        public bool CanShrink { get; set; }

        /// <summary>Raised for each data row before the value is written; sender is a Processing.TextBox.</summary>
        public event EventHandler ItemDataBinding;

        internal void OnItemDataBinding(object processingItem)
        {
            if (ItemDataBinding != null)
                ItemDataBinding(processingItem, EventArgs.Empty);
        }
    }

    public class PictureBox : ReportItemBase
    {
        /// <summary>
        /// The renderer never reads pictures, so they add nothing to the output, unlike Telerik,
        /// which draws the image.
        /// </summary>
        public object Value { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class SubReport : ReportItemBase
    {
        public Report ReportSource { get; set; }
    }

    public class ReportSectionBase : ReportItemContainer { }
    public class DetailSection : ReportSectionBase { }
    public class ReportHeaderSection : ReportSectionBase { }
    public class PageFooterSection : ReportSectionBase { }
    public class GroupHeaderSection : ReportSectionBase
    {
        public bool PrintOnEveryPage { get; set; }
    }
    public class GroupFooterSection : ReportSectionBase { }

    public enum GroupKeepTogether { None, FirstDetail, All }

    public class Group
    {
        public string Name { get; set; }
        public GroupKeepTogether GroupKeepTogether { get; set; }
        public GroupHeaderSection GroupHeader { get; set; }
        public GroupFooterSection GroupFooter { get; set; }
    }

    public class MarginsU
    {
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
        public Unit Left { get; set; }
        public Unit Right { get; set; }
    }

    public class PageSettings
    {
        public bool Landscape { get; set; }
        public MarginsU Margins { get; } = new MarginsU();
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public SizeU PaperSize { get; set; }
    }

    /// <summary>A report: its sections in Items, bound to DataSource (and DataMember of a DataSet).</summary>
    public class Report : ReportItemContainer, ISupportInitialize
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public List<Group> Groups { get; } = new List<Group>();
        public PageSettings PageSettings { get; } = new PageSettings();

        /// <summary>Raised when the report is processed; sender is the Processing.Report.</summary>
        public event EventHandler NeedDataSource;

        internal void OnNeedDataSource(object processingReport)
        {
            if (NeedDataSource != null)
                NeedDataSource(processingReport, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
