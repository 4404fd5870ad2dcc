/*
 * Builds an A4 Telerik invoice report from the "InvoiceInfo" table of a DataSet and a
 * caller-supplied items subreport. The constructor first calls InitializeComponent, which creates
 * every field and lays out the sections. It then applies the customization object in order: logo,
 * static captions, dynamic texts, page footer. Each step overwrites a designer default or removes
 * an unused item from the report header. The report header holds the logo, the bill-from panel and
 * a panel with the title, the bill-to block and the number/date/amount/terms grid. One group's
 * header and footer wrap the items in the detail section. InitTelerikStyleByTextStyle is the
 * shared step that turns a TextStyle into Telerik font and colour settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Windows.Forms;
using ALBEZO.Localization;
using System.IO;

namespace ALBEZO.Modules.Invoices.TelerikPresentation
{
    public class InvoiceInfo : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox _txtTextAboveItems;
        private Telerik.Reporting.TextBox _lbInvoice;
        private Telerik.Reporting.TextBox _lbBillTo;
        private Telerik.Reporting.Panel panel2;
        private Telerik.Reporting.TextBox _txtCustAddressInfo;
        private Telerik.Reporting.TextBox _txtCustomerName;
        private Telerik.Reporting.PictureBox _pbLogo;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.TextBox _txtAmountDue;
        private Telerik.Reporting.TextBox _lbAmountDue;
        private Telerik.Reporting.TextBox _lbInvoiceDate;
        private Telerik.Reporting.TextBox _txtInvoiceDate;
        private Telerik.Reporting.TextBox _txtInvoiceNumber;
        private Telerik.Reporting.TextBox _lbInvoiceNumber;
        private Telerik.Reporting.ReportHeaderSection reportHeaderSection1;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        /// <summary>
        /// Shows the fixed subTotalInfo1 report in the group footer, right-aligned next to the text
        /// under the items.
        /// </summary>
        private Telerik.Reporting.SubReport _billInfoSubRpt;
        private SubTotalInfo subTotalInfo1;
        private Telerik.Reporting.TextBox _txtTextUnderItems;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.TextBox _lbPage;
        private Telerik.Reporting.Panel _panelBillFrom;
        private Telerik.Reporting.TextBox _txtBillFrom;
        private Telerik.Reporting.TextBox _txtTerms;
        private Telerik.Reporting.TextBox _lbTerms;
        private Telerik.Reporting.Group group1;
        private Telerik.Reporting.GroupFooterSection groupFooterSection1;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection1;
        /// <summary>
        /// Its ReportSource is set only by the constructor, from the report passed in.
        /// </summary>
        private Telerik.Reporting.SubReport _itemsSubRpt;
        private Telerik.Reporting.TextBox _txtBillFromName;

        /// <summary>
        /// данная строка форматирует вывод номера страницы и общее количество страниц  
        /// в нижнем колонтитуле
        /// {0} - подстановка для локализованной строки "страницы"
        /// {1} - подстановка для локализованной строки "из"
        /// урезанный вариант шаблона
        /// </summary>
        private readonly string PAGE_NUMBER_TEMPLATE = "= ' {0} ' + PageNumber + ' {1} ' + PageCount";

        /// <summary>
        /// customization and its nested InvoiceDynamicCaption, InvoiceStaticCaption and
        /// TextCompanyInfo objects are dereferenced without checks, so none may be null.
        /// </summary>
        public InvoiceInfo(DataSet ds, InvoiceCustomization customization, Report _itemsSubRpt)
        {
            // Must run first, because every report item field is null until InitializeComponent
            // creates it.
            this.InitializeComponent();
            // The parameter has the same name as the field, so `this.` picks the SubReport field,
            // and the passed report becomes its source.
            this._itemsSubRpt.ReportSource = _itemsSubRpt;
            this.DataSource = ds;
            // Binding expressions such as =Fields.CustomerName and =Fields.AmountDue resolve
            // against the columns of this table.
            this.DataMember = "InvoiceInfo";
            this.ApplyLogoCustomization(customization.InvoiceDynamicCaption.TextCompanyInfo.LogoPath, customization.InvoiceDynamicCaption.TextCompanyInfo.PrintLogo, customization.InvoiceDynamicCaption.TextCompanyInfo.LogoAlign);
            this.ApllyStaticTextCustomization(customization.InvoiceStaticCaption);
            this.ApplyDynamicTextCustomize(customization.InvoiceDynamicCaption);
            this.ApplyPageNumberCustomize(customization.InvoiceStaticCaption.PageCaption, customization.InvoiceStaticCaption.OfPageCaption, customization.InvoiceStaticCaption.PageCaptionTextStyle);
        }

        #region PAGE_NUMBER Customization

        private void ApplyPageNumberCustomize(string pageCaption, string pageOfCaption, TextStyle textStyle)
        {
            // With captions "Page" and "of" this yields the expression "= ' Page ' + PageNumber +
            // ' of ' + PageCount", which replaces the designer default.
            this._lbPage.Value = string.Format(PAGE_NUMBER_TEMPLATE, pageCaption, pageOfCaption);
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbPage.Style, textStyle);
        }

        #endregion PAGE_NUMBER Customization

        #region STATIC TEXT CUSTOMIZATION

        /// <summary>
        /// Each value box takes the same style as its caption, so label and value render alike; the
        /// customer name and address keep their designer styles.
        /// </summary>
        private void ApllyStaticTextCustomization(InvoiceStaticCaption staticCaptions)
        {
            this._lbInvoice.Value = staticCaptions.InvoiceCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbInvoice.Style, staticCaptions.InvoiceCaptionTextStyle);
            this._lbInvoiceNumber.Value = staticCaptions.InvoiceNumberCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbInvoiceNumber.Style, staticCaptions.InvoiceNumberCaptionTextStyle);
            InvoiceInfo.InitTelerikStyleByTextStyle(_txtInvoiceNumber.Style, staticCaptions.InvoiceNumberCaptionTextStyle);
            this._lbInvoiceDate.Value = staticCaptions.DateCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbInvoiceDate.Style, staticCaptions.DateCaptionTextStyle);
            InvoiceInfo.InitTelerikStyleByTextStyle(_txtInvoiceDate.Style, staticCaptions.DateCaptionTextStyle);
            this._lbAmountDue.Value = staticCaptions.AmountDueCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbAmountDue.Style, staticCaptions.AmountDueCaptionTextStyle);
            InvoiceInfo.InitTelerikStyleByTextStyle(_txtAmountDue.Style, staticCaptions.AmountDueCaptionTextStyle);
            this._lbTerms.Value = staticCaptions.TermsCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbTerms.Style, staticCaptions.TermsCaptionTextStyle);
            InvoiceInfo.InitTelerikStyleByTextStyle(_txtTerms.Style, staticCaptions.TermsCaptionTextStyle);
            this._lbBillTo.Value = staticCaptions.BillToCaption;
            InvoiceInfo.InitTelerikStyleByTextStyle(_lbBillTo.Style, staticCaptions.BillToCaptionTextStyle);
        }

        #endregion STATIC TEXT CUSTOMIZATION

        #region LOGO CUSTOMIZATION

        /// <summary>
        /// The logo is shown only when a path is given, printing is enabled and the file exists;
        /// otherwise the picture box is taken out of the report header.
        /// </summary>
        private void ApplyLogoCustomization(string path, bool print, HorizontalAlignment hAlign)
        {
            bool isFileExists = File.Exists(path);
            if (!(string.IsNullOrEmpty(path) || print == false || !isFileExists))
            {
                // The box the logo must fit, in pixels; wider or taller images are clamped to it.
                Size maxImageSize = new Size(655, 100);
                // Throws if the file is not a readable image, and the exception propagates out of
                // the constructor.
                Image img = Image.FromFile(path);
                _pbLogo.Sizing = ImageSizeMode.ScaleProportional;
                // With ScaleProportional the image is scaled to fit inside this box. For example,
                // an 800x200 image gets a 655x100 box.
                _pbLogo.Size = GetSize(img.Height, img.Width, maxImageSize);
                // Only images narrower than the box are moved. Wider ones keep the designer X
                // position of 0.
                if (img.Width < maxImageSize.Width)
                {
                    // Only X changes; the designer Y position is kept.
                    _pbLogo.Location = new PointU(GetLogoXLocation(new Unit(maxImageSize.Width, UnitType.Pixel), new Unit(img.Width, UnitType.Pixel), hAlign),
                                                  _pbLogo.Location.Y
                                        );
                }
                // The picture box starts hidden in InitializeComponent.
                _pbLogo.Visible = true;
                _pbLogo.Value = img;
            }
            else
            {
                this.reportHeaderSection1.Items.Remove(_pbLogo);
            }
        }

        /// <summary>
        /// Clamps each dimension on its own without keeping the aspect ratio, e.g. 300x150 px with
        /// a 655x100 limit gives 300x100 px.
        /// </summary>
        private SizeU GetSize(int imageHeight, int imageWidth, Size maxSize)
        {
            Unit height;
            if (imageHeight <= maxSize.Height)
                height = new Unit(imageHeight, UnitType.Pixel);
            else
                height = new Unit(maxSize.Height, UnitType.Pixel);

            Unit width;
            if (imageWidth <= maxSize.Width)
                width = new Unit(imageWidth, UnitType.Pixel);
            else
                width = new Unit(maxSize.Width, UnitType.Pixel);
            return new SizeU(width, height);
        }

        /// <summary>
        /// Offsets are relative to the 655 px box, not the real page. For a 255 px image: Left
        /// gives 0, Right gives 400, Center gives 327.5 - 127.5 = 200 px.
        /// </summary>
        private Unit GetLogoXLocation(Unit paperWidthPixel, Unit imageWidthPixel, HorizontalAlignment imageHAlign)
        {
            switch (imageHAlign)
            {
                case HorizontalAlignment.Left:
                    return new Unit(0, UnitType.Pixel);

                case HorizontalAlignment.Right:
                    return paperWidthPixel.Subtract(imageWidthPixel);

                case HorizontalAlignment.Center:
                    return (paperWidthPixel.Divide(2) - imageWidthPixel.Divide(2));

                default:
                    // Reached only for values outside Left, Right and Center.
                    throw new ArgumentOutOfRangeException("imageHAlign");
            }
        }

        #endregion LOGO CUSTOMIZATION

        #region DYNAMIC TEXT CUSTOMIZATION

        private void ApplyDynamicTextCustomize(InvoiceDynamicCaption dynamicCaptions)
        {
            // The bill-from panel is shown when printing is on and either the company name or the
            // details text is non-empty; an empty name then just prints blank.
            if ((!string.IsNullOrEmpty(dynamicCaptions.TextCompanyInfo.CompanyInfo.CompanyName) ||
                !string.IsNullOrEmpty(dynamicCaptions.TextCompanyInfo.CompanyDetailsText)) &&
                dynamicCaptions.TextCompanyInfo.PrintCompanyInfo)
            {
                this._panelBillFrom.Visible = true;
                // The name and the details share one alignment setting but have separate text
                // styles.
                this._txtBillFromName.Style.TextAlign = ConvertToTelerikHorizontalAlign(dynamicCaptions.TextCompanyInfo.TextAlign);
                this._txtBillFromName.Value = dynamicCaptions.TextCompanyInfo.CompanyInfo.CompanyName;
                InitTelerikStyleByTextStyle(_txtBillFromName.Style, dynamicCaptions.TextCompanyInfo.CompanyNameTextStyle);
                this._txtBillFrom.Style.TextAlign = ConvertToTelerikHorizontalAlign(dynamicCaptions.TextCompanyInfo.TextAlign);
                this._txtBillFrom.Value = dynamicCaptions.TextCompanyInfo.CompanyDetailsText;
                InitTelerikStyleByTextStyle(_txtBillFrom.Style, dynamicCaptions.TextCompanyInfo.CompanyDetailsTextStyle);
            }
            else
            {
                // Removed from the header instead of hidden.
                this.reportHeaderSection1.Items.Remove(this._panelBillFrom);
            }
            // Text under the items is hidden rather than removed, because it lives in the group
            // footer beside the subtotal subreport.
            if (!string.IsNullOrEmpty(dynamicCaptions.TextUnderItems.Text) &&
                dynamicCaptions.TextUnderItems.Print)
            {
                this._txtTextUnderItems.Visible = true;
                this._txtTextUnderItems.Value = dynamicCaptions.TextUnderItems.Text;
                this._txtTextUnderItems.Style.TextAlign = ConvertToTelerikHorizontalAlign(dynamicCaptions.TextUnderItems.TextAlign);
                InitTelerikStyleByTextStyle(_txtTextUnderItems.Style, dynamicCaptions.TextUnderItems.Style);
            }
            else
            {
                _txtTextUnderItems.Visible = false;
            }
            // Visibility follows only the Print flag, so an empty text with Print on still
            // reserves its row in the group header.
            this._txtTextAboveItems.Visible = dynamicCaptions.TextAboveItems.Print;
            this._txtTextAboveItems.Value = dynamicCaptions.TextAboveItems.Text;
            this._txtTextAboveItems.Style.TextAlign = ConvertToTelerikHorizontalAlign(dynamicCaptions.TextAboveItems.TextAlign);
            InitTelerikStyleByTextStyle(_txtTextAboveItems.Style, dynamicCaptions.TextAboveItems.Style);
        }

        #endregion DYNAMIC TEXT CUSTOMIZATION

        /// <summary>
        /// Maps the System.Windows.Forms alignment used by the customization objects to Telerik's
        /// HorizontalAlign and throws for any other value.
        /// </summary>
        private static HorizontalAlign ConvertToTelerikHorizontalAlign(HorizontalAlignment align)
        {
            switch (align)
            {
                case HorizontalAlignment.Center:
                    {
                        return HorizontalAlign.Center;
                    }
                case HorizontalAlignment.Left:
                    {
                        return HorizontalAlign.Left;
                    }
                case HorizontalAlignment.Right:
                    {
                        return HorizontalAlign.Right;
                    }
                default: throw new ArgumentOutOfRangeException("align");
            }
        }

        /// <summary>
        /// Copies the font style flags, family name, point size and colour onto the given Telerik
        /// style. textStyle and its TextFont and TextColor must be non-null.
        /// </summary>
        public static void InitTelerikStyleByTextStyle(Telerik.Reporting.Drawing.Style style, TextStyle textStyle)
        {
            System.Drawing.Font font = textStyle.TextFont.ToFont();
            style.Font.Style = textStyle.TextFont.Style;
            style.Font.Name = textStyle.TextFont.FontFamily;
            // The stored size is read as points.
            style.Font.Size = new Unit(textStyle.TextFont.Size, UnitType.Point);
            style.Color = textStyle.TextColor.ToColor();
        }

        /// <summary>
        /// Positions are in centimetres relative to the containing section or panel, and the texts
        /// set here ("Invoice", "Bill to:", "=PageNumber + ' of ' + PageCount") are defaults the
        /// constructor overwrites. The amount due and terms boxes format their values with
        /// "{0:F02}", two decimal places. The logo starts hidden with AutoSize sizing.
        /// BeginInit/EndInit bracket the setup of this report and of the embedded subTotalInfo1.
        /// </summary>
        private void InitializeComponent()
        {
            this.detail = new Telerik.Reporting.DetailSection();
            this._itemsSubRpt = new Telerik.Reporting.SubReport();
            this._txtTextAboveItems = new Telerik.Reporting.TextBox();
            this._lbInvoice = new Telerik.Reporting.TextBox();
            this._lbBillTo = new Telerik.Reporting.TextBox();
            this.panel2 = new Telerik.Reporting.Panel();
            this._txtCustomerName = new Telerik.Reporting.TextBox();
            this._txtCustAddressInfo = new Telerik.Reporting.TextBox();
            this._pbLogo = new Telerik.Reporting.PictureBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this._txtInvoiceNumber = new Telerik.Reporting.TextBox();
            this._lbInvoiceNumber = new Telerik.Reporting.TextBox();
            this._txtInvoiceDate = new Telerik.Reporting.TextBox();
            this._lbInvoiceDate = new Telerik.Reporting.TextBox();
            this._lbAmountDue = new Telerik.Reporting.TextBox();
            this._txtAmountDue = new Telerik.Reporting.TextBox();
            this._txtTerms = new Telerik.Reporting.TextBox();
            this._lbTerms = new Telerik.Reporting.TextBox();
            this._txtTextUnderItems = new Telerik.Reporting.TextBox();
            this.reportHeaderSection1 = new Telerik.Reporting.ReportHeaderSection();
            this._panelBillFrom = new Telerik.Reporting.Panel();
            this._txtBillFrom = new Telerik.Reporting.TextBox();
            this._txtBillFromName = new Telerik.Reporting.TextBox();
            this.panel3 = new Telerik.Reporting.Panel();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this._lbPage = new Telerik.Reporting.TextBox();
            this.group1 = new Telerik.Reporting.Group();
            this.groupFooterSection1 = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection1 = new Telerik.Reporting.GroupHeaderSection();
            this._billInfoSubRpt = new Telerik.Reporting.SubReport();
            this.subTotalInfo1 = new SubTotalInfo();
            ((System.ComponentModel.ISupportInitialize)(this.subTotalInfo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

            this.detail.Height = new Unit(0.638780951499939, UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { this._itemsSubRpt });
            this.detail.KeepTogether = false;
            this.detail.Name = "detail";
            this.detail.Style.Font.Bold = false;
            this.detail.Style.Font.Italic = false;
            this.detail.Style.Font.Strikeout = false;
            this.detail.Style.Font.Underline = false;

            this._itemsSubRpt.KeepTogether = false;
            this._itemsSubRpt.Name = "_itemsSubRpt";
            this._itemsSubRpt.Size = new SizeU(new Unit(17.38429832458496, UnitType.Cm), new Unit(0.6387813687324524, UnitType.Cm));
            this._itemsSubRpt.Style.Font.Bold = false;
            this._itemsSubRpt.Style.Font.Italic = false;
            this._itemsSubRpt.Style.Font.Strikeout = false;
            this._itemsSubRpt.Style.Font.Underline = false;

            this._txtTextAboveItems.Name = "_txtTextAboveItems";
            this._txtTextAboveItems.Size = new SizeU(new Unit(17.384498596191406, UnitType.Cm), new Unit(0.4364619553089142, UnitType.Cm));
            this._txtTextAboveItems.Style.Font.Bold = false;
            this._txtTextAboveItems.Style.Font.Italic = false;
            this._txtTextAboveItems.Style.Font.Strikeout = false;
            this._txtTextAboveItems.Style.Font.Underline = false;
            this._txtTextAboveItems.Value = "Some text above invoice items table";

            this._lbInvoice.Location = new PointU(new Unit(0.2539997398853302, UnitType.Cm), new Unit(-1.2614739475225178E-08, UnitType.Cm));
            this._lbInvoice.Name = "_lbInvoice";
            this._lbInvoice.Size = new SizeU(new Unit(16.76399803161621, UnitType.Cm), new Unit(0.8465608358383179, UnitType.Cm));
            this._lbInvoice.Style.Color = System.Drawing.Color.DarkGray;
            this._lbInvoice.Style.Font.Bold = false;
            this._lbInvoice.Style.Font.Italic = false;
            this._lbInvoice.Style.Font.Name = "Arial";
            this._lbInvoice.Style.Font.Size = new Unit(20, UnitType.Point);
            this._lbInvoice.Style.Font.Strikeout = false;
            this._lbInvoice.Style.Font.Underline = false;
            this._lbInvoice.Style.TextAlign = HorizontalAlign.Center;
            this._lbInvoice.Value = "Invoice";

            this._lbBillTo.Location = new PointU(new Unit(0, UnitType.Cm), new Unit(1.4500000476837158, UnitType.Cm));
            this._lbBillTo.Name = "_lbBillTo";
            this._lbBillTo.Size = new SizeU(new Unit(4.867724895477295, UnitType.Cm), new Unit(0.5074716806411743, UnitType.Cm));
            this._lbBillTo.Style.Font.Bold = true;
            this._lbBillTo.Style.Font.Italic = false;
            this._lbBillTo.Style.Font.Strikeout = false;
            this._lbBillTo.Style.Font.Underline = false;
            this._lbBillTo.Value = "Bill to:";

            this.panel2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                this._txtCustomerName,
                this._txtCustAddressInfo });
            this.panel2.Location = new PointU(new Unit(5.677342329590829E-08, UnitType.Cm), new Unit(1.9576719999313354, UnitType.Cm));
            this.panel2.Name = "panel2";
            this.panel2.Size = new SizeU(new Unit(9.550265312194824, UnitType.Cm), new Unit(4.333333969116211, UnitType.Cm));
            this.panel2.Style.Font.Bold = false;
            this.panel2.Style.Font.Italic = false;
            this.panel2.Style.Font.Strikeout = false;
            this.panel2.Style.Font.Underline = false;

            this._txtCustomerName.Name = "_txtCustomerName";
            this._txtCustomerName.Size = new SizeU(new Unit(9.550165176391602, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._txtCustomerName.Style.Font.Bold = true;
            this._txtCustomerName.Style.Font.Italic = false;
            this._txtCustomerName.Style.Font.Strikeout = false;
            this._txtCustomerName.Style.Font.Underline = false;
            this._txtCustomerName.Value = "=Fields.CustomerName";

            this._txtCustAddressInfo.Location = new PointU(new Unit(0, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._txtCustAddressInfo.Name = "_txtCustAddressInfo";
            this._txtCustAddressInfo.Size = new SizeU(new Unit(9.550165176391602, UnitType.Cm), new Unit(0.558201014995575, UnitType.Cm));
            this._txtCustAddressInfo.Style.Font.Bold = false;
            this._txtCustAddressInfo.Style.Font.Italic = false;
            this._txtCustAddressInfo.Style.Font.Strikeout = false;
            this._txtCustAddressInfo.Style.Font.Underline = false;
            this._txtCustAddressInfo.Value = "=Fields.AddressInfo";

            this._pbLogo.Name = "_pbLogo";
            this._pbLogo.Size = new SizeU(new Unit(4.232804298400879, UnitType.Cm), new Unit(0.7468900680541992, UnitType.Cm));
            this._pbLogo.Sizing = ImageSizeMode.AutoSize;
            this._pbLogo.Style.Font.Bold = false;
            this._pbLogo.Style.Font.Italic = false;
            this._pbLogo.Style.Font.Strikeout = false;
            this._pbLogo.Style.Font.Underline = false;
            this._pbLogo.Style.Padding.Left = new Unit(0, UnitType.Inch);
            this._pbLogo.Style.Padding.Right = new Unit(0, UnitType.Inch);
            this._pbLogo.Style.TextAlign = HorizontalAlign.Left;
            this._pbLogo.Style.VerticalAlign = VerticalAlign.Top;
            this._pbLogo.Style.Visible = false;

            this.panel1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                this._txtInvoiceNumber,
                this._lbInvoiceNumber,
                this._txtInvoiceDate,
                this._lbInvoiceDate,
                this._lbAmountDue,
                this._txtAmountDue,
                this._txtTerms,
                this._lbTerms });
            this.panel1.Location = new PointU(new Unit(10.414000511169434, UnitType.Cm), new Unit(1.9576719999313354, UnitType.Cm));
            this.panel1.Name = "panel1";
            this.panel1.Size = new SizeU(new Unit(6.98751163482666, UnitType.Cm), new Unit(2.010000467300415, UnitType.Cm));
            this.panel1.Style.Font.Bold = false;
            this.panel1.Style.Font.Italic = false;
            this.panel1.Style.Font.Strikeout = false;
            this.panel1.Style.Font.Underline = false;
            this.panel1.Style.TextAlign = HorizontalAlign.Left;

            this._txtInvoiceNumber.Location = new PointU(new Unit(3.6012697219848633, UnitType.Cm), new Unit(0.009999999776482582, UnitType.Cm));
            this._txtInvoiceNumber.Name = "_txtInvoiceNumber";
            this._txtInvoiceNumber.Size = new SizeU(new Unit(3.3862433433532715, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._txtInvoiceNumber.Style.BorderStyle.Default = BorderType.Solid;
            this._txtInvoiceNumber.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._txtInvoiceNumber.Style.Font.Bold = false;
            this._txtInvoiceNumber.Style.Font.Italic = false;
            this._txtInvoiceNumber.Style.Font.Strikeout = false;
            this._txtInvoiceNumber.Style.Font.Underline = false;
            this._txtInvoiceNumber.Style.TextAlign = HorizontalAlign.Right;
            this._txtInvoiceNumber.Value = "=Fields.InvoiceNumber";

            this._lbInvoiceNumber.Location = new PointU(new Unit(0.0012695378391072154, UnitType.Cm), new Unit(0.009999999776482582, UnitType.Cm));
            this._lbInvoiceNumber.Name = "_lbInvoiceNumber";
            this._lbInvoiceNumber.Size = new SizeU(new Unit(3.597883701324463, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._lbInvoiceNumber.Style.BorderStyle.Default = BorderType.Solid;
            this._lbInvoiceNumber.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._lbInvoiceNumber.Style.Font.Bold = false;
            this._lbInvoiceNumber.Style.Font.Italic = false;
            this._lbInvoiceNumber.Style.Font.Strikeout = false;
            this._lbInvoiceNumber.Style.Font.Underline = false;
            this._lbInvoiceNumber.Style.Padding.Left = new Unit(0.10000000149011612, UnitType.Cm);
            this._lbInvoiceNumber.Value = "Invoice # :";

            this._txtInvoiceDate.Location = new PointU(new Unit(3.6012697219848633, UnitType.Cm), new Unit(0.5099999904632568, UnitType.Cm));
            this._txtInvoiceDate.Name = "_txtInvoiceDate";
            this._txtInvoiceDate.Size = new SizeU(new Unit(3.3862433433532715, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._txtInvoiceDate.Style.BorderStyle.Default = BorderType.Solid;
            this._txtInvoiceDate.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._txtInvoiceDate.Style.Font.Bold = false;
            this._txtInvoiceDate.Style.Font.Italic = false;
            this._txtInvoiceDate.Style.Font.Strikeout = false;
            this._txtInvoiceDate.Style.Font.Underline = false;
            this._txtInvoiceDate.Style.TextAlign = HorizontalAlign.Right;
            this._txtInvoiceDate.Value = "=Fields.Date";

            this._lbInvoiceDate.Location = new PointU(new Unit(0.0012695378391072154, UnitType.Cm), new Unit(0.5099999904632568, UnitType.Cm));
            this._lbInvoiceDate.Name = "_lbInvoiceDate";
            this._lbInvoiceDate.Size = new SizeU(new Unit(3.597883701324463, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._lbInvoiceDate.Style.BorderStyle.Default = BorderType.Solid;
            this._lbInvoiceDate.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._lbInvoiceDate.Style.Font.Bold = false;
            this._lbInvoiceDate.Style.Font.Italic = false;
            this._lbInvoiceDate.Style.Font.Strikeout = false;
            this._lbInvoiceDate.Style.Font.Underline = false;
            this._lbInvoiceDate.Style.Padding.Left = new Unit(0.10000000149011612, UnitType.Cm);
            this._lbInvoiceDate.Value = "Date :";

            this._lbAmountDue.Location = new PointU(new Unit(0.0012695378391072154, UnitType.Cm), new Unit(1.0099999904632568, UnitType.Cm));
            this._lbAmountDue.Name = "_lbAmountDue";
            this._lbAmountDue.Size = new SizeU(new Unit(3.597883701324463, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._lbAmountDue.Style.BorderStyle.Default = BorderType.Solid;
            this._lbAmountDue.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._lbAmountDue.Style.Font.Bold = false;
            this._lbAmountDue.Style.Font.Italic = false;
            this._lbAmountDue.Style.Font.Strikeout = false;
            this._lbAmountDue.Style.Font.Underline = false;
            this._lbAmountDue.Style.Padding.Left = new Unit(0.10000000149011612, UnitType.Cm);
            this._lbAmountDue.Value = "Amount due :";

            this._txtAmountDue.Format = "{0:F02}";
            this._txtAmountDue.Location = new PointU(new Unit(3.6012697219848633, UnitType.Cm), new Unit(1.0099999904632568, UnitType.Cm));
            this._txtAmountDue.Name = "_txtAmountDue";
            this._txtAmountDue.Size = new SizeU(new Unit(3.3862433433532715, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._txtAmountDue.Style.BorderStyle.Default = BorderType.Solid;
            this._txtAmountDue.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._txtAmountDue.Style.Font.Bold = false;
            this._txtAmountDue.Style.Font.Italic = false;
            this._txtAmountDue.Style.Font.Strikeout = false;
            this._txtAmountDue.Style.Font.Underline = false;
            this._txtAmountDue.Style.TextAlign = HorizontalAlign.Right;
            this._txtAmountDue.Value = "=Fields.AmountDue";

            this._txtTerms.Format = "{0:F02}";
            this._txtTerms.Location = new PointU(new Unit(3.6012697219848633, UnitType.Cm), new Unit(1.5099999904632568, UnitType.Cm));
            this._txtTerms.Name = "_txtTerms";
            this._txtTerms.Size = new SizeU(new Unit(3.3862433433532715, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._txtTerms.Style.BorderStyle.Default = BorderType.Solid;
            this._txtTerms.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._txtTerms.Style.Font.Bold = false;
            this._txtTerms.Style.Font.Italic = false;
            this._txtTerms.Style.Font.Strikeout = false;
            this._txtTerms.Style.Font.Underline = false;
            this._txtTerms.Style.TextAlign = HorizontalAlign.Right;
            this._txtTerms.Value = "=Fields.Terms";

            this._lbTerms.Location = new PointU(new Unit(0.0012695378391072154, UnitType.Cm), new Unit(1.5099999904632568, UnitType.Cm));
            this._lbTerms.Name = "_lbTerms";
            this._lbTerms.Size = new SizeU(new Unit(3.597883701324463, UnitType.Cm), new Unit(0.5, UnitType.Cm));
            this._lbTerms.Style.BorderStyle.Default = BorderType.Solid;
            this._lbTerms.Style.BorderWidth.Default = new Unit(0.5, UnitType.Point);
            this._lbTerms.Style.Font.Bold = false;
            this._lbTerms.Style.Font.Italic = false;
            this._lbTerms.Style.Font.Strikeout = false;
            this._lbTerms.Style.Font.Underline = false;
            this._lbTerms.Style.Padding.Left = new Unit(0.10000000149011612, UnitType.Cm);
            this._lbTerms.Value = "Terms of payment :";

            this._txtTextUnderItems.Location = new PointU(new Unit(0, UnitType.Cm), new Unit(1.534591794013977, UnitType.Cm));
            this._txtTextUnderItems.Name = "_txtTextUnderItems";
            this._txtTextUnderItems.Size = new SizeU(new Unit(17.384294509887695, UnitType.Cm), new Unit(0.42328038811683655, UnitType.Cm));
            this._txtTextUnderItems.Style.Font.Bold = false;
            this._txtTextUnderItems.Style.Font.Italic = false;
            this._txtTextUnderItems.Style.Font.Strikeout = false;
            this._txtTextUnderItems.Style.Font.Underline = false;
            this._txtTextUnderItems.Value = "Some text under invoice items";

            this.reportHeaderSection1.Height = new Unit(9.084656715393066, UnitType.Cm);
            this.reportHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                this._pbLogo,
                this._panelBillFrom,
                this.panel3 });
            this.reportHeaderSection1.Name = "reportHeaderSection1";
            this.reportHeaderSection1.Style.Font.Bold = false;
            this.reportHeaderSection1.Style.Font.Italic = false;
            this.reportHeaderSection1.Style.Font.Strikeout = false;
            this.reportHeaderSection1.Style.Font.Underline = false;

            this._panelBillFrom.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                this._txtBillFrom,
                this._txtBillFromName });
            this._panelBillFrom.Location = new PointU(new Unit(0, UnitType.Cm), new Unit(0.800000011920929, UnitType.Cm));
            this._panelBillFrom.Name = "_panelBillFrom";
            this._panelBillFrom.Size = new SizeU(new Unit(17.3843994140625, UnitType.Cm), new Unit(1.99345064163208, UnitType.Cm));
            this._panelBillFrom.Style.Font.Bold = false;
            this._panelBillFrom.Style.Font.Italic = false;
            this._panelBillFrom.Style.Font.Strikeout = false;
            this._panelBillFrom.Style.Font.Underline = false;

            this._txtBillFrom.CanShrink = true;
            this._txtBillFrom.Location = new PointU(new Unit(0, UnitType.Cm), new Unit(0.49629637598991394, UnitType.Cm));
            this._txtBillFrom.Name = "_txtBillFrom";
            this._txtBillFrom.Size = new SizeU(new Unit(17.38429832458496, UnitType.Cm), new Unit(1.2169314622879028, UnitType.Cm));
            this._txtBillFrom.Style.Font.Bold = false;
            this._txtBillFrom.Style.Font.Italic = false;
            this._txtBillFrom.Style.Font.Strikeout = false;
            this._txtBillFrom.Style.Font.Underline = false;
            this._txtBillFrom.Value = "bill from info";

            this._txtBillFromName.Name = "_txtBillFromName";
            this._txtBillFromName.Size = new SizeU(new Unit(17.38429832458496, UnitType.Cm), new Unit(0.4960966110229492, UnitType.Cm));
            this._txtBillFromName.Value = "bill from name";

            this.panel3.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                this._lbBillTo,
                this.panel2,
                this._lbInvoice,
                this.panel1 });
            this.panel3.Location = new PointU(new Unit(0, UnitType.Cm), new Unit(2.7936508655548096, UnitType.Cm));
            this.panel3.Name = "panel3";
            this.panel3.Size = new SizeU(new Unit(17.401512145996094, UnitType.Cm), new Unit(6.291006088256836, UnitType.Cm));
            this.panel3.Style.Font.Bold = false;
            this.panel3.Style.Font.Italic = false;
            this.panel3.Style.Font.Strikeout = false;
            this.panel3.Style.Font.Underline = false;

            this.pageFooterSection1.Height = new Unit(0.6349206566810608, UnitType.Cm);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { this._lbPage });
            this.pageFooterSection1.Name = "pageFooterSection1";
            this.pageFooterSection1.Style.Font.Bold = false;
            this.pageFooterSection1.Style.Font.Italic = false;
            this.pageFooterSection1.Style.Font.Strikeout = false;
            this.pageFooterSection1.Style.Font.Underline = false;

            this._lbPage.Name = "_lbPage";
            this._lbPage.Size = new SizeU(new Unit(17.384294509887695, UnitType.Cm), new Unit(0.6348205804824829, UnitType.Cm));
            this._lbPage.Style.Font.Bold = false;
            this._lbPage.Style.Font.Italic = false;
            this._lbPage.Style.Font.Strikeout = false;
            this._lbPage.Style.Font.Underline = false;
            this._lbPage.Style.TextAlign = HorizontalAlign.Center;
            this._lbPage.Value = "=PageNumber + ' of ' + PageCount";

            this.group1.GroupFooter = this.groupFooterSection1;
            this.group1.GroupHeader = this.groupHeaderSection1;

            this.groupFooterSection1.Height = new Unit(0.7709121704101562, UnitType.Inch);
            this.groupFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                this._billInfoSubRpt,
                this._txtTextUnderItems });
            this.groupFooterSection1.KeepTogether = false;
            this.groupFooterSection1.Name = "groupFooterSection1";
            this.groupFooterSection1.Style.Visible = true;

            this.groupHeaderSection1.Height = new Unit(0.17187468707561493, UnitType.Inch);
            this.groupHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { this._txtTextAboveItems });
            this.groupHeaderSection1.KeepTogether = false;
            this.groupHeaderSection1.Name = "groupHeaderSection1";

            this._billInfoSubRpt.Location = new PointU(new Unit(8.91534423828125, UnitType.Cm), new Unit(0, UnitType.Cm));
            this._billInfoSubRpt.Name = "_billInfoSubRpt";
            this._billInfoSubRpt.ReportSource = this.subTotalInfo1;
            this._billInfoSubRpt.Size = new SizeU(new Unit(8.468950271606445, UnitType.Cm), new Unit(1.2698413133621216, UnitType.Cm));
            this._billInfoSubRpt.Style.Font.Bold = false;
            this._billInfoSubRpt.Style.Font.Italic = false;
            this._billInfoSubRpt.Style.Font.Strikeout = false;
            this._billInfoSubRpt.Style.Font.Underline = false;

            this.Groups.AddRange(new Telerik.Reporting.Group[] { this.group1 });
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                this.groupHeaderSection1,
                this.groupFooterSection1,
                this.detail,
                this.reportHeaderSection1,
                this.pageFooterSection1 });
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = new Unit(1.5, UnitType.Cm);
            this.PageSettings.Margins.Left = new Unit(1.5, UnitType.Cm);
            this.PageSettings.Margins.Right = new Unit(1.5, UnitType.Cm);
            this.PageSettings.Margins.Top = new Unit(1.5, UnitType.Cm);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.Transparent;
            this.Style.Font.Bold = false;
            this.Style.Font.Italic = false;
            this.Style.Font.Strikeout = false;
            this.Style.Font.Underline = false;
            this.Width = new Unit(17.401512145996094, UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this.subTotalInfo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
