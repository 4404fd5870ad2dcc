/*
 * A printable free-text block of an invoice, holding whether to print it, its text and its
 * horizontal alignment.
 */
using System.Windows.Forms;

namespace ALBEZO.Modules.Invoices
{
    public class InvoiceText
    {
        /// <summary>
        /// The fields carry "above items" names, but each instance stores its own values, including
        /// the below-items block. Serialized element names come from the properties, not from these
        /// fields.
        /// </summary>
        private bool printAboveItemsText;
        private string _aboveItemsText;
        private HorizontalAlignment _aboveTextAlign;

        public bool Print
        {
            get
            {
                return printAboveItemsText;
            }
            set
            {
                printAboveItemsText = value;
            }
        }
        public string Text
        {
            get
            {
                return _aboveItemsText;
            }
            set
            {
                _aboveItemsText = value;
            }
        }
        public HorizontalAlignment TextAlign
        {
            get
            {
                return _aboveTextAlign;
            }
            set
            {
                _aboveTextAlign = value;
            }
        }
    }
}
