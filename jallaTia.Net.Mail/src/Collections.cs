using System;
using System.Collections;
using System.Text;
using jallaTia.Net.Mail.IO;
using jallaTia.Net.Mail.Parsing;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// A list of addresses, as in the To, Cc and Bcc headers.
	/// </summary>
	[Serializable()]
	public class AddressCollection : CollectionBase, ICloneable
	{
		private bool m_modified = false;

		public Address this[int index]
		{
			get { return (Address)InnerList[index]; }
			set { List[index] = value; }
		}

		public int Add(Address address)
		{
			return List.Add(address);
		}

		public int Add(string name, string email)
		{
			return Add(new Address(name, email));
		}

		public void AddRange(Address[] addresses)
		{
			foreach (Address a in addresses)
				Add(a);
		}

		public Address[] ToArray()
		{
			return (Address[])InnerList.ToArray(typeof(Address));
		}

		public bool Modified
		{
			get
			{
				if (m_modified)
					return true;
				foreach (Address a in InnerList)
					if (a != null && a.Modified)
						return true;
				return false;
			}
			set
			{
				m_modified = value;
				foreach (Address a in InnerList)
					if (a != null)
						a.Modified = value;
			}
		}

		protected override void OnInsertComplete(int index, object value) { m_modified = true; }
		protected override void OnRemoveComplete(int index, object value) { m_modified = true; }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { m_modified = true; }
		protected override void OnClearComplete() { m_modified = true; }

		/// <summary>
		/// Replaces the list with the addresses of a header value such as
		/// "Ann &lt;ann@example.com&gt;, bob@example.com"; names are read in the given charset.
		/// </summary>
		public void Parse(string value, string charset)
		{
			Clear();
			if (Encoding.Default.BodyName != charset && charset != null && charset.Length > 0)
				value = Utils.MailUtils.GetEncoding(charset).GetString(Encoding.Default.GetBytes("" + value));
			CharReader reader = new CharReader(value);
			AddressLexer lexer = new AddressLexer(reader);
			while (!reader.Eof())
			{
				Address address = new Address();
				address.Charset = charset;
				address.Parse(lexer);
				if (address.EMail.Length > 0 || address.Name.Length > 0)
					Add(address);
			}
		}

		/// <summary>
		/// The addresses after mail-merge tags are replaced; a merged value holding a list
		/// gives one address per entry.
		/// </summary>
		public AddressCollection ResolveMergedRaw(MailPart mailPart)
		{
			AddressCollection resolved = new AddressCollection();
			foreach (Address a in InnerList)
			{
				if (a == null)
					continue;
				AddressCollection parsed = new AddressCollection();
				parsed.Parse(a.MergedRaw(mailPart), null);
				resolved.AddRange(parsed.ToArray());
			}
			return resolved;
		}

		/// <summary>
		/// Replaces the entries with their merged and resolved addresses.
		/// </summary>
		public void ResolveRaw(MailPart mailPart)
		{
			Address[] resolved = ResolveMergedRaw(mailPart).ToArray();
			Clear();
			AddRange(resolved);
		}

		/// <summary>
		/// The header value: each address merged and encoded, separated by commas.
		/// </summary>
		public string MergedRaw(MailPart mailPart)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Address a in InnerList)
			{
				string raw;
				if (a != null && (raw = a.MergedRaw(mailPart)).Length > 0)
					sb.Append(sb.Length > 0 ? ", " : "").Append(raw);
			}
			return sb.ToString();
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public AddressCollection Clone()
		{
			AddressCollection c = new AddressCollection();
			foreach (Address a in InnerList)
				c.InnerList.Add(a == null ? null : a.Clone());
			return c;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Address a in InnerList)
				if (a != null)
					sb.Append(sb.Length > 0 ? ", " : "").Append(a.ToString());
			return sb.ToString();
		}
	}

	/// <summary>
	/// The sub-parts of a part, or a flat list of parts.
	/// </summary>
	[Serializable()]
	public class MailPartCollection : CollectionBase, ICloneable
	{
		private MailPart m_owner;
		private bool m_modified = false;

		public MailPartCollection()
		{
		}

		public MailPartCollection(MailPart owner)
		{
			m_owner = owner;
		}

		public MailPart this[int index]
		{
			get { return (MailPart)InnerList[index]; }
		}

		public int Add(MailPart part)
		{
			return List.Add(part);
		}

		/// <summary>
		/// The part that holds these sub-parts; setting it makes it their owner too.
		/// </summary>
		public MailPart OwnerMailPart
		{
			get { return m_owner; }
			set
			{
				m_owner = value;
				foreach (MailPart p in InnerList)
					if (p != null)
						p.m_ownerPart = value;
			}
		}

		/// <summary>
		/// Set when parts were added or removed, or when any part changed.
		/// </summary>
		public bool Modified
		{
			get
			{
				if (m_modified)
					return true;
				foreach (MailPart p in InnerList)
					if (p != null && p.Modified)
						return true;
				return false;
			}
			set
			{
				m_modified = value;
				foreach (MailPart p in InnerList)
					if (p != null)
						p.Modified = value;
			}
		}

		protected override void OnInsertComplete(int index, object value) { m_modified = true; }
		protected override void OnRemoveComplete(int index, object value) { m_modified = true; }
		protected override void OnClearComplete() { m_modified = true; }

		object ICloneable.Clone()
		{
			return Clone();
		}

		public MailPartCollection Clone()
		{
			MailPartCollection c = new MailPartCollection(m_owner);
			foreach (MailPart p in InnerList)
				c.InnerList.Add(p == null ? null : p.Clone());
			return c;
		}
	}

	/// <summary>
	/// The attachments or inline attachments of a message.
	/// </summary>
	[Serializable()]
	public class AttachmentCollection : CollectionBase, ICloneable
	{
		public Attachment this[int index]
		{
			get { return (Attachment)InnerList[index]; }
		}

		public int Add(Attachment attachment)
		{
			return List.Add(attachment);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public AttachmentCollection Clone()
		{
			AttachmentCollection c = new AttachmentCollection();
			foreach (Attachment a in InnerList)
				c.InnerList.Add(a == null ? null : a.Clone());
			return c;
		}
	}

	/// <summary>
	/// The messages of a POP3 mailbox, read through the POP3 session that owns it.
	/// </summary>
	public class MailMessageCollection : IEnumerable
	{
		private POP3 m_pop3;

		public MailMessageCollection(POP3 pop3)
		{
			m_pop3 = pop3;
		}

		public int Count
		{
			get { return m_pop3.Count; }
		}

		/// <summary>
		/// The message at a zero-based index; messages deleted but still cached keep their place.
		/// </summary>
		public MailMessage this[int index]
		{
			get { return m_pop3[index]; }
		}

		/// <summary>
		/// Deletes the message at a zero-based index on the server and from the cache.
		/// </summary>
		public bool RemoveAt(int index)
		{
			return m_pop3.DeleteMessageByClientIndex(index, true);
		}

		public IEnumerator GetEnumerator()
		{
			return m_pop3.GetEnumerator();
		}
	}
}
