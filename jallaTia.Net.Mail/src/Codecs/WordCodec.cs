using System;
using System.Text;
using System.Text.RegularExpressions;
using jallaTia.Net.Mail.Utils;

namespace jallaTia.Net.Mail.Codecs
{
	/// <summary>
	/// Encoded words of header text (RFC 2047): "=?charset?B|Q?text?=".
	/// </summary>
	public class WordCodec
	{
		private static readonly Regex EncodedWord = new Regex(@"=\?(?<charset>[^?*]+)(\*[^?]*)?\?(?<enc>[BbQq])\?(?<text>[^?]*)\?=");

		/// <summary>
		/// Characters kept out of a "Q" word: those that end it or have a meaning in a header.
		/// </summary>
		private const string QSpecials = "?_= \t\"(),.:;<>@[\\]";

		public static string DecodeLine(string line)
		{
			string charset = null;
			return DecodeLine(line, ref charset);
		}

		/// <summary>
		/// Decodes the encoded words of line; charset is set to the charset they declare and is
		/// left as it was when the line holds none. White space between two encoded words goes.
		/// </summary>
		public static string DecodeLine(string line, ref string charset)
		{
			if (line == null || line.IndexOf("=?") < 0)
				return line;

			StringBuilder sb = new StringBuilder();
			int last = 0;
			bool lastWasWord = false;
			for (Match m = EncodedWord.Match(line); m.Success; m = m.NextMatch())
			{
				string between = line.Substring(last, m.Index - last);
				if (!(lastWasWord && between.Trim().Length == 0))
					sb.Append(between);

				string wordCharset = m.Groups["charset"].Value;
				Encoding encoding = MailUtils.GetEncoding(wordCharset);
				string text = m.Groups["text"].Value;
				try
				{
					if (m.Groups["enc"].Value.ToUpper(MailUtils.EnglishCulture) == "B")
						sb.Append(encoding.GetString(Convert.FromBase64String(text)));
					else
						sb.Append(encoding.GetString(QPCodec.Decode(text.Replace('_', ' '), encoding)));
					charset = wordCharset;
				}
				catch (FormatException)
				{
					sb.Append(m.Value);
				}
				last = m.Index + m.Length;
				lastWasWord = true;
			}
			sb.Append(line.Substring(last));
			return sb.ToString();
		}

		/// <summary>
		/// Writes line as encoded words in charset (empty: the system default) with the "B"
		/// (Base64) or "Q" (QuotedPrintable) encoding; any other encoding leaves it as it is.
		/// With onlyIfNeeded, a line of printable US-ASCII stays as it is. Long text is cut into
		/// words of at most 75 characters, separated by a space where the header may be folded.
		/// </summary>
		public static string EncodeLine(string line, MimeEncoding encoding, string charset, bool onlyIfNeeded)
		{
			if (("" + line).Length == 0 || (encoding != MimeEncoding.Base64 && encoding != MimeEncoding.QuotedPrintable))
				return line;
			if (onlyIfNeeded && !Regex.IsMatch(line, "[^\\x20-\\x7E]"))
				return line;

			Encoding textEncoding = MailUtils.GetEncoding(charset);
			if (("" + charset).Trim().Length == 0)
				charset = textEncoding.BodyName;

			StringBuilder sb = new StringBuilder();
			string chunk = "";
			string word = null;
			for (int i = 0; i < line.Length; i++)
			{
				// A surrogate pair stays in one word.
				int length = char.IsHighSurrogate(line[i]) && i + 1 < line.Length ? 2 : 1;
				string next = chunk + line.Substring(i, length);
				string nextWord = Word(next, encoding, charset, textEncoding);
				if (word != null && nextWord.Length > 75)
				{
					sb.Append(sb.Length > 0 ? " " : "").Append(word);
					next = line.Substring(i, length);
					nextWord = Word(next, encoding, charset, textEncoding);
				}
				chunk = next;
				word = nextWord;
				i += length - 1;
			}
			sb.Append(sb.Length > 0 ? " " : "").Append(word);
			return sb.ToString();
		}

		private static string Word(string text, MimeEncoding encoding, string charset, Encoding textEncoding)
		{
			if (encoding == MimeEncoding.Base64)
				return string.Format("=?{0}?B?{1}?=", charset, Convert.ToBase64String(textEncoding.GetBytes(text)));
			return string.Format("=?{0}?Q?{1}?=", charset, QPCodec.Encode(text, textEncoding, 0, QSpecials));
		}
	}
}
