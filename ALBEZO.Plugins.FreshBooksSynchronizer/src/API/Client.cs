/*
 * Models a customer record and turns it into a client XML element. Both constructors fix the ID,
 * with -1 meaning that no ID is assigned yet. The ID element is left out of the XML in that case.
 * Validate must be called by the caller before MakeXML, since MakeXML writes whatever values are
 * present. The two Address objects are created with the client and exposed only as getters, so
 * callers fill them in place.
 */
using System;
using System.Xml;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{

	/// <summary>
	/// Client
	/// </summary>
	[Serializable]
	public class Client:BaseItem
	{
		/// <summary>
		/// -1 marks "no ID yet"; the parameterless constructor sets it, because the field itself
		/// would otherwise default to 0 and be written out.
		/// </summary>
		private int client_id;
		private string first_name = string.Empty;
		private string last_name = string.Empty;
		private string organization = string.Empty;
		private string email = string.Empty;
		private string username = string.Empty;
		private string password = string.Empty;
		private string work_phone = string.Empty;
		private string home_phone = string.Empty;
		private string mobile = string.Empty;
		private string fax = string.Empty;
		private string notes = string.Empty;
		/// <summary>
		/// There is no setter for either address, so each Client keeps these two instances for life
		/// and callers change their fields through PrimaryAddress and SecondaryAddress.
		/// </summary>
		private Address primaryAddress = new Address();
		private Address secondaryAddress = new Address();

		/// <summary>
		/// Client
		/// </summary>
		public Client()
		{
			this.client_id = -1;
		}

		/// <summary>
		/// Client
		/// </summary>
		/// <param name="client_id"></param>
		public Client(int client_id)
		{
			this.client_id = client_id;
		}

		/// <summary>
		/// FirstName
		/// </summary>
		public string FirstName
		{
			set
			{
				this.first_name = value;
			}
			get
			{
				return this.first_name;
			}
		}

		/// <summary>
		/// LastName
		/// </summary>
		public string LastName
		{
			set
			{
				this.last_name = value;
			}
			get
			{
				return this.last_name;
			}
		}

		/// <summary>
		/// Organization
		/// </summary>
		public string Organization
		{
			set
			{
				this.organization = value;
			}
			get
			{
				return this.organization;
			}
		}

		/// <summary>
		/// Email
		/// </summary>
		public string Email
		{
			set
			{
				this.email = value;
			}
			get
			{
				return this.email;
			}
		}

		/// <summary>
		/// Username
		/// </summary>
		public string Username
		{
			set
			{
				this.username = value;
			}
			get
			{
				return this.username;
			}
		}

		/// <summary>
		/// Password
		/// </summary>
		public string Password
		{
			set
			{
				this.password = value;
			}
			get
			{
				return this.password;
			}
		}

		/// <summary>
		/// WorkPhone
		/// </summary>
		public string WorkPhone
		{
			set
			{
				this.work_phone = value;
			}
			get
			{
				return this.work_phone;
			}
		}

		/// <summary>
		/// HomePhone
		/// </summary>
		public string HomePhone
		{
			set
			{
				this.home_phone = value;
			}
			get
			{
				return this.home_phone;
			}
		}

		/// <summary>
		/// Mobile
		/// </summary>
		public string Mobile
		{
			set
			{
				this.mobile = value;
			}
			get
			{
				return this.mobile;
			}
		}

		/// <summary>
		/// Fax
		/// </summary>
		public string Fax
		{
			set
			{
				this.fax = value;
			}
			get
			{
				return this.fax;
			}
		}

		/// <summary>
		/// Notes
		/// </summary>
		public string Notes
		{
			set
			{
				this.notes = value;
			}
			get
			{
				return this.notes;
			}
		}

		/// <summary>
		/// PrimaryAddress
		/// </summary>
		public Address PrimaryAddress
		{
			// Returns the same instance on every call, so a change made through it is seen by the
			// next MakeXML.
			get
			{
				return primaryAddress;
			}
		}

		/// <summary>
		/// SecondaryAddress
		/// </summary>
		public Address SecondaryAddress
		{
			get
			{
				return secondaryAddress;
			}
		}

		/// <summary>
		/// ID
		/// </summary>
		public int ID
		{
			// Setting -1 here makes MakeXML drop the client_id element again.
			set
			{
				this.client_id = value;
			}
			get
			{
				return this.client_id;
			}
		}			

		/// <summary>
		/// Validate
		/// </summary>
		public override void Validate()
		{
			// Only first name, last name, organization and email are required, checked in that
			// order. The first null or empty one throws, with ParamName set to the property name,
			// so a client missing both names reports FirstName only.
			if(this.first_name == null || this.first_name.Equals(string.Empty))
				throw new ArgumentException("Fill requered field FirstName","FirstName");

			if(this.last_name == null || this.last_name.Equals(string.Empty))
				throw new ArgumentException("Fill requered field LastName","LastName");

			if(this.organization == null || this.organization.Equals(string.Empty))
				throw new ArgumentException("Fill requered field Organization","Organization");

			if(this.email == null || this.email.Equals(string.Empty))
				throw new ArgumentException("Fill requered field Email","Email");
		}

		/// <summary>
		/// MakeXML
		/// </summary>
		/// <param name="writer"></param>
		public override void MakeXML(XmlWriter writer)
		{
			// Writes a single client element into the caller's writer; the caller owns the writer
			// and any enclosing request elements.
			writer.WriteStartElement("client");

			// For example, new Client() writes no client_id, while new Client(42) writes
			// <client_id>42</client_id> as the first child.
			if(this.client_id != -1)
				writer.WriteElementString("client_id",this.client_id.ToString());

			writer.WriteElementString("first_name",this.first_name);
			writer.WriteElementString("last_name",this.last_name);
			writer.WriteElementString("organization",this.organization);
			writer.WriteElementString("email",this.email);
			writer.WriteElementString("username",this.username);
			writer.WriteElementString("password",this.password);
			writer.WriteElementString("work_phone",this.work_phone);
			writer.WriteElementString("home_phone",this.home_phone);
			writer.WriteElementString("mobile",this.mobile);
			writer.WriteElementString("fax",this.fax);
			writer.WriteElementString("notes",this.notes);
			
			// All six fields of each address are written even when empty, primary fields with the
			// p_ prefix and secondary fields with s_, so the element set is the same for every
			// client.
			writer.WriteElementString("p_street1",this.primaryAddress.Street1);
			writer.WriteElementString("p_street2",this.primaryAddress.Street2);
			writer.WriteElementString("p_city",this.primaryAddress.City);
			writer.WriteElementString("p_state",this.primaryAddress.State);
			writer.WriteElementString("p_country",this.primaryAddress.Country);
			writer.WriteElementString("p_code",this.primaryAddress.Code);

			writer.WriteElementString("s_street1",this.secondaryAddress.Street1);
			writer.WriteElementString("s_street2",this.secondaryAddress.Street2);
			writer.WriteElementString("s_city",this.secondaryAddress.City);
			writer.WriteElementString("s_state",this.secondaryAddress.State);
			writer.WriteElementString("s_country",this.secondaryAddress.Country);
			writer.WriteElementString("s_code",this.secondaryAddress.Code);
			
			// Closes the client element opened at the start; each start must be matched here or
			// the writer's nesting is left open.
			writer.WriteEndElement();

		}
	}
}
