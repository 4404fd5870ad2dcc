/*
 * Builds, signs, verifies and saves an XML license made of one "lic" element with serial, date,
 * person, company, email and maxusers attributes. Create adds that element with empty attributes
 * so the property setters can fill it. SignLicense then wraps the document in a DataObject whose
 * Id matches the reference uri and keeps the resulting signature element for SaveLicense or
 * WriteLicenseStream. CheckLicense loads the file at LicenseLocation and takes the RSA key either
 * from the license itself or from an SNK file or embedded resource. On success it replaces the
 * document with the signed "lic" content. The _isOK flag decides whether properties use the XML or
 * fall back to the protected fields.
 */
using RenmeVio.Licensing.SNKReader;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
namespace RenmeVio.Licensing
{
	/// <summary>
	/// License file class
	/// </summary>
	public class LicFile
	{
		#region Properties

		/// <summary>
		/// uri and id must stay paired: the reference Uri "#X" points at the DataObject whose Id is
		/// "X", and SetUri updates both.
		/// </summary>
		protected string uri = "#EPLicense";
		protected string id = "EPLicense";
		/// <summary>
		/// Holds the bare license before signing and, after a successful CheckLicense, the
		/// unwrapped license content.
		/// </summary>
		XmlDocument _xmlDoc;
		string _licloc;
		/// <summary>
		/// This property indicates wether the license is signed or no
		/// </summary>
		public bool IsSigned
		{
			get { return _isSigned;}
			set { _isSigned = value;}
		}

		bool _isSigned = false;
		
		/// <summary>
		/// Fallback values returned by the getters while _isOK is false; nothing in this class
		/// writes them.
		/// </summary>
		protected int _maxUsers = 1;
		protected string _person = string.Empty;
		protected string _company = string.Empty;
		protected string _email = string.Empty;

		// Flag to indicate wether this license is valid or not, this flag is 
		//set initially in the Create method, later in the checkLicense method
		public bool _isOK;

		/// <summary>
		/// The Person Name property 
		/// </summary>
		public string Person
		{
			get
			{
		      // Reads the attribute from the root "lic" element; if that element or attribute is
		      // missing, the indexer yields null and the access throws.
		      if (_isOK)return((_xmlDoc["lic"]).Attributes["person"]).Value;
				else return _person;
			}
			set
			{
				// The setter does nothing until Create or a successful CheckLicense has set _isOK.
				if (_isOK)((_xmlDoc["lic"]).Attributes["person"]).Value = value;
			}		
		}

		/// <summary>
		/// The Company property
		/// </summary>
		public string Company
		{
			get
			{
		        if (_isOK)
					return((_xmlDoc["lic"]).Attributes["company"]).Value;
				else
					return _company;
			}
			set
			{
				if (_isOK)
					((_xmlDoc["lic"]).Attributes["company"]).Value = value;
			}		
		}

		/// <summary>
		/// The Email  property 
		/// </summary>
		public string Email
		{
			get
			{
		        if (_isOK)
					return((_xmlDoc["lic"]).Attributes["email"]).Value;
				else
					return _email;
			}
			set
			{
				if (_isOK)
					((_xmlDoc["lic"]).Attributes["email"]).Value = value;
			}		
		}

		/// <summary>
		/// The MaxUsers property 
		/// </summary>
		public string MaxUsers
		{
			get
			{
		        // The user count is stored as attribute text, and the fallback formats the default
		        // of 1.
		        if (_isOK)
					return((_xmlDoc["lic"]).Attributes["maxusers"]).Value;
				else
					return _maxUsers.ToString();
			}
			set
			{
				if (_isOK)
					((_xmlDoc["lic"]).Attributes["maxusers"]).Value = value;
			}		
		}

		/// <summary>
		/// The Serial number
		/// </summary>
		public string Serial
		{
			get
			{
		        if (_isOK)
					return((_xmlDoc["lic"]).Attributes["serial"]).Value;
				// There is no fallback field for the serial, so an empty string is returned before
				// the license is ready.
				return "";
			}
			set
			{
				if (_isOK)
					((_xmlDoc["lic"]).Attributes["serial"]).Value = value;
			}	
		}
	
