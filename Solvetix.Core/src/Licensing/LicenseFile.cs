/*
 * Verifies an enveloping XML signature over a license document and then exposes the attributes of
 * its lic element. Check must run first: it loads the file, verifies it and swaps the loaded
 * document for the signed payload. Until a check succeeds, GetProperty returns an empty string.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace Solvetix.Core.Licensing
{
	/// <summary>
	/// Licensing information
	/// </summary>
	public class LicenseFile
	{
		protected XmlDocument _xmlDoc = new XmlDocument();
		protected bool _isOK = false;
		private XmlElement _xmlSignature = null;
		private string _LicenseLocation = String.Empty;
		public string LicenseLocation
		{
			get { return _LicenseLocation;}
			set { _LicenseLocation = value;}
		}

		public bool Check()
		{
			SignedXml signedXml = new SignedXml();

			_xmlDoc.XmlResolver = null;
			_xmlDoc.Load(LicenseLocation);
			XmlNodeList nodeList = _xmlDoc.GetElementsByTagName("RSAKeyValue");
			XmlElement x = nodeList[0] as XmlElement;
			string rsaXml = x.OuterXml;

			nodeList = _xmlDoc.GetElementsByTagName("KeyInfo");
			XmlElement keyInfo = nodeList[0] as XmlElement;
			XmlElement keyInfoParent = keyInfo.ParentNode as XmlElement;
			// The KeyInfo element is detached before the signature is loaded, and the key read
			// from RSAKeyValue above is supplied in its place.
			keyInfoParent.RemoveChild(keyInfo);

			CspParameters csp = new CspParameters();
			csp.Flags = CspProviderFlags.UseMachineKeyStore;

			RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider(csp);
			rsaKey.FromXmlString(rsaXml);

			KeyInfo ki = new KeyInfo();
			ki.AddClause(new RSAKeyValue(rsaKey));
			signedXml.KeyInfo = ki;

			signedXml.LoadXml(_xmlDoc.DocumentElement);

			AsymmetricAlgorithm signingKey = null;
			bool result = signedXml.CheckSignatureReturningKey(out signingKey);
			if (result)
			{
				_isOK = true;
				// The document becomes the content of the first signed Object element, so its root
				// is the lic element that GetProperty reads.
				_xmlDoc.InnerXml = (signedXml.Signature.ObjectList[0] as DataObject).GetXml().InnerXml;

				_xmlSignature = signedXml.Signature.GetXml();
				return true;
			}
			else
				return false;
		}

		public string GetProperty (string name)
		{
			if (_isOK)
				return _xmlDoc["lic"].Attributes[name].Value;
			else
				return string.Empty;
		}
	}
}
