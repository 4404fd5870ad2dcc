/*
 * Entity for one TT_CustomerDetails row that takes part in synchronization. The parameterless
 * constructor gives every string column an empty string, enables the customer and marks it as not
 * yet synchronized. The full constructor builds on those defaults, and CustomerID and the
 * overridden ID share _customerID.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A customer: one row of TT_CustomerDetails.
	/// </summary>
	[TableMapping("TT_CustomerDetails")]
	public class Customer : SynchronizableEntity
	{
		private Int32 _customerID;

		#region Constructors

		public Customer()
		{
			CompanyName = String.Empty;
			AddressInfo = String.Empty;
			Country = String.Empty;
			Phone1 = String.Empty;
			Phone2 = String.Empty;
			Fax = String.Empty;
			Notes = String.Empty;
			Email = String.Empty;
			IsEnabled = true;
			// A new customer starts as not yet synchronized, under the SyncDate rule below.
			SyncDate = DBNull.Value;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so UserID, Email, EPID and SyncDate keep
		/// their defaults; a null passed for a string here replaces its empty-string default with
		/// null.
		/// </summary>
		public Customer(Int32 customerID, String companyName, String address, String country, String phone1,
			String phone2, String fax, Decimal rate, String notes, Boolean isEnabled) : this()
		{
			_customerID = customerID;
			CompanyName = companyName;
			AddressInfo = address;
			Country = country;
			Phone1 = phone1;
			Phone2 = phone2;
			Fax = fax;
			Rate = rate;
			Notes = notes;
			IsEnabled = isEnabled;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("CustomerID")]
		public Int32 CustomerID
		{
			get { return _customerID; }
			set { _customerID = value; }
		}

		[SimpleFieldMapping("UserID")]
		public Int32 UserID { get; set; }

		[SimpleFieldMapping("CompanyName")]
		public String CompanyName { get; set; }

		/// <summary>
		/// The property is AddressInfo, but the column it maps to is Address.
		/// </summary>
		[SimpleFieldMapping("Address")]
		public String AddressInfo { get; set; }

		[SimpleFieldMapping("Country")]
		public String Country { get; set; }

		[SimpleFieldMapping("Phone1")]
		public String Phone1 { get; set; }

		[SimpleFieldMapping("Phone2")]
		public String Phone2 { get; set; }

		[SimpleFieldMapping("Fax")]
		public String Fax { get; set; }

		[SimpleFieldMapping("Notes")]
		public String Notes { get; set; }

		[SimpleFieldMapping("Rate")]
		public Decimal Rate { get; set; }

		[SimpleFieldMapping("IsEnabled")]
		public Boolean IsEnabled { get; set; }

		[SimpleFieldMapping("Email")]
		public String Email { get; set; }

		[SimpleFieldMapping("EPID")]
		public Int32 EPID { get; set; }

		/// <summary>
		/// DBNull marks a local change not yet synchronized; otherwise the time of the last sync.
		/// </summary>
		[SimpleFieldMapping("SyncTime")]
		public Object SyncDate { get; set; }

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
			get { return _customerID; }
			// Throws unless given a boxed Int32.
			set { _customerID = (Int32)value; }
		}
		#endregion
	}
}