		/// <summary>
		/// Used only as the InstallationDate fallback; it stays default(DateTime) unless a derived
		/// class sets it.
		/// </summary>
		protected DateTime _expirationDate;

		/// <summary>
		/// The Installation date
		/// </summary>
		public DateTime InstallationDate
		{
			get
			{
				if(_isOK)
				{ 
					string installDate = ((_xmlDoc["lic"]).Attributes["date"]).Value;
					// Parses by fixed positions: the year from characters 0-3, the month from 5-6
					// and the day from the last two, so a ten-character "yyyy/MM/dd" value gives
					// its day from positions 8-9.
					return new DateTime(Int32.Parse(installDate.Substring(0,4)),Int32.Parse(installDate.Substring(5,2)),Int32.Parse(installDate.Substring(installDate.Length-2,2)));
				}
				else
					return _expirationDate;
			}
			set
			{
                if (_isOK)
					((_xmlDoc["lic"]).Attributes["date"]).Value = value.ToString("yyyy/MM/dd");
			}	
		}

	
		/// <summary>
		/// The License Location(server-side only)
		/// </summary>  
		public string LicenseLocation
		{
			get{return _licloc;}
			set{_licloc = value;}
		}
     

		/// <summary>
		/// Helper variable to set the signature used
		/// </summary>
		XmlElement xmlSignature;
     
		/// <summary>
		/// XML of the license after the check is done(server-side only)
		/// </summary>
		public string InnerXML
		{
			// Throws if neither SignLicense nor a successful CheckLicense has set xmlSignature.
			get{return xmlSignature.OuterXml;}
		}
		#endregion

		/// <summary>
		/// Created by ResetSnk from SNK bytes; its RSA key supplies the parameters for signing and
		/// for non-trial verification.
		/// </summary>
		protected Signer _signer;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public LicFile()
		{
            		// Create an XmlDocument object.
			_xmlDoc = new XmlDocument();
			_isOK = false;
		}

		/// <summary>
		/// Creates the license element with empty attributes
		/// </summary>
		public void Create()
		{
			// Create a new element node.
			XmlNode newElem = _xmlDoc.CreateElement("lic");
			// An XmlDocument allows one root element, so calling Create twice on one instance
			// throws.
			XmlNode objEle = _xmlDoc.AppendChild(newElem);
			XmlAttribute newAttr = _xmlDoc.CreateAttribute("serial");
			objEle.Attributes.Append(newAttr);
			newAttr  = _xmlDoc.CreateAttribute("date");
			objEle.Attributes.Append(newAttr);
			newAttr  = _xmlDoc.CreateAttribute("person");
			objEle.Attributes.Append(newAttr);
			newAttr  = _xmlDoc.CreateAttribute("company");
			objEle.Attributes.Append(newAttr);
			newAttr  = _xmlDoc.CreateAttribute("email");
			objEle.Attributes.Append(newAttr);
			newAttr  = _xmlDoc.CreateAttribute("maxusers");
			objEle.Attributes.Append(newAttr);
			_isOK = true;
		}

