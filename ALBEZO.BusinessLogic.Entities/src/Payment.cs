/*
 * Entity for one Payments row: an amount paid against an invoice on a date. The four-argument
 * constructor sets everything but the key, leaving PaymentID at 0 for a new row; PaymentID maps to
 * column ID and shares _paymentID with the overridden ID.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A payment of an invoice: one row of Payments.
	/// </summary>
	[TableMapping("Payments")]
	public class Payment : Entity
	{
		private Int32 _paymentID;

		#region Constructors

		/// <summary>
		/// Sets no defaults: Notes stays null, Date is DateTime.MinValue and Value is 0.
		/// </summary>
		public Payment()
		{
		}

		public Payment(Int32 invoiceID, DateTime date, Decimal value, String notes)
		{
			InvoiceID = invoiceID;
			Date = date;
			Value = value;
			Notes = notes;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("ID")]
		public Int32 PaymentID
		{
			get { return _paymentID; }
			set { _paymentID = value; }
		}

		[SimpleFieldMapping("InvoiceID")]
		public Int32 InvoiceID { get; set; }

		[SimpleFieldMapping("Date")]
		public DateTime Date { get; set; }

		[SimpleFieldMapping("Value")]
		public Decimal Value { get; set; }

		[SimpleFieldMapping("Notes")]
		public String Notes { get; set; }

		#endregion

		#region GetAsDomainObject
		public IDomainObject GetAsDomainObject()
		{
			return this as IDomainObject;
		}
		#endregion

		#region ID Definition
		public override object ID
		{
			get { return _paymentID; }
			set { _paymentID = (Int32)value; }
		}
		#endregion
	}
}
