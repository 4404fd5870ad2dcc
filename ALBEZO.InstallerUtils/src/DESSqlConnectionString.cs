using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ALBEZO.InstallerUtils
{
   /// <summary>
   /// Holds one TripleDES provider built from fixed key and IV, so equal plain text always gives
   /// equal Base64 output.
   /// </summary>
   public class DESSqlConnectionString
    {
        private const string g_key = @"CHANGE_ME_TRIPLEDES_KEY!";
        private const string g_vector = @"CHANGEIV";
        private TripleDESCryptoServiceProvider Key;

        public DESSqlConnectionString()
        {
            Key = new TripleDESCryptoServiceProvider();
            // The key's UTF-8 bytes must come to 16 or 24 and the IV's to 8, or these setters
            // throw.
            Key.Key = new UTF8Encoding().GetBytes(g_key);
            Key.IV = new UTF8Encoding().GetBytes(g_vector);
        }

        /// <summary>
        /// The Encrypt function takes string input and encrypts it into a base 64
        /// string.
        /// </summary>
        //The return result is an encrypted string
        public string Encrypt(string plainText)
        {
            MemoryStream memStream;
            string resultStr = string.Empty;
            CryptoStream crptStream;
            byte[] sourceByteArray = new byte[0];
            try
            {
                sourceByteArray = new UTF8Encoding().GetBytes(plainText);
                memStream = new MemoryStream();
                crptStream = new CryptoStream(memStream, Key.CreateEncryptor(), CryptoStreamMode.Write);
                crptStream.Write(sourceByteArray, 0, sourceByteArray.Length);
                // Closing the crypto stream writes the final padded block; reading the buffer
                // before this loses it.
                crptStream.Close();

                memStream.Close();
                resultStr = Convert.ToBase64String(memStream.ToArray());
            }
            catch (Exception ex)
            {
                // On failure the exception message is returned in place of cipher text, so callers
                // cannot tell the two apart by type.
                resultStr = ex.Message;
            }

            return resultStr;
        }

        /// <summary>
        /// The Decrypt function takes the base 64 string and decrypts it based
        /// on the Key and IV.
        /// </summary>
        //The return result is a decrypted string
        public string Decrypt(string cypherText)
        {
            MemoryStream memStream = new MemoryStream(Convert.FromBase64String(cypherText));
            CryptoStream crptStream = new CryptoStream(memStream, Key.CreateDecryptor(), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(crptStream);
            // Only text up to the first line break comes back, and null for an empty plain text.
            string returnResult = sr.ReadLine();
            sr.Close();
            crptStream.Close();
            memStream.Close();
            return returnResult;
        }

    }
}
