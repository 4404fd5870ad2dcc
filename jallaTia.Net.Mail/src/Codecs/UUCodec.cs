/*
 * EncodeLine writes a length character, then four 6-bit characters for every three bytes, each
 * value plus 32, with zero written as a backquote; DecodeLine reads the count back and reverses
 * this.
 */
using System;
using System.IO;
using System.Text;

namespace jallaTia.Net.Mail.Codecs
{
	/// <summary>
	/// Unix-to-Unix encoding of one line of bytes and its decoding.
	/// </summary>
	public class UUCodec
	{
		public static string EncodeLine(byte[] data)
		{
			return EncodeLine(data, 0, data.Length);
		}

		public static string EncodeLine(byte[] data, int offset, int count)
		{
			StringBuilder sb = new StringBuilder();
			// The first character carries the byte count, so 45 bytes give 'M' (45 + 32).
			sb.Append(Char(count));
			for (int i = 0; i < count; i += 3)
			{
				int b0 = data[offset + i];
				// A last group shorter than three bytes is padded with zeros, and the count tells
				// the decoder where to stop.
				int b1 = i + 1 < count ? data[offset + i + 1] : 0;
				int b2 = i + 2 < count ? data[offset + i + 2] : 0;
				sb.Append(Char(b0 >> 2));
				sb.Append(Char(((b0 << 4) | (b1 >> 4)) & 63));
				sb.Append(Char(((b1 << 2) | (b2 >> 6)) & 63));
				sb.Append(Char(b2 & 63));
			}
			return sb.ToString();
		}

		private static char Char(int value)
		{
			return value == 0 ? '`' : (char)(value + 32);
		}

		/// <summary>
		/// Decodes one encoded line; the "begin" and "end" lines of a block give no bytes.
		/// </summary>
		public static byte[] DecodeLine(string line)
		{
			if (line == null || line.Length == 0 || line.StartsWith("begin ") || line.Trim() == "end")
				return new byte[0];

			// Masking with 63 makes a backquote (96) read as 0, the same as a space.
			int count = (line[0] - 32) & 63;
			MemoryStream output = new MemoryStream(count);
			// Each four characters give up to three bytes until count bytes are written;
			// characters past the end of the line read as 0 through Value.
			for (int i = 1; output.Length < count; i += 4)
			{
				int c0 = Value(line, i), c1 = Value(line, i + 1), c2 = Value(line, i + 2), c3 = Value(line, i + 3);
				output.WriteByte((byte)((c0 << 2) | (c1 >> 4)));
				if (output.Length < count)
					output.WriteByte((byte)((c1 << 4) | (c2 >> 2)));
				if (output.Length < count)
					output.WriteByte((byte)((c2 << 6) | c3));
			}
			return output.ToArray();
		}

		private static int Value(string line, int index)
		{
			return index < line.Length ? (line[index] - 32) & 63 : 0;
		}
	}
}
