/*
 * Holds the print layout options for the company block of an invoice: logo and text alignment, and
 * whether each part is printed. It also exposes the company text and logo path, read live from
 * CompanyInfoService on every access. Those two read-only properties are marked XmlIgnore, so only
 * the layout options are stored with the invoice settings.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.DataCache;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace ALBEZO.Modules.Invoices
{
    public class InvoiceCompanyInfo
    {
        private HorizontalAlignment logoAlign;
        private	bool printLogo;
        private	bool printCompanyInfo;
        private HorizontalAlignment textAlign;

        /// <summary>
        /// Puts the logo on the right and the text on the left. Both print flags keep their default
        /// of false unless a caller sets them.
        /// </summary>
        public InvoiceCompanyInfo()
        {
            LogoAlign = HorizontalAlignment.Right;
            TextAlign = HorizontalAlignment.Left;
        }

        public HorizontalAlignment LogoAlign
        {
            get
            {
                return this.logoAlign;
            }
            set
            {
                this.logoAlign = value;
            }
        }
        public bool PrintLogo
        {
            get
            {
                return this.printLogo;
            }
            set
            {
                this.printLogo = value;
            }
        }
        public bool PrintCompanyInfo
        {
            get
            {
                return this.printCompanyInfo;
            }
            set
            {
                this.printCompanyInfo = value;
            }
        }
        
        [XmlIgnore]
        public string CompanyInfoText
        {
            get
            {
                // Joins company name, info and fax into three CRLF-separated lines. For example,
                // name "A", info "B" and fax "C" give "A\r\nB\r\nC"; an empty field leaves a blank
                // line in its place.
                string deail = "{0}\r\n{1}\r\n{2}";
                CompanyInfo companyInfo = CompanyInfoService.Instatce;
                return string.Format(deail, companyInfo.CompanyName, companyInfo.Info,companyInfo.CompanyFax);

            }
        }

       [XmlIgnore]
        public string LogoPath
        {
            get
            {
                return CompanyInfoService.Instatce.LogoPath;
            }
        }

        public HorizontalAlignment TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                textAlign = value;
            }
        }
    }
}
