/*
 * Telerik subreport that lists billing rows from the parent report's data. When asked for data, it
 * binds to the "BillingInfo" table of the parent's DataSet. Each row shows ItemDescription and
 * Amount (formatted to two decimals), styled by ItemType and LastInGroup and by a per-row XML text
 * style.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using ALBEZO.Common;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace ALBEZO.Modules.Invoices.TelerikPresentation
{
    /// <summary>
    /// Summary description for SubTotalInfo.
    /// </summary>
    public class SubTotalInfo : Telerik.Reporting.Report
    {
        private DetailSection detail;
        private TextBox _txtItemName;
        private TextBox _txtDate;

        public SubTotalInfo()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void DetailedInvoice_NeedDataSource(object sender, System.EventArgs e)
        {
            Telerik.Reporting.Processing.Report parentReport = (Telerik.Reporting.Processing.Report)sender;
            // The cast requires the parent report's DataSource to be a DataSet; any other type
            // throws here.
            parentReport.DataSource = (System.Data.DataSet)parentReport.Parent.Report.DataSource;
            parentReport.DataMember = "BillingInfo";
        }

        private void _txtItemName_ItemDataBinding(object sender, System.EventArgs e)
        {
            Telerik.Reporting.Processing.TextBox textbox = (Telerik.Reporting.Processing.TextBox)sender;
            // This handler is also attached to the amount box, so both boxes take their style from
            // the row's XmlTextStyle column.
            object obj = ((System.Data.DataRow)((Telerik.Reporting.Processing.ReportItemBase)sender).DataObject.RawData)["XmlTextStyle"];
            // Any value that is not a string, such as DBNull, leaves the box with its designed
            // style.
            if (obj is string)
            {
                InvoiceInfo.InitTelerikStyleByTextStyle(textbox.Style, XmlUtility.XMLStringToObj<TextStyle>(obj.ToString()));
            }
        }

        private void InitializeComponent()
        {
            FormattingRule formattingRule1 = new FormattingRule();
            FormattingRule formattingRule2 = new FormattingRule();
            FormattingRule formattingRule3 = new FormattingRule();
            FormattingRule formattingRule4 = new FormattingRule();
            FormattingRule formattingRule5 = new FormattingRule();
            FormattingRule formattingRule6 = new FormattingRule();
            FormattingRule formattingRule7 = new FormattingRule();
            FormattingRule formattingRule8 = new FormattingRule();
            this.detail = new DetailSection();
            this._txtItemName = new TextBox();
            this._txtDate = new TextBox();
            ((ISupportInitialize)(this)).BeginInit();
            //
            // detail
            //
            this.detail.Height = new Unit(0.42328041791915894, UnitType.Cm);
            this.detail.Items.AddRange(new ReportItemBase[] { this._txtItemName, this._txtDate });
            this.detail.KeepTogether = false;
            this.detail.Name = "detail";
            this.detail.Style.Font.Bold = false;
            this.detail.Style.Font.Italic = false;
            this.detail.Style.Font.Size = new Unit(8D, UnitType.Point);
            this.detail.Style.Font.Strikeout = false;
            this.detail.Style.Font.Underline = false;
            //
            // _txtItemName
            //
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.ItemType", Telerik.Reporting.Data.FilterOperator.Equal, "=0") });
            formattingRule1.Style.BorderStyle.Bottom = BorderType.Solid;
            formattingRule1.Style.Font.Bold = true;
            formattingRule1.Style.Font.Italic = false;
            formattingRule1.Style.Font.Strikeout = false;
            formattingRule1.Style.Font.Underline = false;
            formattingRule2.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.ItemType", Telerik.Reporting.Data.FilterOperator.Equal, "=1") });
            formattingRule2.Style.Font.Bold = false;
            formattingRule2.Style.Font.Italic = true;
            formattingRule2.Style.Font.Strikeout = false;
            formattingRule2.Style.Font.Underline = false;
            formattingRule3.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.ItemType", Telerik.Reporting.Data.FilterOperator.Equal, "=2") });
            formattingRule3.Style.Font.Bold = true;
            formattingRule3.Style.Font.Italic = false;
            formattingRule3.Style.Font.Size = new Unit(12D, UnitType.Point);
            formattingRule3.Style.Font.Strikeout = false;
            formattingRule3.Style.Font.Underline = false;
            formattingRule4.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.LastInGroup", Telerik.Reporting.Data.FilterOperator.Equal, "=true") });
            formattingRule4.Style.BorderStyle.Bottom = BorderType.Double;
            formattingRule4.Style.LineWidth = new Unit(1D, UnitType.Pixel);
            this._txtItemName.ConditionalFormatting.AddRange(new FormattingRule[] { formattingRule2, formattingRule4 });
            this._txtItemName.Name = "_txtItemName";
            this._txtItemName.Size = new SizeU(new Unit(5.704285144805908, UnitType.Cm), new Unit(0.42328041791915894, UnitType.Cm));
            this._txtItemName.Style.Font.Bold = false;
            this._txtItemName.Style.Font.Italic = false;
            this._txtItemName.Style.Font.Size = new Unit(9D, UnitType.Point);
            this._txtItemName.Style.Font.Strikeout = false;
            this._txtItemName.Style.Font.Underline = false;
            this._txtItemName.Style.TextAlign = HorizontalAlign.Right;
            this._txtItemName.Value = "=Fields.ItemDescription";
            this._txtItemName.ItemDataBinding += new System.EventHandler(this._txtItemName_ItemDataBinding);
            //
            // _txtDate
            //
            formattingRule5.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.ItemType", Telerik.Reporting.Data.FilterOperator.Equal, "=0") });
            formattingRule5.Style.Font.Bold = true;
            formattingRule5.Style.Font.Italic = false;
            formattingRule5.Style.Font.Strikeout = false;
            formattingRule5.Style.Font.Underline = false;
            formattingRule6.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.ItemType", Telerik.Reporting.Data.FilterOperator.Equal, "=1") });
            formattingRule6.Style.Font.Bold = false;
            formattingRule6.Style.Font.Italic = true;
            formattingRule6.Style.Font.Strikeout = false;
            formattingRule6.Style.Font.Underline = false;
            formattingRule7.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.ItemType", Telerik.Reporting.Data.FilterOperator.Equal, "=2") });
            formattingRule7.Style.Font.Bold = true;
            formattingRule7.Style.Font.Italic = false;
            formattingRule7.Style.Font.Size = new Unit(12D, UnitType.Point);
            formattingRule7.Style.Font.Strikeout = false;
            formattingRule7.Style.Font.Underline = false;
            formattingRule8.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                new Telerik.Reporting.Data.Filter("=Fields.LastInGroup", Telerik.Reporting.Data.FilterOperator.Equal, "= True") });
            formattingRule8.Style.BorderStyle.Bottom = BorderType.Double;
            this._txtDate.ConditionalFormatting.AddRange(new FormattingRule[] { formattingRule6, formattingRule8 });
            this._txtDate.Format = "{0:F02}";
            this._txtDate.Location = new PointU(new Unit(5.722121715545654, UnitType.Cm), new Unit(0D, UnitType.Cm));
            this._txtDate.Name = "_txtDate";
            this._txtDate.Size = new SizeU(new Unit(2.7513227462768555, UnitType.Cm), new Unit(0.42328041791915894, UnitType.Cm));
            this._txtDate.Style.Font.Bold = false;
            this._txtDate.Style.Font.Italic = false;
            this._txtDate.Style.Font.Size = new Unit(9D, UnitType.Point);
            this._txtDate.Style.Font.Strikeout = false;
            this._txtDate.Style.Font.Underline = false;
            this._txtDate.Style.TextAlign = HorizontalAlign.Right;
            this._txtDate.Value = "=Fields.Amount";
            this._txtDate.ItemDataBinding += new System.EventHandler(this._txtItemName_ItemDataBinding);
            //
            // SubTotalInfo
            //
            this.Items.AddRange(new ReportItemBase[] { this.detail });
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = new Unit(2D, UnitType.Cm);
            this.PageSettings.Margins.Left = new Unit(2D, UnitType.Cm);
            this.PageSettings.Margins.Right = new Unit(1.5D, UnitType.Cm);
            this.PageSettings.Margins.Top = new Unit(2D, UnitType.Cm);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.PageSettings.PaperSize = new SizeU(new Unit(12D, UnitType.Cm), new Unit(29.68889045715332, UnitType.Cm));
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Width = new Unit(8.473444938659668, UnitType.Cm);
            this.NeedDataSource += new System.EventHandler(this.DetailedInvoice_NeedDataSource);
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