		/// <summary>
		/// check the installed license
		/// </summary>
		public bool CheckLicense(string snkPath)
		{

            
            try
            {
                throw new Exception("test");
            }
            catch
            {
            }
            
			bool returnVal = false;
			// Load discards any earlier content, and LicenseLocation must already be set.
			_xmlDoc.Load(LicenseLocation);

			// getting the RSAKeyValue
			XmlNodeList KeyValueList = _xmlDoc.GetElementsByTagName("RSAKeyValue");
			XmlNode KeyValue = KeyValueList.Item(0);
			// The first RSAKeyValue in the file is kept as XML for the InitialTrial path below.
			string tempKey = KeyValue.OuterXml;

			// Remove the KeyInfo
			XmlNodeList KeyInfoList = _xmlDoc.GetElementsByTagName("KeyInfo");
			XmlNode KeyInfo = KeyInfoList.Item(0);
			XmlNode parent = KeyInfo.ParentNode;
			// The loaded KeyInfo is removed from the Signature so that the key used for
			// verification is the one assigned to signedXml below.
			parent.RemoveChild(KeyInfo);

            XmlNodeList tmp = _xmlDoc.GetElementsByTagName("lic");
            XmlNode licNode = tmp.Item(0);
            // The serial decides which key source is used below.
            string licenseSerial = licNode.Attributes["serial"].Value;

            RSACryptoServiceProvider rsaFromSnk;
			SignedXml signedXml;
		
            
			/*
			* If license doesn't contain "maxusers" attribute, it is considered to be license for versions before we started
			* including maxusers attribute into the licence
			*/
			if (licNode.Attributes["maxusers"] == null)
				return false;
            
            // InitialTrial licenses are verified with the key carried in the file; every other
            // type uses the public key from an SNK.
            if (SerialNo.GetSerialType(licenseSerial) == SerialTypeEnum.InitialTrial)
            {
                CspParameters cp = new CspParameters();
                cp.Flags = CspProviderFlags.UseMachineKeyStore;
                rsaFromSnk = new RSACryptoServiceProvider(cp);
                rsaFromSnk.FromXmlString(tempKey);
                // This static flag affects every RSACryptoServiceProvider created later in the
                // process.
                RSACryptoServiceProvider.UseMachineKeyStore = true;
            }
            else
            {

                // getting the public key from the key file
                byte[] snkbuf = null;
                // A null snkPath means the embedded public.snk resource of the runtime type is
                // read.
                if (snkPath == null)
                    snkbuf = GetFileBytes();
                else
                    snkbuf = GetFileBytes(snkPath);

                if (snkbuf == null || snkbuf.Length < 1)
                    throw new LicenseViolationException("Failed to read the open key");
                ResetSnk(ref snkbuf);

                CspParameters cp = new CspParameters();
                cp.Flags = CspProviderFlags.UseMachineKeyStore;
                rsaFromSnk = new RSACryptoServiceProvider(1024, cp);

                // Only public parameters are exported (false), so verification needs no private
                // key.
                RSAParameters RSAParams = _signer.RSA.ExportParameters(false);
                rsaFromSnk.ImportParameters(RSAParams);

                RSACryptoServiceProvider.UseMachineKeyStore = true;
			}
			
            signedXml = new SignedXml();

			// The document element is expected to be the Signature element that SaveLicense
			// writes.
			signedXml.LoadXml((XmlElement)_xmlDoc.DocumentElement);
			KeyInfo keyInfo = new KeyInfo();
			keyInfo.AddClause(new RSAKeyValue(rsaFromSnk));
			signedXml.KeyInfo = keyInfo;

			AsymmetricAlgorithm signingKey;
			if(signedXml.CheckSignatureReturningKey(out signingKey))
			{
				_isOK = true;
				// The first DataObject holds the signed "lic" nodes, and its inner XML becomes the
				// document so that the properties read the license attributes directly.
				_xmlDoc.InnerXml= ((DataObject)signedXml.Signature.ObjectList[0]).GetXml().InnerXml;
				
				// Kept for InnerXML and for saving the verified license again.
				xmlSignature = signedXml.Signature.GetXml();
				returnVal = true;
			}
			else
				returnVal = false;
			
			return returnVal;



		}

