/*
 * Holds one postal address as six settable strings, each starting as an empty string, so an
 * address nobody filled in reads back as empty text rather than null. Client keeps a primary and a
 * secondary instance and copies every field into its XML as p_ and s_ elements.
 */
using System;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{
	/// <summary>
	/// Address
	/// </summary>
	[Serializable]
	public class Address
	{
		/// <summary>
		/// The empty-string defaults hold only until a setter runs; the setters accept null and
		/// store it unchanged.
		/// </summary>
		private string street1 = string.Empty;
		private string street2 = string.Empty;
		private string city = string.Empty;
		private string state = string.Empty;
		private string country = string.Empty;
		private string code = string.Empty;
		
		/// <summary>
		/// Address
		/// </summary>
		public Address()
		{
		}
		
		/// <summary>
		/// Street1
		/// </summary>
		public string Street1
		{
			set
			{
				this.street1 = value;
			}
			get
			{
				return this.street1;
			}
		}
		
		/// <summary>
		/// Street2
		/// </summary>
		public string Street2
		{
			set
			{
				this.street2 = value;
			}
			get
			{
				return this.street2;
			}
		}
		
		/// <summary>
		/// City
		/// </summary>
		public string City
		{
			set
			{
				this.city = value;
			}
			get
			{
				return this.city;
			}
		}
		
		/// <summary>
		/// State
		/// </summary>
		public string State
		{
			set
			{
				this.state = value;
			}
			get
			{
				return this.state;
			}
		}
		
		/// <summary>
		/// Country
		/// </summary>
		public string Country
		{
			set
			{
				this.country = value;
			}
			get
			{
				return this.country;
			}
		}
		
		/// <summary>
		/// Code
		/// </summary>
		public string Code
		{
			set
			{
				this.code = value;
			}
			get
			{
				return this.code;
			}
		}
	}
}
