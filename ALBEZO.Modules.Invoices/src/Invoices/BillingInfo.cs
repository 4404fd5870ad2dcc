using System;
using System.Collections.Generic;

namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// The totals of an invoice: the taxable and untaxable sums of its lines, the discount (a
	/// percentage of the sub total), the taxes on the discounted taxable sum, and the payments.
	/// </summary>
	public class BillingInfo
	{
		private readonly decimal _taxableAmount;
		private readonly decimal _untaxableAmount;
		private readonly decimal _payments;
		private readonly decimal _discount;
		private readonly List<Tax> _taxes;

		public BillingInfo(decimal taxableAmount, decimal untaxableAmount, decimal payments, decimal discount, List<Tax> taxes)
		{
			_taxableAmount = taxableAmount;
			_untaxableAmount = untaxableAmount;
			_payments = payments;
			_discount = discount;
			_taxes = taxes;
		}

		/// <summary>
		/// Amounts are shown and kept to cents, halves rounded away from zero.
		/// </summary>
		public static decimal RoundAmount(decimal value)
		{
			return System.Math.Round(value, 2, MidpointRounding.AwayFromZero);
		}

		public List<Tax> Taxes
		{
			get { return _taxes; }
		}

		public decimal GetTaxableAmount()
		{
			return _taxableAmount;
		}

		public decimal GetUntaxableAmount()
		{
			return _untaxableAmount;
		}

		public decimal GetSubTotal()
		{
			return _taxableAmount + _untaxableAmount;
		}

		public decimal GetDiscount()
		{
			return RoundAmount(GetSubTotal() * _discount / 100);
		}

		/// <summary>
		/// The taxable sum less its share of the discount.
		/// </summary>
		public decimal GetAmountForTax()
		{
			return _taxableAmount - _taxableAmount * _discount / 100;
		}

		public decimal GetTaxes()
		{
			decimal taxes = 0;
			foreach (Tax tax in _taxes)
			{
				taxes += RoundAmount(tax.CalculateTax(GetAmountForTax()));
			}
			return taxes;
		}

		public decimal GetTotal()
		{
			return GetSubTotal() - GetDiscount() + GetTaxes();
		}

		public decimal GetPayments()
		{
			return _payments;
		}

		public decimal GetBalanceDue()
		{
			return GetTotal() - GetPayments();
		}
	}

	/// <summary>
	/// Billing worked out from the item lines themselves, with the prepayment counted as paid.
	/// </summary>
	public class BillingInfoEx : BillingInfo
	{
		public BillingInfoEx(List<ItemView> itemViews, List<Tax> taxes, decimal discount, decimal prepayment)
			: base(Sum(itemViews, true), Sum(itemViews, false), prepayment, discount, taxes)
		{
		}

		private static decimal Sum(List<ItemView> itemViews, bool taxable)
		{
			decimal sum = 0;
			foreach (ItemView item in itemViews)
			{
				if (item.Taxable == taxable)
					sum += RoundAmount(item.Price);
			}
			return sum;
		}
	}
}
