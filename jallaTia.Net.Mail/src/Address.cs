/*
 * Holds one mail address as a display name plus an address part, set directly or parsed from a raw
 * header string. Parse converts the input into the instance charset, reads lexer tokens up to the
 * first list delimiter, and sorts them into name pieces and an address. When no token carries a
 * whole address, a second pass builds one from quoted strings, dot-atoms, at-signs or comments.
 * The internal ToString formats a name and address with caller-chosen brackets and optional name
 * encoding, and the Merged methods pass tag-replaced values into it.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Text;
using jallaTia.Net.Mail.Codecs;
using jallaTia.Net.Mail.Parsing;
using jallaTia.Net.Mail.DesignTime;
using jallaTia.Net.Mail.Utils;

#endregion

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// Represents a single email address.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(AddressConverter))]
	public class Address : ICloneable
	{
		#region SingleMessage Members

		/// <summary>
		/// Default charset for decoding/encoding internal strings.
		/// </summary>
		private static string m_defaultCharset = System.Text.Encoding.Default.BodyName;

		/// <summary>
		/// Internal charset for decoding/encoding internal strings.
		/// </summary>
		private string m_charset;

		private string m_name = null;

		private string m_eMail = null;

		/// <summary>
		/// Set only by the Name and EMail setters and by the internal Modified property; the
		/// constructors and Parse leave it false.
		/// </summary>
		private bool m_modified = false;

		#endregion

		#region Constructor

		public Address()
		{
			// Each instance copies the static default at construction, so changing DefaultCharset
			// later leaves existing instances unchanged.
			m_charset = m_defaultCharset;
		}

		public Address(string name, string email) :
			this()
		{
			m_name = name;
			m_eMail = email;
		}

		public Address(string raw) :
			this()
		{
			// Runs after this(), so m_charset is already set when Parse checks whether to convert
			// the input.
			Parse(raw);
		}

		#endregion

		#region Properties

		public static string DefaultCharset
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_defaultCharset; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { m_defaultCharset = value; }
		}

		public string Charset
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_charset; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { m_charset = value; }
		}

		public string Name
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_name; }
			set
			{
				m_name = value;
				m_modified = true;
			}
		}

		public string EMail
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_eMail; }
			set
			{
				m_eMail = value;
				m_modified = true;
			}
		}

		public string Raw
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ToString(m_name, m_eMail, false, "[", "]");
			}
		}

		internal bool Modified
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_modified; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { m_modified = value; }
		}

		#endregion

		#region Functions

		#region ToString

		public override string ToString()
		{
			return ToString(m_name, m_eMail, false, "[", "]");
		}

		internal string ToString(string name, string email, bool encodeName, string bracketLeft, string bracketRight)
		{
			name += "";
			email += "";
			if (name.Length > 0)
			{
				if (encodeName)
				{
					// Names with characters outside the address-name set are word-encoded as
					// quoted-printable in m_charset. Other names are quoted, with any quote,
					// backslash or parenthesis escaped as a quoted pair.
					if (CharacterSets.HasInvalidChars(name, CharacterSets.AddressNameText))
					{
						name = WordCodec.EncodeLine(name, MimeEncoding.QuotedPrintable, m_charset, true);
					}
					else
					{
						name = string.Format(@"""{0}""", CharacterSets.MakeQuotedPair(name, @"""\()"));
					}
				}
				else
				{
					name = "\"" + name + "\"";
				}
				if (email.Length > 0)
				{
					return string.Format("{0} {1}{2}{3}", name, bracketLeft, email, bracketRight);
				}
				return name;
			}
			else if (email.Length > 0)
			{
				return string.Format("{0}{1}{2}", bracketLeft, email, bracketRight);
			}
			return "";
		}

		#endregion

		#region Parsing

		public void Parse(string value)
		{
			// Converts only when m_charset is non-empty and differs from the system default: the
			// string becomes bytes through the default encoding and is read back through the
			// instance charset.
			if (Encoding.Default.BodyName != m_charset && m_charset != null && m_charset.Length > 0)
			{
				value = MailUtils.GetEncoding(m_charset).GetString(Encoding.Default.GetBytes(value));
			}
			jallaTia.Net.Mail.IO.CharReader charReader = new jallaTia.Net.Mail.IO.CharReader(value);
			AddressLexer lexer = new AddressLexer(charReader);
			Parse(lexer);
		}

		/// <summary>
		/// Parses the specified lexer.
		/// </summary>
		/// <param name="lexer">The lexer.</param>
		internal void Parse(AddressLexer lexer)
		{
			// Both fields are reset, so values from an earlier parse never carry over.
			m_name = "";
			m_eMail = "";

			System.Collections.ArrayList strings = new System.Collections.ArrayList();
			System.Collections.ArrayList units = new System.Collections.ArrayList();

			MessageToken token;
			bool state = true;
			// Reading stops at the first comma, semicolon or end of input, so only the first
			// address of a list is consumed.
			while (state)
			{
				token = lexer.NextToken();
				units.Add(token);
				switch (token.Type)
				{
					case MessageTokenType.Comment:
					case MessageTokenType.QuotedString:
					case MessageTokenType.DotAtom:
					case MessageTokenType.AtCharacter:
					case MessageTokenType.ColonDelimiter:
						strings.Add(token.Value);
						break;
					case MessageTokenType.AddressSpec:
						// An address-spec counts as the address only if it contains '@'; if
						// several do, the last one wins. Otherwise its text joins the name pieces.
						if (token.Value.IndexOf("@") >= 0)
						{
							m_eMail = token.Value;
						}
						else
						{
							strings.Add(token.Value);
						}
						break;
					case MessageTokenType.CommaDelimiter:
					case MessageTokenType.SemiColonDelimiter:
					case MessageTokenType.Eof:
						state = false;
						break;
				}
			}
			if (m_eMail.Length == 0)
			{
				int pass = 0;
				while (pass < units.Count)
				{
					token = (MessageToken)units[pass];
					switch (token.Type)
					{
						case MessageTokenType.QuotedString:
							// A quoted string with '@' after its first character is taken whole,
							// and setting pass to units.Count ends the scan.
							if (token.Value.IndexOf("@") > 0)
							{
								m_eMail = token.Value;
								units.RemoveAt(pass);
								strings.RemoveAt(pass);
								pass = units.Count;
							}
							else if (pass < (units.Count - 1) && ((MessageToken)units[pass + 1]).Type == MessageTokenType.AtCharacter)
							{
								m_eMail += token.Value;
								units.RemoveAt(pass);
								strings.RemoveAt(pass);
								continue;
							}
							else if (m_eMail.EndsWith("@"))
							{
								m_eMail += token.Value;
								units.RemoveAt(pass);
								strings.RemoveAt(pass);
								pass = units.Count;
							}
							break;
						case MessageTokenType.DotAtom:
							if (pass < (units.Count - 1) && ((MessageToken)units[pass + 1]).Type == MessageTokenType.AtCharacter)
							{
								m_eMail += token.Value;
								units.RemoveAt(pass);
								strings.RemoveAt(pass);
								continue;
							}
							else if (m_eMail.EndsWith("@"))
							{
								m_eMail += token.Value;
								units.RemoveAt(pass);
								strings.RemoveAt(pass);
								pass = units.Count;
							}
							break;
						case MessageTokenType.AtCharacter:
							m_eMail += token.Value;
							units.RemoveAt(pass);
							strings.RemoveAt(pass);
							continue;
						case MessageTokenType.Comment:
							if (token.Value.IndexOf("@") > 1)
							{
								// A comment with '@' beyond its second character is used whole,
								// after its parentheses and surrounding spaces are stripped.
								m_eMail = token.Value.Trim(new char[] { '(', ')' }).Trim();
								units.RemoveAt(pass);
								strings.RemoveAt(pass);
								pass = units.Count;
							}
							break;
					}
					pass++;
				}
				// If no address was found, all collected pieces are joined without separators as
				// the address, and the name stays empty. Otherwise the leftover pieces are joined
				// with spaces as the name.
				if (m_eMail.Length == 0)
				{
					m_eMail = string.Join("", (string[])strings.ToArray(typeof(string)));
				}
				else
				{
					m_name = string.Join(" ", (string[])strings.ToArray(typeof(string)));
				}
			}
			else
			{
				m_name = string.Join(" ", (string[])strings.ToArray(typeof(string)));
			}
			if (string.Concat("", m_name).Length > 0)
			{
				// Only a non-empty name is word-decoded; m_charset is passed by reference, so the
				// decoder can replace the instance charset.
				m_name = WordCodec.DecodeLine(m_name, ref m_charset);
			}
		}

		#endregion

		#region Cloning

		object System.ICloneable.Clone()
		{
			// A shallow copy is enough here because every field is a string or a bool.
			return MemberwiseClone();
		}

		public Address Clone()
		{
			return (Address)((ICloneable)this).Clone();
		}

		#endregion

		#region Internal Functions

		/// <summary>
		/// Mergeds the name.
		/// </summary>
		/// <param name="mailPart">The mail part.</param>
		/// <returns></returns>
		internal string MergedName(MailPart mailPart)
		{
			return mailPart.ReplaceTags(m_name);
		}

		/// <summary>
		/// Merged the email.
		/// </summary>
		/// <param name="mailPart">The mail part.</param>
		/// <returns></returns>
		internal string MergedEMail(MailPart mailPart)
		{
			return mailPart.ReplaceTags(m_eMail);
		}

		/// <summary>
		/// Merged the raw.
		/// </summary>
		/// <param name="mailPart">The mail part.</param>
		/// <returns></returns>
		internal string MergedRaw(MailPart mailPart)
		{
			// Unlike Raw, this applies the part's tag replacement, uses angle brackets and turns
			// on name encoding.
			return ToString(MergedName(mailPart), MergedEMail(mailPart), true, "<", ">");
		}

		#endregion

		#endregion
	}
}
