/*
 * Splits an address header into tokens for a parser by reading characters one at a time from an
 * ICharReader. NextToken skips whitespace and folding whitespace and picks a reader helper based
 * on the first character it sees. It then returns a MessageToken with the token kind, the reader
 * positions around the read, and the text. Each helper consumes input up to and including its
 * closing character, so the next call to NextToken starts at the following token.
 */
using System;
using System.Text;
using jallaTia.Net.Mail.IO;

namespace jallaTia.Net.Mail.Parsing
{
	/// <summary>
	/// Summary description for AddressLexer.
	/// </summary>
	internal class AddressLexer
	{
		/// <summary>
		/// The reader is the lexer's only state, and every read advances it, so tokens must be
		/// taken in order.
		/// </summary>
		private ICharReader m_reader;

		public AddressLexer(ICharReader reader)
		{
			m_reader = reader;
		}

		/// <summary>
		/// Once input runs out, returns an Eof token with a null value, and keeps returning it on
		/// later calls.
		/// </summary>
		public MessageToken NextToken()
		{
			// Each pass consumes at least one character; a character that starts no token fails
			// every test and is dropped silently.
			while (!m_reader.Eof())
			{
				if (m_reader.RemoveFoldingWhiteSpace()) continue;

				char c = m_reader.GetNext();

				if (Char.IsWhiteSpace(c)) continue;

				if (CharacterSets.AtomText.IndexOf(c) >= 0)
				{
					// The start position is captured after the first character has already been
					// consumed.
					int pos = m_reader.Pos;
					string s = ReadDotAtom(c);
					return new MessageToken(MessageTokenType.DotAtom,pos,m_reader.Pos,s);
				}


				// The opening quote is not passed on, and ReadQuotedText discards the closing
				// quote, so the token text carries no quotes.
				if (c == '"')
				{
					int pos = m_reader.Pos;
					string s = ReadQuotedText();
					return new MessageToken(MessageTokenType.QuotedString,pos,m_reader.Pos,s);
				}

				if (c == '(')
				{
					int pos = m_reader.Pos;
					string s = ReadComment(c);
					return new MessageToken(MessageTokenType.Comment,pos,m_reader.Pos,s);
				}

				// Either bracket opens a spec, and ReadAddressSpec stops at either closing bracket
				// without checking that it matches.
				if (c == '<' ||
					c == '[')
				{
					int pos = m_reader.Pos;
					string s = ReadAddressSpec();
					return new MessageToken(MessageTokenType.AddressSpec,pos,m_reader.Pos,s);
				}

				// A delimiter is a single character, so its start and end positions are equal.
				if (c == ':') return new MessageToken(MessageTokenType.ColonDelimiter,m_reader.Pos,m_reader.Pos,":");

				if (c == ';') return new MessageToken(MessageTokenType.SemiColonDelimiter,m_reader.Pos,m_reader.Pos,";");

				if (c == ',') return new MessageToken(MessageTokenType.CommaDelimiter,m_reader.Pos,m_reader.Pos,",");

				if (c == '@') return new MessageToken(MessageTokenType.AtCharacter,m_reader.Pos,m_reader.Pos,"@");

			}

			return new MessageToken(MessageTokenType.Eof,m_reader.Pos,m_reader.Pos,null);
		}

		/// <summary>
		/// Stops at the first character that is not atom text, a dot or a backslash, and UnGets it
		/// so NextToken reads it next; for example, the comma after an atom becomes its own
		/// CommaDelimiter token.
		/// </summary>
		private string ReadDotAtom(char ch)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(ch);


			while (!m_reader.Eof())
			{
				if (m_reader.RemoveFoldingWhiteSpace()) continue;

				char c = m_reader.GetNext();

				if (CharacterSets.AtomText.IndexOf(c) >= 0 || c == '.')
				{
					builder.Append(c);
				}
				else if (c == '\\')
				{
					// An escaped character is kept only if it is in Text; otherwise it is dropped
					// along with the backslash.
					if (!m_reader.Eof())
					{
						c = m_reader.GetNext();

						if (CharacterSets.Text.IndexOf(c) >= 0)
						{
							builder.Append(c);
						}

					}
				}
				else
				{
					m_reader.UnGet();
					return builder.ToString();
				}
			}

			if (!m_reader.Eof())
			{
				m_reader.UnGet();
			}

			return builder.ToString();
		}

		private string ReadQuotedText()
		{
			StringBuilder builder = new StringBuilder();

			while (!m_reader.Eof())
			{
				if (m_reader.RemoveFoldingWhiteSpace()) continue;

				char c = m_reader.GetNext();

				if (CharacterSets.QuotedText.IndexOf(c) >= 0 || Char.IsWhiteSpace(c))
				{
					builder.Append(c);
				}
				else if (c == '\\')
				{
					if (!m_reader.Eof())
					{
						c = m_reader.GetNext();

						if (CharacterSets.Text.IndexOf(c) >= 0)
						{
							builder.Append(c);
						}

					}
				}
				else
				{
					// Any other character, normally the closing quote, ends the string and is
					// consumed, not put back.
					break;
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// The result keeps the parentheses, and nested comments recurse. Without a closing
		/// parenthesis it reads to end of input, and characters outside every case are dropped.
		/// </summary>
		private string ReadComment(char ch)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(ch);

			while (!m_reader.Eof())
			{
				if (m_reader.RemoveFoldingWhiteSpace()) continue;

				char c = m_reader.GetNext();

				if (CharacterSets.CommentText.IndexOf(c) >= 0)
				{
					builder.Append(c);
				}
				else if (c == '\\')
				{
					if (!m_reader.Eof())
					{
						c = m_reader.GetNext();

						if (CharacterSets.Text.IndexOf(c) >= 0)
						{
							builder.Append(c);
						}
					}
				}
				else if (c == '(')
				{
					builder.Append(ReadComment(c));
				}
				else if (c == ')')
				{
					builder.Append(c);
					break;
				}
			}

			return builder.ToString();
		}

		private string ReadAddressSpec()
		{
			StringBuilder builder = new StringBuilder();
			while (!m_reader.Eof())
			{
				if (m_reader.RemoveFoldingWhiteSpace()) continue;

				char c = m_reader.GetNext();

				if (CharacterSets.AtomText.IndexOf(c) >= 0 || c == '@' || c == '.')
				{
					builder.Append(c);
				}
				else if (c == '\\')
				{
					if (!m_reader.Eof())
					{
						c = m_reader.GetNext();

						if (CharacterSets.Text.IndexOf(c) >= 0)
						{
							builder.Append(c);
						}
					}
				}
				else if (c == '"')
				{
					// Quoted parts are wrapped in quotes again so the spec text keeps them.
					builder.Append("\"" + ReadQuotedText() + "\"");
				}
				else if (c == '>' || c == ']')
				{
					break;
				}
				else if (c == '(')
				{
					// Comments inside a spec are read only to skip past them; their text is
					// discarded.
					ReadComment(c);
				}
			}

			return builder.ToString();
		}
	}//end of class AddressLexer

}//end of namespace jallaTia.Net.Mail.Parsing
