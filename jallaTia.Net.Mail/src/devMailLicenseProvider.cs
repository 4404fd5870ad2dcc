using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Globalization;
using jallaTia.Net.Mail;
using jallaTia.Net.Mail.Utils;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// Summary description for devMailLicenseProvider.
	/// </summary>
	internal class DevMailLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Class to store the current license data.
		/// </summary>
		internal class devMailLicense : License
		{
			private DevMailLicenseProvider FOwner;
			private string FKey;
			internal bool LicenseValid = true;

			private DevMailAuthorization dma ;

			private bool FDemoMode;
			private int FLicenceMode;
			private string FMachineCode ;

			/// <summary>
			/// Assigns the license data and checks the license.
			/// </summary>
			/// <param name="AnOwner">The license provider that is calling this method.</param>
			/// <param name="Key">The license key to verify.</param>
			public devMailLicense(DevMailLicenseProvider AnOwner, string Key)
			{
				FOwner = AnOwner;
				FKey = Key;
				dma = new DevMailAuthorization() ;

				FMachineCode = dma.GetMachineCode() ;

				// True only when the key decoded. Mode, machine and expiry are checked in
				// IsKeyValid, not here.
				LicenseValid = dma.SetLicense(Key) ;
				
				FDemoMode = false;
				// Only ltFree counts as demo mode; ltDemo does not set it.
				if (dma.LicenseMode == DevMailAuthorization.LicenceType.ltFree) { FDemoMode = true; };
	
				FLicenceMode = (int)dma.LicenseMode;
			}

			/// <summary>
			/// Releases any unmanaged resources (e.g. database connections) associated to the license.
			/// </summary>
			public override void Dispose()
			{
				// nothing to do here for this license
			}

			/// <summary>
			/// Returns the stored license key.
			/// </summary>
			public override string LicenseKey
			{
				get
				{
					return FKey;
				}
			}

			/// <summary>
			/// Return the Machine Code Installed on This License
			/// </summary>
			public string MachineCode
			{
				get
				{
					return FMachineCode ;
				}
			}

			public bool DemoMode
			{
				get
				{
					return FDemoMode ;
				}
			}

			internal int LicenceMode
			{
				get
				{
					return FLicenceMode ;
				}
			}

			/// <summary>
			/// Not an override, so only calls through a devMailLicense reference reach it.
			/// </summary>
			public string ToString()
			{
				return string.Format("devMailLicense (DemoMode: {0}, MachineCode: {1}, KeyValid: {2})", 
					this.FDemoMode, this.FMachineCode, this.LicenseValid) ;
			}
		}

		/// <summary>
		/// Restricts deserialized license data to plain data types.
		/// </summary>
		private class LicenseDataBinder : SerializationBinder
		{
			/// <summary>
			/// Type names allowed while deserializing license data. Any other name throws
			/// SerializationException, which SetLicense and ExtractLicenseKeyFromReource turn into
			/// false or null. Returning null keeps the formatter's default type resolution.
			/// </summary>
			private static readonly string[] AllowedTypes = new string[] {
				"System.String", "System.Int32", "System.DateTime", "System.Byte[]", "System.Object[]",
				"System.Collections.Hashtable", "System.OrdinalComparer", "System.CultureAwareComparer",
				"System.Collections.CaseInsensitiveComparer", "System.Collections.CaseInsensitiveHashCodeProvider",
				"System.Globalization.CompareInfo", "System.Globalization.CultureInfo" };

			public override Type BindToType(string assemblyName, string typeName)
			{
				if (Array.IndexOf(AllowedTypes, typeName) < 0)
				{
					throw new SerializationException("Type not allowed in license data: " + typeName);
				}
				return null;
			}
		}

		/// <summary>
		/// Class to manage the different license keys.
		/// </summary>
		private class DevMailAuthorization
		{
			public string MachineCode ;
			public string CustomerID ;
			public DevMailAuthorization.LicenceType LicenseMode;
			public string CustomerName ;
			public string Company ;
			public DateTime IssueDate ;

			public enum LicenceType 
			{
				ltFree =0, 
				ltRuntime =1,
				ltDeveloper =2,
				ltComputer =3,
				ltDemo =4
			}

			public DevMailAuthorization()
			{
				Reset() ;				
			}

			/// <summary>
			/// Sets all the class fields to their default value.
			/// </summary>
			public void Reset()
			{
				MachineCode = string.Empty ;
				CustomerID = string.Empty;
				LicenseMode = DevMailAuthorization.LicenceType.ltFree;
				CustomerName = string.Empty ;
				Company = string.Empty ;
				IssueDate = DateTime.Now ;
			}

			/// <summary>
			/// Returns to caller the current license definition as an encrypted string.
			/// </summary>
			/// <returns>A string containing the value of the license key.</returns>
			public string GetLicense()
			{
				// The mode is written as an int because the enum type is not in the binder's
				// allowed list. The field order must match the reads in SetLicense.
				int mode = (int)LicenseMode ;

				MemoryStream ms = new MemoryStream();
				IFormatter Ser = new BinaryFormatter();
				Ser.Serialize(ms, MachineCode);
				Ser.Serialize(ms, CustomerID);
				Ser.Serialize(ms, mode);
				Ser.Serialize(ms, CustomerName);
				Ser.Serialize(ms, Company);
				Ser.Serialize(ms, IssueDate);
				byte[] Plain = ms.ToArray();

				// A new key and IV on every call mean the same fields give a different string each
				// time. Both are written out with the cipher, which is how SetLicense decrypts.
				RC2CryptoServiceProvider Key = new RC2CryptoServiceProvider();
				Key.KeySize = 128 ;
				Key.GenerateKey();
				Key.GenerateIV();
				byte[] IV = Key.IV;
				byte[] Key1 = Key.Key;

				byte[] Cipher;
				ICryptoTransform Enc = Key.CreateEncryptor();
				ms = new MemoryStream();
				CryptoStream csE = new CryptoStream(ms, Enc, CryptoStreamMode.Write);
				try 
				{ 
					csE.Write(Plain, 0, Plain.Length);
					csE.FlushFinalBlock();
					Cipher = ms.ToArray(); 
				}
				finally { ms.Close(); csE.Close(); }

				ms = new MemoryStream();
				// Read back in this order (cipher, key, IV) by SetLicense.
				Ser.Serialize(ms, Cipher);
				Ser.Serialize(ms, Key1);
				Ser.Serialize(ms, IV);

				return Convert.ToBase64String(ms.ToArray());
			}

			/// <summary>
			/// Given the license key decrypts it in order to validates and checks the values in it.
			/// </summary>
			/// <param name="License">A string containing a valid license key.</param>
			/// <returns>True if key is valid otherwise false.</returns>
			public bool SetLicense(string License)
			{

				try 
				{
					byte[] b = Convert.FromBase64String(License);
					IFormatter Ser = new BinaryFormatter();
					Ser.Binder = new LicenseDataBinder();
					MemoryStream ms = new MemoryStream(b);
				
					byte[] Cipher = (byte[]) Ser.Deserialize(ms);
					byte[] Key1 = (byte[]) Ser.Deserialize(ms);
					byte[] IV = (byte[]) Ser.Deserialize(ms);
			
					RC2CryptoServiceProvider Key = new RC2CryptoServiceProvider();
					Key.KeySize = 128 ;
					Key.IV = IV;
					Key.Key = Key1;

					ICryptoTransform Dec = Key.CreateDecryptor();
					ms = new MemoryStream(Cipher);
					CryptoStream csD = new CryptoStream(ms, Dec, CryptoStreamMode.Read);
					// Decrypted data is never longer than the cipher. Any spare trailing bytes
					// stay zero and are never read, since only six values are deserialized.
					byte[] Plain = new byte [Cipher.Length];
					try
					{
						csD.Read(Plain, 0, Plain.Length);
					}
					finally 
					{
						ms.Close();	
						csD.Close();
					}
					ms = new MemoryStream(Plain);
					int tmp = 0;

					// Fields assigned before a failure keep their new values even though false is
					// returned.
					this.MachineCode = (string) Ser.Deserialize(ms);
					this.CustomerID = (string) Ser.Deserialize(ms); 
					tmp = (int) Ser.Deserialize(ms);
					this.LicenseMode = (DevMailAuthorization.LicenceType) tmp;
					this.CustomerName = (string) Ser.Deserialize(ms); 
					this.Company = (string) Ser.Deserialize(ms);
					this.IssueDate = (DateTime) Ser.Deserialize(ms);

					return true ;
				}
				catch
				{
					return false ;
				}
			}

			/// <summary>
			/// Saves the License to a file.
			/// </summary>
			/// <param name="FileName">Name of the file to contain the license key.</param>
			public void SaveToFile(string FileName)
			{
				Stream stream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
				StreamWriter Writer = new StreamWriter(stream);
				stream.SetLength(0);
				Writer.WriteLine(GetLicense());
				Writer.Close();
			}

			/// <summary>
			/// Loads a license from a file.
			/// </summary>
			/// <param name="FileName">Name of the file containing the license key.</param>
			public void LoadFromFile(string FileName)
			{
				Stream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				StreamReader Reader = new StreamReader(stream);
				// Only the first line is read, and the SetLicense result is not checked.
				SetLicense(Reader.ReadLine());
				Reader.Close();
			}

			/// <summary>
			/// Get the current Machine Code, used for unlocking the machine component
			/// </summary>
			/// <returns>10 characters representing the Machine Code.</returns>
			public string GetMachineCode()
			{
				// Hashes the machine name, which gives 16 bytes, and maps each byte to one
				// alphabet character by byte % length. The first 10 are kept. The bytes depend on
				// Encoding.Default, so the code-page setting affects the result.
				MD5CryptoServiceProvider  md5 = new MD5CryptoServiceProvider();
				byte[] bb = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(Environment.MachineName));
				
				string alphabet = "ZQXWVUTSRPNMLKJHGFEDCBAZYXWVUTSRPNML231456789ACD23456789AEFABGHJKLMNPRSTUVWYZXBCDFGHJKLMNPQRSTVWXZBCDF";

				string tmp = string.Empty;

				foreach (byte b in bb)
				{
					tmp += alphabet.Substring(((int)b) % alphabet.Length, 1);	
				}

				return tmp.Substring(0, 10);
			}

		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DevMailLicenseProvider() : base()
		{
		}

		/// <summary>
		/// Checks a license key validity.
		/// </summary>
		/// <param name="key">A string containing a license key.</param>
		/// <param name="type">The type of the instance to check if key is valid to instantiate.</param>
		/// <returns>True if key is valid for the object of the specified type creation otherwise false.</returns>
		protected virtual bool IsKeyValid(string key, Type type)
		{
			try 
			{
				DevMailAuthorization dma = new DevMailAuthorization() ;
				dma.SetLicense(key) ;
				// Demo keys need the same machine and an issue date within 15 days. Issued at noon
				// on day 1, one passes until noon on day 16. Computer keys need only the same
				// machine, and developer, runtime and free keys pass anywhere. The SetLicense
				// result is ignored: a key that fails before its mode is read keeps ltFree from
				// Reset and returns true.
				switch (dma.LicenseMode)
				{
					case DevMailAuthorization.LicenceType.ltDemo :
						return ( (dma.MachineCode == dma.GetMachineCode()) && (dma.IssueDate.AddDays(15) >= DateTime.Now) );
						
					case DevMailAuthorization.LicenceType.ltComputer :
						return dma.MachineCode == dma.GetMachineCode() ; 

					case DevMailAuthorization.LicenceType.ltDeveloper :
					case DevMailAuthorization.LicenceType.ltRuntime :
					case DevMailAuthorization.LicenceType.ltFree :
						return true;

					default:
						return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns a license key for an object instance.
		/// </summary>
		/// <param name="context">Supplies a design-time licensing context that enables information to be stored with the license.</param>
		/// <param name="type">The type of the object instance to retrieve a license key for.</param>
		/// <param name="instance">An instance of the component to get a license for.</param>
		/// <param name="allowExceptions">Whether exceptions should be issued if an error occurs.</param>
		/// <returns>A devMailLicense.</returns>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) 
		{ 
			// Runtime search order: cached license, then the configured file, then the context
			// key, then assembly resources, then the registry, then a file beside the code base,
			// then one beside the application base. Exceptions are swallowed, and a free license
			// is the final fallback, so this never returns null.
			if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("{0}\tEntered to DevMailLicenseProvider.GetLicense", DateTime.Now); }
			DevMailAuthorization dma = null ; 
			try
			{
				//if not design mode just get our stored or saved license key
				//from the context
				if (context != null) 
				{ 
					if (context.UsageMode != LicenseUsageMode.Designtime) 
					{ 

						if (m_storedLicense != null)
						{
							if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("I already have a valid license. Returning [{0}]", m_storedLicense.ToString()); }
							return m_storedLicense ; 
						}
						
						//try to get license from the file
						if (m_storedLicense == null && devMailLogger.devMailLicenseFile != null && devMailLogger.devMailLicenseFile.Length > 0) 
						{ 
							if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Trying to get license from {0}", devMailLogger.devMailLicenseFile); }
							// A valid key from the context or resources below replaces a license
							// read from this file.
							m_storedLicense = GetFileLicense(devMailLogger.devMailLicenseFile, type); 
						}

						//get a license from the active context
						if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Trying to get license from the context."); }
						string licsrc = context.GetSavedLicenseKey(type, null) ;
						if ( licsrc == null || licsrc == "")
						{
							if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("No valid license key found in this context. Searching in other loaded assemblies."); }
							licsrc = ExtractSavedLicenseKey(type) ; 
						}
						if (licsrc != null)
						{
							if (IsKeyValid(licsrc, type)) 
							{
								m_storedLicense = new devMailLicense(this, licsrc) ;
								if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("A key is found and validated. Result License is {0}", m_storedLicense.ToString()); }								
							}
						}

						if (m_storedLicense == null)
						{ 
							if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("No valid license key found in other loaded assemblies. Searching in the registry."); }
							m_storedLicense = GetRegistryLicense() ;
						}

						if (m_storedLicense == null) 
						{ 
							m_storedLicense = GetFileLicenseFromPath(Assembly.GetExecutingAssembly().CodeBase, type) ;
							if (m_storedLicense == null)
							{
								m_storedLicense = GetFileLicenseFromPath(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, type) ;
							}
						}
					}
					else
					{
						// Design-time order: configured file, then a file beside the assembly,
						// then the registry, then a free license. That is why m_storedLicense is
						// non-null at the SetLicense call below.
						if (m_storedLicense == null && devMailLogger.devMailLicenseFile != null && devMailLogger.devMailLicenseFile.Length > 0) 
						{ 
							if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Trying to get license from {0}", devMailLogger.devMailLicenseFile); }
							m_storedLicense = GetFileLicense(devMailLogger.devMailLicenseFile, type); 
						}

						if (m_storedLicense == null)
						{
							ITypeResolutionService trs = (ITypeResolutionService)context.GetService(typeof(ITypeResolutionService)) ;
							if (trs != null)
							{
								m_storedLicense = GetFileLicenseFromPath(trs.GetPathOfAssembly(type.Assembly.GetName()), type);
							}
						}
						
						//Try to get a license out of the registry
						if (m_storedLicense == null) { m_storedLicense = GetRegistryLicense() ; }

						if (m_storedLicense == null) { m_storedLicense = GetFreeLicense(); } 
						
						//check if license is developer to create a runtime license instance
						dma = new DevMailAuthorization() ;
						dma.SetLicense(m_storedLicense.LicenseKey) ;
						// A developer key is saved into the context as a freshly encrypted runtime
						// key, so built output carries a runtime key rather than the developer
						// key.
						if (dma.LicenseMode == DevMailAuthorization.LicenceType.ltDeveloper)
						{
							dma.LicenseMode = DevMailAuthorization.LicenceType.ltRuntime ;
							context.SetSavedLicenseKey(type, dma.GetLicense()) ;
						}
						else
						{
							context.SetSavedLicenseKey(type, m_storedLicense.LicenseKey) ;
						}
					} 
				} 

			}
			catch
			{
			}

			if (m_storedLicense == null) {	m_storedLicense = GetFreeLicense();	}

			return m_storedLicense ;
		} 

		/// <summary>
		/// Extracts a valid license key from the application domain copy of it.
		/// </summary>
		/// <param name="type">The type of the instance to check if key is valid to instantiate.</param>
		/// <returns>If a valid license exists for the object instance a string containing the value of the valid license key.</returns>
		private string ExtractSavedLicenseKey(Type type) 
		{ 
			try
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Searching for a license key in the loaded assemblies..."); }
				//for each loaded assembly in this application domain
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies() ; 
				foreach (Assembly a in assemblies)
				{
					try
					{
						if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Assembly: {0}", a.FullName); }
						//for each manifest resource within the assembly
						String[] mfs = a.GetManifestResourceNames();
						foreach (string mf in mfs)
						{
							string LicenseKeyKeyFile = null ;
							// Only resources ending in ".licenses" are read. The first non-null
							// key wins, and an error in one assembly skips just that assembly.
							if (mf.ToLower(MailUtils.EnglishCulture).EndsWith(".licenses")) 
							{
								LicenseKeyKeyFile = ExtractLicenseKeyFromReource(a, mf, type) ; 
								if (LicenseKeyKeyFile != null) { return LicenseKeyKeyFile ; } 
							}
						}
					}
					catch (Exception e1)
					{
						if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("ERROR: {0}", e1.Message); }
					}
				}
			}
			catch (Exception e)
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("ERROR: {0}", e.Message); }
				return null; 
			}
			return null;
		}

		/// <summary>
		/// Extracts a valid license key from an assembly resource.
		/// </summary>
		/// <param name="ResourceAssembly">The assembly containing the resource.</param>
		/// <param name="ResourceName">The resource name containing the license key.</param>
		/// <param name="type">The type of the instance to check if key is valid to instantiate.</param>
		/// <returns>If a valid license exists for the object instance a string containing the value of the valid license key.</returns>
		private string ExtractLicenseKeyFromReource(Assembly ResourceAssembly, string ResourceName, Type type) 
		{
			try 
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Searching resourse {0} in assembly {1}", ResourceName, ResourceAssembly.FullName); }
				Stream RS = ResourceAssembly.GetManifestResourceStream(ResourceName);
				IFormatter Ser = new BinaryFormatter();
				Ser.Binder = new LicenseDataBinder();
				object[] Objs = (object[]) Ser.Deserialize(RS);
				foreach (object aux in Objs)
				{
					if (aux is Hashtable)
					{
						string tmp = null ;
						foreach (object k in ((Hashtable) aux).Keys)
						{
							// Matches when the key contains type.FullName, taking the first hit in
							// Hashtable order. With no hit, indexing by null throws and the catch
							// below returns null. Only the first Hashtable in the array is
							// examined.
							if (((string) k).IndexOf(type.FullName) >= 0)
							{
								tmp = (string) k ;
								break;
							}
						}
						return (string) ((Hashtable) aux)[tmp];
					}
				} 
				return null;
			}
			catch (Exception e)
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("ERROR: {0}", e.Message); }
				return null;
			}
		}

		/// <summary>
		/// Creates a free license bound to the current machine.
		/// </summary>
		/// <returns>A devMailLicense.</returns>
		private devMailLicense GetFreeLicense()
		{
			// Built fresh on every call and bound to this machine's code.
			DevMailAuthorization dma = new DevMailAuthorization() ;
			dma.Company = "Freebie Company" ;
			dma.CustomerName = "Freebie User" ;
			dma.LicenseMode = DevMailAuthorization.LicenceType.ltFree ;
			dma.MachineCode = dma.GetMachineCode() ;
			return new devMailLicense(this, dma.GetLicense()) ;
		}

		/// <summary>
		/// Returns a valid license key stored in a plain text file.
		/// </summary>
		/// <param name="Filename">The file where a valid license key is.</param>
		/// <param name="type">The type of the instance to check if key is valid to instantiate.</param>
		/// <returns>If a valid license exists for the object instance a string containing the value of the valid license key.</returns>
		private devMailLicense GetFileLicense(String Filename, Type type)
		{
			try 
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Get License File: {0}", Filename); }
				// Only the first line of the file is taken as the key.
				if (File.Exists(Filename))
				{
					string tmp = null;
					StreamReader F = new StreamReader(Filename);
					tmp = F.ReadLine();
					F.Close();	
					if (IsKeyValid(tmp, type)) { 
						return new devMailLicense(this, tmp); 
					}
				}
				else
				{
					if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("License File {0} is not found.", Filename); }
				}
				return null;
			}
			catch (Exception e)
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("ERROR: {0}", e.Message); }
				return null;
			}
		}

		/// <summary>
		/// Returns a valid license key stored in a plain text file in the given path.
		/// </summary>
		/// <param name="FilePath">The path where the license key file is supposed to be found.</param>
		/// <param name="type">The type of the instance to check if key is valid to instantiate.</param>
		/// <returns>If a valid license exists for the object instance a string containing the value of the valid license key.</returns>
		private devMailLicense GetFileLicenseFromPath(String FilePath, Type type)
		{
			try
			{
				if (FilePath != null)
				{
					String FN=null;
					FilePath = Path.GetDirectoryName(FilePath) ;
					if (FilePath.ToLower(CultureInfo.InvariantCulture).StartsWith(@"file:\"))
					{
						FilePath = FilePath.Substring(6) ; 
					}
					// Avoids a doubled separator when the directory already ends with one.
					if (FilePath.EndsWith(@"\"))
					{
						FN = FilePath + licensefilename ;
					}
					else
					{
						FN = FilePath + @"\" + licensefilename ;
					}
					return GetFileLicense(FN, type) ;
				}
			else
				return null;
			}
			catch (Exception e)
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("ERROR: {0}", e.Message); }
				return null;
			}
		}

		/// <summary>
		/// Returns a valid license key stored in the system registry.
		/// </summary>
		/// <returns>If a valid license exists for the object instance a string containing the value of the valid license key.</returns>
		private devMailLicense GetRegistryLicense()
		{
			try 
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("Searching license key in registry Software\\jallaTia Business Solutions\\devMail.Net"); }
				// A missing LocalMachine key makes rk null and throws, so CurrentUser is tried. A
				// present but invalid LocalMachine key returns null without trying CurrentUser.
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\jallaTia Business Solutions\devMail.Net") ;
				String tmp = (String) rk.GetValue("License");
				devMailLicense dl = new devMailLicense(this, tmp) ;
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("License {0}", dl.ToString()); }
				return dl.LicenseValid ? dl : null ;
			}
			catch (Exception e)
			{
				if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("ERROR: {0}", e.Message); }
				try
				{
					Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\jallaTia Business Solutions\devMail.Net") ;
					String tmp = (String) rk.GetValue("License");
					devMailLicense dl = new devMailLicense(this, tmp) ;
					if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("License {0}", dl.ToString()); }
					return dl.LicenseValid ? dl : null ;
				}
				catch (Exception e2)
				{
					if (devMailLogger.LogLicensing) { devMailLogger.WriteToLog("ERROR: {0}", e2.Message); }
				}
				return null;
			}
		}

		#region Private Vars

		/// <summary>
		/// Looked for in the assembly directory and the application base.
		/// </summary>
		static String licensefilename = "DevMailNETLicense.lic" ;
		
		/// <summary>
		/// Static, so it is shared by every provider instance and every licensed type. The first
		/// license found is returned for all later runtime requests, whatever the type.
		/// </summary>
		static devMailLicense m_storedLicense = null;

		#endregion Private Vars

	}//end of Class devMailLicenseProvider

}//end of namespace jallaTia.Net.Mail
