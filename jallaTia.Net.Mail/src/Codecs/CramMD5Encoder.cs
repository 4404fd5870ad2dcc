/*
 * Both methods encode their input with Encoding.Default, hash it, and write each hash byte through
 * ToHex as two lower-case hex digits, so an MD5 result is always 32 characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace jallaTia.Net.Mail.Codecs
{
	/// <summary>
	/// Digests for CRAM-MD5 (RFC 2195) and APOP (RFC 1939) logins, as lower-case hex.
	/// </summary>
	public class CramMD5Encoder
	{
		public static string ComputeDigest(string password, string challenge)
		{
			// Concatenating with "" turns a null password or challenge into an empty string.
			HMACMD5 hmac = new HMACMD5(Encoding.Default.GetBytes("" + password));
			return ToHex(hmac.ComputeHash(Encoding.Default.GetBytes("" + challenge)));
		}

		public static string ComputeMD5Hash(string value)
		{
			return ToHex(MD5.Create().ComputeHash(Encoding.Default.GetBytes("" + value)));
		}

		private static string ToHex(byte[] hash)
		{
			StringBuilder sb = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
