/*
 * A second tax charged either on the taxable amount alone or on that amount plus the first tax,
 * depending on TaxType.
 */
using System;
using System.Xml.Serialization;

using ALBEZO.Common;

namespace ALBEZO.Modules.Invoices
{
    public class Tax2:Tax
    {
        
        private TaxType _taxType;
        /// <summary>
        /// The first tax used in compound mode. It comes from the four-argument constructor; the
        /// parameterless one creates a new default Tax.
        /// </summary>
        private Tax _tax1;

        public Tax2(string taxName, decimal value, Tax tax1, TaxType type):base(taxName,value)
        {
            _taxType = type;
            _tax1 = tax1;
        }

        public Tax2():base("Tax 2",0)
        {
            _taxType = TaxType.FromTaxableAmount;
            _tax1 = new Tax();
        }

        public TaxType TaxType
        {
            get
            {
                return _taxType;
            }
            set
            {
                _taxType = value;
            }
        }

        /// <summary>
        /// Compound example: amount 100, first tax 10% and this tax 5% give (100 + 10) * 5 / 100 =
        /// 5.5, against 5 in FromTaxableAmount mode. Any other TaxType value throws
        /// NotImplementedException.
        /// </summary>
        public override decimal CalculateTax(decimal taxableAmount)
        {
            if (_taxType == TaxType.FromTaxableAmount)
                return taxableAmount * Value / 100;
            else if (_taxType == TaxType.FromTaxableAmountAndFirstTax)
                return (taxableAmount + _tax1.CalculateTax(taxableAmount)) * Value / 100;
            else
                throw new NotImplementedException();
        }        
    }
}
