/*
 * Checks that a licence file whose XML signature does not verify is not accepted: the check fails
 * and the licence object keeps trial values. The test writes the file into a fresh temporary
 * folder and points the shared connection string at a database path there. Afterwards it restores
 * the previous string and deletes the folder. The Database collection keeps this test from running
 * in parallel with other tests that change that string.
 */
using System;
using System.IO;
using ALBEZO.DataFacade;
using RenmeVio.ALBEZOLicensing;
using Xunit;

namespace ALBEZO.Tests.StartAux
{
    [Collection("Database")]
    public class ALBEZOLicenceTests
    {
        // A licence beside the database whose signature is not the licence's: SignatureValue and
        // DigestValue are zeros, the RSA key value a plain number.
        const string UnsignedLicence =
            "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo>" +
            "<CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" />" +
            "<SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" />" +
            "<Reference URI=\"#ALBEZOLicense\"><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" />" +
            "<DigestValue>AAAAAAAAAAAAAAAAAAAAAAAAAAA=</DigestValue></Reference></SignedInfo>" +
            "<SignatureValue>{0}</SignatureValue><KeyInfo><KeyValue><RSAKeyValue><Modulus>{1}</Modulus>" +
            "<Exponent>AQAB</Exponent></RSAKeyValue></KeyValue></KeyInfo><Object Id=\"ALBEZOLicense\">" +
            "<lic serial=\"LGEG-0000-0000\" date=\"2026/01/01\" person=\"P\" company=\"C\" email=\"e@x\" maxusers=\"500\" /></Object></Signature>";

        [Fact]
        public void LicenceWithoutValidSignatureLeavesTheTrial()
        {
            // Saved so the finally block can restore it for the tests that follow.
            string otherConnectionString = Gateway.ConnectionString;
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "albezo-lic-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                byte[] modulus = new byte[128];
                modulus[0] = 0xC1;
                modulus[127] = 0x01;
                // The signature value is 128 zero bytes in Base64 and fills {0}; the modulus fills
                // {1}.
                File.WriteAllText(Path.Combine(dir, "ALBEZO.config"),
                    string.Format(UnsignedLicence, Convert.ToBase64String(new byte[128]), Convert.ToBase64String(modulus)));
                // Only the path changes: the test creates no database file in the folder.
                Gateway.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "ALBEZO.mdb");
                ALBEZOLicFile licence = new ALBEZOLicFile(new DateTime(2026, 3, 1));

                // With the signature rejected, the test expects trial limits rather than the
                // file's own: 100 users instead of the 500 in the licence, and an installation
                // date fifteen days after the date given to the constructor.
                Assert.False(licence.CheckLicense(null));
                Assert.False(licence._isOK);
                Assert.Equal("100", licence.MaxUsers);
                Assert.Equal(new DateTime(2026, 3, 16), licence.InstallationDate);
            }
            finally
            {
                // Restored before the folder goes; Directory.Delete with true also removes the
                // config file written into it.
                Gateway.ConnectionString = otherConnectionString;
                Directory.Delete(dir, true);
            }
        }
    }
}
