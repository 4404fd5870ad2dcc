using System;

namespace jallaTia.Net.Mail.Parsing
{
	internal enum MessageTokenType
	{
		DotAtom,
		QuotedString,
		Comment,
		AddressSpec,
		ColonDelimiter,
		SemiColonDelimiter,
		CommaDelimiter,
		AtCharacter,
		Eof
	}

	/// <summary>
	/// One lexical unit of an address header, with the reader positions around it.
	/// </summary>
	internal class MessageToken
	{
		private MessageTokenType m_type;
		private int m_start;
		private int m_end;
		private string m_value;

		public MessageToken(MessageTokenType type, int start, int end, string value)
		{
			m_type = type;
			m_start = start;
			m_end = end;
			m_value = value;
		}

		public MessageTokenType Type { get { return m_type; } }
		public string Value { get { return m_value; } }
	}
}