		/// <summary>
		/// sign the installed license
		/// </summary>
		public bool SignLicense(bool Is7DayTrial, string privateKeyPath)
		{
			SignedXml signedXml = new SignedXml();
			RSACryptoServiceProvider rsaFromSnk;

			// Non-trial signing reads a private-key SNK and returns false without signing if the
			// file is missing or empty.
			if (!Is7DayTrial)
			{
				byte[] snkbuf = GetFileBytes(privateKeyPath);
				if (snkbuf == null || snkbuf.Length < 1)
					return false;

				ResetSnk(ref snkbuf);

				rsaFromSnk = new RSACryptoServiceProvider(1024);
				// true exports the private parameters, which ComputeSignature needs.
				RSAParameters RSAParams = _signer.RSA.ExportParameters(true);
				rsaFromSnk.ImportParameters(RSAParams);
				RSACryptoServiceProvider.UseMachineKeyStore = true;

			}
			else
			{
				CspParameters cp = new CspParameters();
				cp.Flags = CspProviderFlags.UseMachineKeyStore;
				// The trial path signs with a newly generated key, and KeyInfo below carries its
				// public half; this matches how CheckLicense verifies InitialTrial serials with
				// the key in the file.
				rsaFromSnk = new RSACryptoServiceProvider(cp);
			}

			signedXml.SigningKey = rsaFromSnk;
		

			DataObject obj0 = new DataObject();
			// The document's child nodes, the "lic" element, become the signed object; its Id must
			// equal the reference uri without "#".
			obj0.Data = _xmlDoc.ChildNodes;
			obj0.Id = this.id;
			signedXml.AddObject(obj0);

			Reference reference = new Reference();
			reference.Uri = uri;
			signedXml.AddReference(reference);

			KeyInfo keyInfo = new KeyInfo();
			keyInfo.AddClause(new RSAKeyValue(rsaFromSnk));
			signedXml.KeyInfo = keyInfo;

			signedXml.ComputeSignature();
			xmlSignature = signedXml.GetXml ();

			// IsSigned gates SaveLicense, which refuses to write an unsigned license.
			IsSigned = true;
			return true;
		}

		public void ResetSnk(ref byte[] snkbuf)
		{			
			_signer = new Signer(snkbuf);
		}

		public byte[] GetFileBytes(string fname)
		{
			
			try
			{
				if (!File.Exists(fname))
					return null;
				
				FileStream objfs=new FileStream(fname,FileMode.Open,FileAccess.Read);
				BinaryReader obj=new BinaryReader(objfs);		
				// The file length is narrowed with Convert.ToInt32, which throws for files larger
				// than int.MaxValue bytes.
				byte[] buf= obj.ReadBytes(Convert.ToInt32(objfs.Length));
				objfs.Close();
				obj.Close();
				return buf;
			}
			finally
			{

			}
		}

		/// <summary>
		/// Virtual so that a derived class can supply a different public key.
		/// </summary>
		public virtual byte[] GetFileBytes()
		{
			BinaryReader objfs;
			byte[] buf = null;
			try
			{

				// The resource name uses the runtime type's namespace and assembly, so a derived
				// class looks for "<its namespace>.public.snk"; a missing resource gives a null
				// stream and the read throws.
				Stream manifestResourceStream = this.GetType().Assembly.GetManifestResourceStream(string.Format("{0}.public.snk", this.GetType().Namespace));
				objfs = new BinaryReader(manifestResourceStream);
				buf = objfs.ReadBytes(Convert.ToInt32(manifestResourceStream.Length));
				objfs.Close();
				return buf;
			}
			finally
			{

			}
		}


		/// <summary>
		/// Write the License object into stream
		/// </summary>
		/// <param name="m">the stream</param>
		public void WriteLicenseStream(Stream m)
		{
			
			XmlTextWriter sw = new XmlTextWriter(m,new ASCIIEncoding());
			xmlSignature.WriteTo(sw);
			// The writer is flushed but not closed, so the stream remains open and owned by the
			// caller.
			sw.Flush();
		}

		/// <summary>
		///  Write the License object into xml file
		/// </summary>
		public bool SaveLicense()
		{
			string sLicenseLocation = LicenseLocation;
            if (IsSigned)
			{
				try
				{
					// Writes UTF-8 without a byte-order mark and overwrites any existing file; any
					// write failure is reported as false.
					XmlTextWriter sw = new XmlTextWriter(sLicenseLocation,new UTF8Encoding(false));
					xmlSignature.WriteTo(sw);
					sw.Close();
	
					return true;
				}
				catch(Exception)
				{
					return false;
				}
			}
			else
				return false;
		}

		public void SetUri(string uri)
		{
			// This must be called before SignLicense to affect the signature.
			this.uri = "#"+uri;
			id = uri;
		}
	}
}
