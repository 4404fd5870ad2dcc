using System;
using System.IO;
using System.Text;

namespace jallaTia.Net.Mail.Codecs
{
	/// <summary>
	/// Takes the lines of an encoded body one by one and writes the decoded bytes to a stream.
	/// Text that is not transfer-encoded is written in the given charset with its line ends.
	/// </summary>
	public class StreamDecoder
	{
		private Stream m_output;
		private Encoding m_encoding;
		private MimeEncoding m_mimeEncoding;
		private StringBuilder m_pending = new StringBuilder();

		public StreamDecoder(Stream output, Encoding encoding, MimeEncoding mimeEncoding)
		{
			m_output = output;
			m_encoding = encoding;
			m_mimeEncoding = mimeEncoding;
		}

		public void Reset()
		{
			m_pending.Length = 0;
		}

		public void Post(string line, string lineEnd)
		{
			byte[] bytes;
			switch (m_mimeEncoding)
			{
				case MimeEncoding.Base64:
					foreach (char c in line)
						if (char.IsLetterOrDigit(c) && c < 128 || c == '+' || c == '/' || c == '=')
							m_pending.Append(c);
					// Whole groups of four characters are decoded now, the rest waits for the next line.
					int whole = m_pending.Length - m_pending.Length % 4;
					if (whole == 0)
						return;
					bytes = FromBase64(m_pending.ToString(0, whole));
					m_pending.Remove(0, whole);
					break;
				case MimeEncoding.QuotedPrintable:
					string trimmed = line.TrimEnd(' ', '\t');
					if (trimmed.EndsWith("="))
						bytes = QPCodec.Decode(trimmed.Substring(0, trimmed.Length - 1), m_encoding);
					else
						bytes = QPCodec.Decode(trimmed + lineEnd, m_encoding);
					break;
				case MimeEncoding.XUUEncode:
					bytes = UUCodec.DecodeLine(line);
					break;
				default:
					bytes = m_encoding.GetBytes(line + lineEnd);
					break;
			}
			m_output.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Decodes what is left of an incomplete base64 group at the end of the body.
		/// </summary>
		public void PostFinalBlock()
		{
			if (m_mimeEncoding == MimeEncoding.Base64 && m_pending.Length > 0)
			{
				string rest = m_pending.ToString().TrimEnd('=');
				if (rest.Length % 4 != 1)
				{
					byte[] bytes = FromBase64(rest.PadRight(rest.Length + (4 - rest.Length % 4) % 4, '='));
					m_output.Write(bytes, 0, bytes.Length);
				}
				m_pending.Length = 0;
			}
		}

		public void Flush()
		{
			m_output.Flush();
		}

		private static byte[] FromBase64(string text)
		{
			try
			{
				return Convert.FromBase64String(text);
			}
			catch (FormatException)
			{
				return new byte[0];
			}
		}
	}
}
