/*
 * Builds a Telerik sub-report that lists invoice line items from a DataTable: one detail row per
 * item, with a bold caption header that repeats on every page. The constructor first lays out the
 * controls through InitializeComponent. It then optionally drops the item column, applies the
 * caption texts and styles, and finally binds the table. Each header caption shares its x position
 * and width with the detail text box below it, so the columns line up.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Data;
using ALBEZO.Reports.Common;
using System.Data;



namespace ALBEZO.Modules.Invoices.TelerikPresentation
{
    public class ItemsSubRpt : Telerik.Reporting.Report
    {
        public ItemsSubRpt(DataTable items, ItemsColumnCaption captionsCustomization, bool itemColumnVisible)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because it reads the designer sizes and removes
            // items from the panels filled there.
            SetItemColumnVisible(itemColumnVisible);

            _lbItemColumnCaption.Value = captionsCustomization.ItemCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbItemColumnCaption.Style, captionsCustomization.ItemCaptionTextStyle);
            _lbDescriptionCaption.Value = captionsCustomization.DescriptionCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbDescriptionCaption.Style, captionsCustomization.DescriptionCaptionTextStyle);
            _lbUnitCostColumnCaption.Value = captionsCustomization.UnitCostCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbUnitCostColumnCaption.Style, captionsCustomization.UnitCostCaptionTextStyle);
            _lbQtyColumnCaption.Value = captionsCustomization.QtyCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbQtyColumnCaption.Style, captionsCustomization.QtyCaptionTextStyle);
            _lbPriceColumnCaption.Value = captionsCustomization.Price;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbPriceColumnCaption.Style, captionsCustomization.PriceCaptionTextStyle);
            
            // The DataTable must supply the ItemName, ItemDescription, UnitCost, Qty and
            // StringForPrice columns that the detail text box expressions reference.
            this.DataSource = items;
        }

        private void SetItemColumnVisible(bool visible)
        {
            if(!visible)
            {
                // The description caption and its row text box both take the widened size and the
                // left position. For example, 8.953 cm plus 3.286 cm gives about 12.24 cm starting
                // at x=0, which ends near the quantity column at 12.255 cm.
                _lbDescriptionCaption.Size = _txtDescription.Size =
                new SizeU(_lbDescriptionCaption.Width + _lbItemColumnCaption.Size.Width, _lbDescriptionCaption.Size.Height);
                _lbDescriptionCaption.Location = _txtDescription.Location = new PointU(Unit.Cm(0), Unit.Cm(0));

                _headerPanel.Items.Remove(_lbItemColumnCaption);
                _rowPanel.Items.Remove(_txtItemName);
            }
        }



        #region  InitializeComponent

        //Method required for telerik designer
        private void InitializeComponent()
        {
            FormattingRule __telerikformattingrule4 = new FormattingRule();
            detail = new DetailSection();
            _rowPanel = new Panel();
            _txtDescription = new TextBox();
            _txtPrice = new TextBox();
            _txtUnitCost = new TextBox();
            _txtQty = new TextBox();
            _txtItemName = new TextBox();
            textBox5 = new TextBox();
            textBox4 = new TextBox();
            textBox3 = new TextBox();
            textBox2 = new TextBox();
            textBox1 = new TextBox();
            _lbPriceColumnCaption = new TextBox();
            _lbQtyColumnCaption = new TextBox();
            _lbUnitCostColumnCaption = new TextBox();
            _lbDescriptionCaption = new TextBox();
            _lbItemColumnCaption = new TextBox();
            group1 = new Group();
            groupFooterSection1 = new GroupFooterSection();
            groupHeaderSection1 = new GroupHeaderSection();
            _headerPanel = new Panel();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            
            __telerikformattingrule4.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
                                                          new Telerik.Reporting.Data.Filter("=RowNumber()%2", Telerik.Reporting.Data.FilterOperator.Equal, "0")});
            __telerikformattingrule4.Style.BackgroundColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.detail.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
                                                           __telerikformattingrule4});
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(0.60845702886581421, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {this._rowPanel});
            this.detail.KeepTogether = false;
            this.detail.Name = "detail";
            // 
            // _rowPanel
            // 
            this._rowPanel.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                                              this._txtDescription,
                                              this._txtPrice,
                                              this._txtUnitCost,
                                              this._txtQty,
                                              this._txtItemName});
            this._rowPanel.Name = "_rowPanel";
            this._rowPanel.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.347883224487305, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.23958000540733337, Telerik.Reporting.Drawing.UnitType.Inch));
            // 
            // _txtDescription
            // 
            this._txtDescription.KeepTogether = false;
            this._txtDescription.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(3.301999807357788, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtDescription.Name = "_txtDescription";
            this._txtDescription.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.9534902572631836, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.23958000540733337, Telerik.Reporting.Drawing.UnitType.Inch));
            this._txtDescription.Style.Font.Bold = false;
            this._txtDescription.Style.Font.Italic = false;
            this._txtDescription.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(9D, Telerik.Reporting.Drawing.UnitType.Point);
            this._txtDescription.Style.Font.Strikeout = false;
            this._txtDescription.Style.Font.Underline = false;
            this._txtDescription.Style.Visible = true;
            this._txtDescription.Value = "=Fields.ItemDescription";
            // 
            // _txtPrice
            // 
            this._txtPrice.Format = "{0:F02}";
            this._txtPrice.KeepTogether = false;
            this._txtPrice.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.654762268066406, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtPrice.Name = "_txtPrice";
            this._txtPrice.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.6931216716766357, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtPrice.Style.Font.Bold = false;
            this._txtPrice.Style.Font.Italic = false;
            this._txtPrice.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(9D, Telerik.Reporting.Drawing.UnitType.Point);
            this._txtPrice.Style.Font.Strikeout = false;
            this._txtPrice.Style.Font.Underline = false;
            this._txtPrice.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this._txtPrice.Value = "=Fields.StringForPrice";
            // 
            // _txtUnitCost
            // 
            this._txtUnitCost.Format = "{0:F02}";
            this._txtUnitCost.KeepTogether = false;
            this._txtUnitCost.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.961640357971191, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtUnitCost.Name = "_txtUnitCost";
            this._txtUnitCost.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.6931216716766357, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtUnitCost.Style.Font.Bold = false;
            this._txtUnitCost.Style.Font.Italic = false;
            this._txtUnitCost.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(9D, Telerik.Reporting.Drawing.UnitType.Point);
            this._txtUnitCost.Style.Font.Strikeout = false;
            this._txtUnitCost.Style.Font.Underline = false;
            this._txtUnitCost.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this._txtUnitCost.Value = "=Fields.UnitCost";
            // 
            // _txtQty
            // 
            this._txtQty.Format = "{0:F02}";
            this._txtQty.KeepTogether = false;
            this._txtQty.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(12.255491256713867, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtQty.Name = "_txtQty";
            this._txtQty.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.7061489820480347, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtQty.Style.Font.Bold = false;
            this._txtQty.Style.Font.Italic = false;
            this._txtQty.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(9D, Telerik.Reporting.Drawing.UnitType.Point);
            this._txtQty.Style.Font.Strikeout = false;
            this._txtQty.Style.Font.Underline = false;
            this._txtQty.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(0.30000001192092896, Telerik.Reporting.Drawing.UnitType.Cm);
            this._txtQty.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this._txtQty.Style.Visible = true;
            this._txtQty.Value = "=Fields.Qty";
            // 
            // _txtItemName
            // 
            this._txtItemName.KeepTogether = false;
            this._txtItemName.Name = "_txtItemName";
            this._txtItemName.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.3017992973327637, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this._txtItemName.Style.Font.Bold = false;
            this._txtItemName.Style.Font.Italic = false;
            this._txtItemName.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(9D, Telerik.Reporting.Drawing.UnitType.Point);
            this._txtItemName.Style.Font.Strikeout = false;
            this._txtItemName.Style.Font.Underline = false;
            this._txtItemName.Value = "=Fields.ItemName";
            // 
            // textBox5
            // 
            this.textBox5.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.661375045776367, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.42328041791915894, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.6931216716766357, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox5.Value = "Price";
            // 
            // textBox4
            // 
            this.textBox4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.756613731384277, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.42328041791915894, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.9841270446777344, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox4.Value = "Quantity";
            // 
            // textBox3
            // 
            this.textBox3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(11.851852416992188, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.42328041791915894, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.9841270446777344, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox3.Style.Font.Bold = false;
            this.textBox3.Style.Font.Italic = false;
            this.textBox3.Style.Font.Strikeout = false;
            this.textBox3.Style.Font.Underline = false;
            this.textBox3.Value = "Unit cost";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(1.9047619104385376, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.42328041791915894, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(9.73544979095459, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox2.Value = "Description";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.42328041791915894, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.9841270446777344, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6084656119346619, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox1.Value = "Item";
            // 
            // _lbPriceColumnCaption
            // 
            this._lbPriceColumnCaption.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.654764175415039, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._lbPriceColumnCaption.Name = "_lbPriceColumnCaption";
            this._lbPriceColumnCaption.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.6931216716766357, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.25076067447662354, Telerik.Reporting.Drawing.UnitType.Inch));
            this._lbPriceColumnCaption.Style.Font.Bold = true;
            this._lbPriceColumnCaption.Style.Font.Italic = false;
            this._lbPriceColumnCaption.Style.Font.Strikeout = false;
            this._lbPriceColumnCaption.Style.Font.Underline = false;
            this._lbPriceColumnCaption.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this._lbPriceColumnCaption.Value = "Price";
            // 
            // _lbQtyColumnCaption
            // 
            this._lbQtyColumnCaption.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(12.2554931640625, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._lbQtyColumnCaption.Name = "_lbQtyColumnCaption";
            this._lbQtyColumnCaption.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.7061489820480347, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.25076067447662354, Telerik.Reporting.Drawing.UnitType.Inch));
            this._lbQtyColumnCaption.Style.Font.Bold = true;
            this._lbQtyColumnCaption.Style.Font.Italic = false;
            this._lbQtyColumnCaption.Style.Font.Strikeout = false;
            this._lbQtyColumnCaption.Style.Font.Underline = false;
            this._lbQtyColumnCaption.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(0.30000001192092896, Telerik.Reporting.Drawing.UnitType.Cm);
            this._lbQtyColumnCaption.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this._lbQtyColumnCaption.Style.Visible = true;
            this._lbQtyColumnCaption.Value = "Quantity";
            // 
            // _lbUnitCostColumnCaption
            // 
            this._lbUnitCostColumnCaption.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.961642265319824, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._lbUnitCostColumnCaption.Name = "_lbUnitCostColumnCaption";
            this._lbUnitCostColumnCaption.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.6931216716766357, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.25076067447662354, Telerik.Reporting.Drawing.UnitType.Inch));
            this._lbUnitCostColumnCaption.Style.Font.Bold = true;
            this._lbUnitCostColumnCaption.Style.Font.Italic = false;
            this._lbUnitCostColumnCaption.Style.Font.Strikeout = false;
            this._lbUnitCostColumnCaption.Style.Font.Underline = false;
            this._lbUnitCostColumnCaption.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this._lbUnitCostColumnCaption.Value = "Unit cost";
            // 
            // _lbDescriptionCaption
            // 
            this._lbDescriptionCaption.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(3.30199933052063, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._lbDescriptionCaption.Name = "_lbDescriptionCaption";
            this._lbDescriptionCaption.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.953493118286133, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.25076067447662354, Telerik.Reporting.Drawing.UnitType.Inch));
            this._lbDescriptionCaption.Style.Font.Bold = true;
            this._lbDescriptionCaption.Style.Font.Italic = false;
            this._lbDescriptionCaption.Style.Font.Strikeout = false;
            this._lbDescriptionCaption.Style.Font.Underline = false;
            this._lbDescriptionCaption.Style.Visible = true;
            this._lbDescriptionCaption.Value = "Description";
            // 
            // _lbItemColumnCaption
            // 
            this._lbItemColumnCaption.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0158340223133564, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Cm));
            this._lbItemColumnCaption.Name = "_lbItemColumnCaption";
            this._lbItemColumnCaption.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.2859654426574707, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.25076067447662354, Telerik.Reporting.Drawing.UnitType.Inch));
            this._lbItemColumnCaption.Style.Font.Bold = true;
            this._lbItemColumnCaption.Style.Font.Italic = false;
            this._lbItemColumnCaption.Style.Font.Strikeout = false;
            this._lbItemColumnCaption.Style.Font.Underline = false;
            this._lbItemColumnCaption.Value = "Item";
            // 
            // group1
            // 
            this.group1.GroupFooter = this.groupFooterSection1;
            this.group1.GroupHeader = this.groupHeaderSection1;
            this.group1.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // groupFooterSection1
            // 
            this.groupFooterSection1.Height = new Telerik.Reporting.Drawing.Unit(0.15976174175739288, Telerik.Reporting.Drawing.UnitType.Inch);
            this.groupFooterSection1.KeepTogether = false;
            this.groupFooterSection1.Name = "groupFooterSection1";
            this.groupFooterSection1.Style.Visible = false;
            // 
            // groupHeaderSection1
            // 
            this.groupHeaderSection1.Height = new Telerik.Reporting.Drawing.Unit(0.25596898794174194, Telerik.Reporting.Drawing.UnitType.Inch);
            this.groupHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {this._headerPanel});
            this.groupHeaderSection1.KeepTogether = false;
            this.groupHeaderSection1.Name = "groupHeaderSection1";
            this.groupHeaderSection1.PrintOnEveryPage = true;
            this.groupHeaderSection1.Style.BackgroundColor = System.Drawing.Color.FromArgb(224, 224, 224);
            // 
            // _headerPanel
            // 
            this._headerPanel.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                                                 this._lbDescriptionCaption,
                                                 this._lbPriceColumnCaption,
                                                 this._lbUnitCostColumnCaption,
                                                 this._lbQtyColumnCaption,
                                                 this._lbItemColumnCaption});
            this._headerPanel.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0, Telerik.Reporting.Drawing.UnitType.Inch), new Telerik.Reporting.Drawing.Unit(0.0052083334885537624, Telerik.Reporting.Drawing.UnitType.Inch));
            this._headerPanel.Name = "_headerPanel";
            this._headerPanel.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.347885131835938, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.25076067447662354, Telerik.Reporting.Drawing.UnitType.Inch));
            // 
            // ItemsSubRpt
            // 
            this.Groups.AddRange(new Telerik.Reporting.Group[] {this.group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                                    this.groupHeaderSection1,
                                    this.groupFooterSection1,
                                    this.detail});
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = new Telerik.Reporting.Drawing.Unit(2, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Left = new Telerik.Reporting.Drawing.Unit(2, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Right = new Telerik.Reporting.Drawing.Unit(1.5, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Top = new Telerik.Reporting.Drawing.Unit(2, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Width = new Telerik.Reporting.Drawing.Unit(17.47354507446289, Telerik.Reporting.Drawing.UnitType.Cm);
            ((ISupportInitialize)(this)).EndInit();

        }

        /// <summary>
        /// Rows where RowNumber()%2 equals 0 get a light gray background through the conditional
        /// formatting rule.
        /// </summary>
        private DetailSection detail;
        private Telerik.Reporting.TextBox _txtItemName;
        private Telerik.Reporting.TextBox _txtDescription;
        private Telerik.Reporting.TextBox _txtUnitCost;
        private Telerik.Reporting.TextBox _txtQty;
        private Telerik.Reporting.TextBox _txtPrice;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox _lbPriceColumnCaption;
        private Telerik.Reporting.TextBox _lbQtyColumnCaption;
        private Telerik.Reporting.TextBox _lbUnitCostColumnCaption;
        private Telerik.Reporting.TextBox _lbDescriptionCaption;
        private Telerik.Reporting.TextBox _lbItemColumnCaption;
        private Telerik.Reporting.Panel _rowPanel;
        /// <summary>
        /// Holds the caption header, printed on every page, and a footer section whose style is
        /// hidden.
        /// </summary>
        private Telerik.Reporting.Group group1;
        private Telerik.Reporting.GroupFooterSection groupFooterSection1;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection1;
        private Telerik.Reporting.Panel _headerPanel;
        #endregion

    }
}
