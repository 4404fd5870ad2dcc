/*
 * Event data carrying billable, non-billable and total figures plus their matching amounts, all
 * held as strings. The parameterless constructor leaves every value as an empty string; the
 * six-argument one sets all of them. Each value can still be changed afterwards through its
 * property.
 */
using System;
using SourceGrid3;

namespace ALBEZO.Controls.Grid
{
	using System;

	public class TotalChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Starting as empty strings, unset values read as text rather than null, unless null is
		/// passed to the constructor or a setter.
		/// </summary>
		private string billable = string.Empty;
		private string nonBillable = string.Empty;
		private string total = string.Empty;
		private string _billableAmount = string.Empty;
		private string _nonBillableAmount = string.Empty;
		private string _totalAmount = string.Empty;
		public TotalChangedEventArgs(
		) : base()
		{
		}

		public TotalChangedEventArgs(
			string billable
			, string nonBillable
			, string total
			, string billableAmount
			, string nonBillableAmount
			, string totalAmount
		) : base()
		{
			this.billable = billable;
			this.nonBillable = nonBillable;
			this.total = total;
			_billableAmount = billableAmount;
			_nonBillableAmount = nonBillableAmount;
			_totalAmount = totalAmount;
		}

		public string NonBillableAmount
		{
			get { return _nonBillableAmount; }
			set { _nonBillableAmount = value; }
		}

		public string BillableAmount
		{
			get { return _billableAmount; }
			set { _billableAmount = value; }
		}
		public string TotalAmount
		{
			get { return _totalAmount; }
			set { _totalAmount = value; }
		}

		public string Billable
		{
			get
			{
				return this.billable;
			}
			set
			{
				this.billable = value;
			}
		}
		public string NonBillable
		{
			get
			{
				return this.nonBillable;
			}
			set
			{
				this.nonBillable = value;
			}
		}
		public string Total
		{
			get
			{
				return this.total;
			}
			set
			{
				this.total = value;
			}
		}
	}

}
