using System;
using System.IO;
using System.Text;

namespace jallaTia.Net.Mail.Codecs
{
	/// <summary>
	/// Quoted-printable (RFC 2045) encoding of text lines and decoding back to bytes.
	/// </summary>
	public class QPCodec
	{
		public static string Encode(string text, Encoding encoding)
		{
			return Encode(text, encoding, 76, "");
		}

		/// <summary>
		/// Encodes text in the given charset. Lines longer than maxLineLength (0: no limit) get
		/// soft breaks; characters in encodeAlso are encoded even where they could stay literal.
		/// </summary>
		public static string Encode(string text, Encoding encoding, int maxLineLength, string encodeAlso)
		{
			byte[] bytes = encoding.GetBytes("" + text);
			encodeAlso = "" + encodeAlso;
			StringBuilder sb = new StringBuilder(bytes.Length * 2);
			int lineLength = 0;
			for (int i = 0; i < bytes.Length; i++)
			{
				byte b = bytes[i];
				string token;
				bool literal = encodeAlso.IndexOf((char)b) < 0 &&
					((b >= 33 && b <= 126 && b != '=') || ((b == ' ' || b == '\t') && i < bytes.Length - 1));
				token = literal ? ((char)b).ToString() : "=" + b.ToString("X2");
				if (maxLineLength > 0 && lineLength + token.Length > maxLineLength - 1)
				{
					sb.Append("=\r\n");
					lineLength = 0;
				}
				sb.Append(token);
				lineLength += token.Length;
			}
			return sb.ToString();
		}

		/// <summary>
		/// Decodes "=XX" sequences to bytes; other characters are taken in the given charset.
		/// </summary>
		internal static byte[] Decode(string text, Encoding encoding)
		{
			MemoryStream output = new MemoryStream();
			StringBuilder literal = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '=' && i + 2 < text.Length && IsHex(text[i + 1]) && IsHex(text[i + 2]))
				{
					Write(output, literal, encoding);
					output.WriteByte(Convert.ToByte(text.Substring(i + 1, 2), 16));
					i += 2;
				}
				else if (text[i] == '=' && i == text.Length - 1)
				{
					// soft line break
				}
				else
					literal.Append(text[i]);
			}
			Write(output, literal, encoding);
			return output.ToArray();
		}

		private static void Write(Stream output, StringBuilder literal, Encoding encoding)
		{
			if (literal.Length > 0)
			{
				byte[] b = encoding.GetBytes(literal.ToString());
				output.Write(b, 0, b.Length);
				literal.Length = 0;
			}
		}

		private static bool IsHex(char c)
		{
			return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
		}
	}
}
