using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace jallaTia.Net.Mail.Utils
{
	/// <summary>
	/// Helpers shared by the parts, headers and protocol classes.
	/// </summary>
	public class MailUtils
	{
		/// <summary>
		/// Fixed culture for case conversions and comparisons of protocol text.
		/// </summary>
		public static readonly CultureInfo EnglishCulture = new CultureInfo("en-US");

		/// <summary>
		/// Encoding for a MIME charset name; an empty or unknown name gives the system default.
		/// The encodings write no byte-order mark, which has no place in a message.
		/// </summary>
		public static Encoding GetEncoding(string charset)
		{
			Encoding encoding = Encoding.Default;
			if (("" + charset).Trim().Length > 0)
			{
				try
				{
					encoding = Encoding.GetEncoding(charset.Trim().Trim('"'));
				}
				catch (ArgumentException)
				{
				}
			}
			if (encoding is UTF8Encoding)
				return new UTF8Encoding(false);
			return encoding;
		}

		/// <summary>
		/// MimeEncoding for a Content-Transfer-Encoding header value.
		/// </summary>
		public static MimeEncoding GetMimeEncoding(string contentTransferEncoding)
		{
			switch (("" + contentTransferEncoding).Trim().ToLower(EnglishCulture))
			{
				case "base64": return MimeEncoding.Base64;
				case "quoted-printable": return MimeEncoding.QuotedPrintable;
				case "7bit": return MimeEncoding.Bit7;
				case "8bit": return MimeEncoding.Bit8;
				case "x-uuencode":
				case "uuencode": return MimeEncoding.XUUEncode;
				default: return MimeEncoding.None;
			}
		}

		/// <summary>
		/// Copies source from its current position to its end into destination.
		/// </summary>
		public static void CopyStream(Stream source, Stream destination)
		{
			CopyStream(source, destination, true);
		}

		/// <summary>
		/// Copies source from its current position to its end; flushDestination flushes the
		/// destination afterwards.
		/// </summary>
		public static void CopyStream(Stream source, Stream destination, bool flushDestination)
		{
			CopyStream(source, destination, -1);
			if (flushDestination)
				destination.Flush();
		}

		/// <summary>
		/// Copies at most count bytes (all when count is negative) from source to destination.
		/// </summary>
		public static void CopyStream(Stream source, Stream destination, int count)
		{
			byte[] buffer = new byte[8192];
			int read;
			while (count != 0 && (read = source.Read(buffer, 0, count > 0 ? Math.Min(count, buffer.Length) : buffer.Length)) > 0)
			{
				destination.Write(buffer, 0, read);
				if (count > 0)
					count -= read;
			}
		}

		public static void HtmlEncode(string value, TextWriter output)
		{
			System.Net.WebUtility.HtmlEncode(value, output);
		}

		/// <summary>
		/// Regular expression that matches value in any letter case, e.g. "Id" gives "[iI][dD]".
		/// </summary>
		public static string RegexCIPattern(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in "" + value)
			{
				char lower = char.ToLower(c, EnglishCulture), upper = char.ToUpper(c, EnglishCulture);
				if (lower != upper)
					sb.Append('[').Append(lower).Append(upper).Append(']');
				else
					sb.Append(Regex.Escape(c.ToString()));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Parses an RFC 2822 date such as "Tue, 1 Jul 2003 10:52:37 +0200 (CEST)".
		/// </summary>
		public static DateTime ParseMimeDateTime(string value)
		{
			string date = Regex.Replace("" + value, @"\([^)]*\)", "").Trim();
			// The day name is optional and adds nothing to the date.
			date = Regex.Replace(date, @"^[A-Za-z]+,\s*", "");
			date = Regex.Replace(date, @"\s+(UT|UTC|GMT|Z)$", " +0000");
			Match zone = Regex.Match(date, @"\s([+-])(\d\d)(\d\d)$");
			if (zone.Success)
				date = date.Substring(0, zone.Index) + " " + zone.Groups[1].Value + zone.Groups[2].Value + ":" + zone.Groups[3].Value;
			return DateTime.Parse(date, CultureInfo.InvariantCulture);
		}
	}
}
