using System;
using System.Text;

namespace jallaTia.Net.Mail.Parsing
{
	/// <summary>
	/// Character classes of RFC 2822 used by the address lexer and when names are quoted.
	/// </summary>
	internal class CharacterSets
	{
		private const string Alpha = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
		private const string Digit = "0123456789";

		/// <summary>atext: letters, digits and !#$%&amp;'*+-/=?^_`{|}~</summary>
		public static readonly string AtomText = Alpha + Digit + "!#$%&'*+-/=?^_`{|}~";

		/// <summary>text: US-ASCII 1-127 except CR and LF.</summary>
		public static readonly string Text = Range(1, 9) + Range(11, 12) + Range(14, 127);

		/// <summary>qtext: printable US-ASCII except the quote and the backslash.</summary>
		public static readonly string QuotedText = Range(33, 33) + Range(35, 91) + Range(93, 126);

		/// <summary>ctext with the white space a comment holds: printable except ( ) and backslash.</summary>
		public static readonly string CommentText = " \t" + Range(33, 39) + Range(42, 91) + Range(93, 126);

		/// <summary>What a display name may hold once quoted: printable US-ASCII and space.</summary>
		public static readonly string AddressNameText = Range(32, 126);

		private static string Range(int from, int to)
		{
			StringBuilder sb = new StringBuilder();
			for (int c = from; c <= to; c++)
				sb.Append((char)c);
			return sb.ToString();
		}

		/// <summary>
		/// True when value holds a character that is not in validChars.
		/// </summary>
		public static bool HasInvalidChars(string value, string validChars)
		{
			foreach (char c in "" + value)
				if (validChars.IndexOf(c) < 0)
					return true;
			return false;
		}

		/// <summary>
		/// Puts a backslash before every character of value found in specialChars.
		/// </summary>
		public static string MakeQuotedPair(string value, string specialChars)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in "" + value)
			{
				if (specialChars.IndexOf(c) >= 0)
					sb.Append('\\');
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Removes every character of value found in invalidChars.
		/// </summary>
		public static string RemoveInvalidChars(string value, string invalidChars)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in "" + value)
				if (invalidChars.IndexOf(c) < 0)
					sb.Append(c);
			return sb.ToString();
		}
	}
}
