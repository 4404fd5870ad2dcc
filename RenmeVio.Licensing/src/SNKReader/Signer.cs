using System;
using System.Security.Cryptography;

namespace RenmeVio.Licensing.SNKReader
{
	/// <summary>
	/// Reads the RSA key of a strong-name key blob: a key pair (.snk), or a public key
	/// that starts with the 12-byte strong-name header before its CAPI blob.
	/// </summary>
	public class Signer
	{
		RSACryptoServiceProvider _rsa = new RSACryptoServiceProvider();

		public Signer(byte[] snk)
		{
			int offset = (snk[0] == 0x06 || snk[0] == 0x07) ? 0 : 12;
			byte[] blob = new byte[snk.Length - offset];
			Array.Copy(snk, offset, blob, 0, blob.Length);
			_rsa.ImportCspBlob(blob);
		}

		public RSACryptoServiceProvider RSA
		{
			get { return _rsa; }
		}
	}
}
