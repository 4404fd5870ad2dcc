/*
 * A named percentage tax that XmlSerializer can store. Value is a percent, and CalculateTax
 * returns that share of the taxable amount. Tax2 overrides CalculateTax to support a compound
 * second tax.
 */
using System.Xml.Serialization;

namespace ALBEZO.Modules.Invoices
{
    public class Tax
    {     
        private string _taxName = string.Empty;
        private decimal _value = 0;
        
        public Tax(string taxName, decimal value)
        {
            _taxName = taxName;
            _value = value;
        }

        public Tax()
        {
            _taxName = "Tax 1";
            _value = 0;
        }

        public string TaxName
        {
            get
            {
                return _taxName;
            }
            set
            {
                _taxName = value;
            }
        }

        public decimal Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Multiplies before dividing. For example, 250 at 8% gives 250 * 8 / 100 = 20, and decimal
        /// arithmetic keeps the cents exact.
        /// </summary>
        public virtual decimal CalculateTax(decimal taxableAmount)
        {
            return taxableAmount * _value / 100;
        }

        /// <summary>
        /// Produces a label such as "Tax 1 - 8%:", with the trailing colon included.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}%:",TaxName, Value);
        }
    }
}
