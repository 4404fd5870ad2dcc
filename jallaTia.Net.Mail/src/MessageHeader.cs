using System;
using System.Collections.Specialized;
using System.Text;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// One header field "Name: content". The content splits into a Value (up to the first
	/// semicolon outside quotes) and Attributes ("name=value" parameters after it). Content
	/// keeps the text as it was parsed until Value or an attribute changes.
	/// </summary>
	[Serializable()]
	public class MessageHeader : ICloneable
	{
		private string m_name = "";
		private string m_value = "";
		internal string m_content = "";
		private HeaderAttributes m_attributes;
		private bool m_modified = false;

		/// <summary>
		/// Parameters of a header; a change rebuilds the owner's content.
		/// </summary>
		[Serializable()]
		private class HeaderAttributes : NameValueCollection
		{
			private MessageHeader m_owner;

			public HeaderAttributes(MessageHeader owner)
			{
				m_owner = owner;
			}

			public override void Set(string name, string value)
			{
				base.Set(name, value);
				m_owner.Changed();
			}

			public override void Add(string name, string value)
			{
				base.Add(name, value);
				m_owner.Changed();
			}

			public override void Remove(string name)
			{
				if (base.Get(name) == null)
					return;
				base.Remove(name);
				m_owner.Changed();
			}

			internal void Load(string name, string value)
			{
				base.Set(name, value);
			}

			public override void Clear()
			{
				if (Count == 0)
					return;
				base.Clear();
				m_owner.Changed();
			}
		}

		public MessageHeader()
		{
			m_attributes = new HeaderAttributes(this);
		}

		public MessageHeader(string rawHeader) : this()
		{
			Parse(rawHeader);
		}

		public MessageHeader(string name, string value) : this(string.Format("{0}: {1}", name, value))
		{
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				m_name = value;
				m_modified = true;
			}
		}

		public string Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				Changed();
			}
		}

		/// <summary>
		/// Everything after "Name:", unfolded.
		/// </summary>
		public string Content
		{
			get { return m_content; }
		}

		public NameValueCollection Attributes
		{
			get { return m_attributes; }
		}

		public bool IsEmpty
		{
			get { return ("" + m_name).Length == 0; }
		}

		public bool Modified
		{
			get { return m_modified; }
			set { m_modified = value; }
		}

		private void Changed()
		{
			m_content = BuildContent();
			m_modified = true;
		}

		internal string BuildContent()
		{
			StringBuilder sb = new StringBuilder("" + m_value);
			for (int i = 0; i < m_attributes.Count; i++)
				sb.AppendFormat("; {0}=\"{1}\"", m_attributes.GetKey(i), m_attributes[i]);
			return sb.ToString();
		}

		private void Parse(string rawHeader)
		{
			rawHeader = "" + rawHeader;
			int colon = rawHeader.IndexOf(':');
			m_name = (colon < 0 ? rawHeader : rawHeader.Substring(0, colon)).Trim();
			// Unfolding removes the line breaks of a folded header and keeps the white space after them.
			m_content = (colon < 0 ? "" : rawHeader.Substring(colon + 1)).Replace("\r\n", "").Replace("\n", "").Trim();

			string[] parts = SplitParameters(m_content);
			m_value = parts[0].Trim();
			for (int i = 1; i < parts.Length; i++)
			{
				int eq = parts[i].IndexOf('=');
				if (eq <= 0)
					continue;
				string value = parts[i].Substring(eq + 1).Trim();
				if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
					value = value.Substring(1, value.Length - 2);
				m_attributes.Load(parts[i].Substring(0, eq).Trim(), value);
			}
		}

		/// <summary>
		/// Splits at semicolons that are not inside a quoted string.
		/// </summary>
		private static string[] SplitParameters(string content)
		{
			System.Collections.ArrayList parts = new System.Collections.ArrayList();
			bool quoted = false;
			int start = 0;
			for (int i = 0; i < content.Length; i++)
			{
				if (content[i] == '"' && (i == 0 || content[i - 1] != '\\'))
					quoted = !quoted;
				else if (content[i] == ';' && !quoted)
				{
					parts.Add(content.Substring(start, i - start));
					start = i + 1;
				}
			}
			parts.Add(content.Substring(start));
			return (string[])parts.ToArray(typeof(string));
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public MessageHeader Clone()
		{
			MessageHeader h = new MessageHeader();
			h.m_name = m_name;
			h.m_value = m_value;
			h.m_content = m_content;
			for (int i = 0; i < m_attributes.Count; i++)
				h.m_attributes.Load(m_attributes.GetKey(i), m_attributes[i]);
			h.m_modified = m_modified;
			return h;
		}

		/// <summary>
		/// The header line, folded where it is longer than MessageHeaders.MaxHeaderLength.
		/// </summary>
		public override string ToString()
		{
			return MessageHeaders.FoldLine(string.Format("{0}: {1}", m_name, m_content));
		}
	}
}
