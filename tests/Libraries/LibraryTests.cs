/*
 * Tests supporting libraries one at a time: licence signing and checking with LicFile, the DES
 * connection-string cipher, the SQL query builder, and module loading by NavigationManager. The
 * licence tests write newly generated 1024-bit RSA keys into a new temp folder and sign a licence
 * with one of them. A check with another key pair's public key, a licence stripped of its maxusers
 * attribute, or a missing licence file must each fail. NavigationTestModule exists so that the
 * test assembly itself can be loaded as a module.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using ALBEZO.InstallerUtils;
using Rensatix.Windows.UI.Framework;
using RenmeVio.Licensing;
using Solvetix.Core.Data.QueryBuilder;
using Xunit;

namespace ALBEZO.Tests.Libraries
{
    public class LicenceTests
    {
        static string WriteKey(string dir, string name, bool withPrivate)
        {
            var rsa = new RSACryptoServiceProvider(1024);
            // ExportCspBlob(false) exports only the public key; that file gets twelve zero bytes
            // ahead of the blob, while the private-key file holds the blob alone.
            byte[] blob = rsa.ExportCspBlob(withPrivate);
            string path = Path.Combine(dir, name);
            using (var f = File.Create(path))
            {
                if (!withPrivate)
                    f.Write(new byte[12], 0, 12);
                f.Write(blob, 0, blob.Length);
            }
            return path;
        }

        static string SignedLicence(string dir)
        {
            var lic = new LicFile();
            lic.Create();
            lic.Serial = SerialNo.Generate(SerialTypeEnum.Registered);
            lic.MaxUsers = "5";
            lic.LicenseLocation = Path.Combine(dir, "lic.xml");
            // Signing takes the private-key file, while CheckLicense is handed a public-key file.
            Assert.True(lic.SignLicense(false, WriteKey(dir, "signer.snk", true)));
            Assert.True(lic.SaveLicense());
            return lic.LicenseLocation;
        }

        [Fact]
        public void LicenceSignedWithAnotherKeyIsRefused()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var check = new LicFile { LicenseLocation = SignedLicence(dir) };
            // Every WriteKey call makes a new key pair, so other.snk never belongs to the key that
            // signed the licence.
            Assert.False(check.CheckLicense(WriteKey(dir, "other.snk", false)));
        }

        [Fact]
        public void LicenceWithoutMaxUsersOrFileIsRefused()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string path = SignedLicence(dir);
            var doc = new XmlDocument();
            doc.Load(path);
            XmlElement lic = (XmlElement)doc.GetElementsByTagName("lic")[0];
            lic.RemoveAttribute("maxusers");
            doc.Save(path);
            Assert.False(new LicFile { LicenseLocation = path }.CheckLicense(null));
            // A licence path that does not exist throws an IOException, or a subclass such as
            // FileNotFoundException, instead of returning false.
            Assert.ThrowsAny<IOException>(() => new LicFile { LicenseLocation = Path.Combine(dir, "none.xml") }.CheckLicense(null));
        }
    }

    public class InstallerUtilsTests
    {
        [Fact]
        public void ConnectionStringRoundTrips()
        {
            var des = new DESSqlConnectionString();
            const string text = "Data Source=srv;Initial Catalog=ALBEZO;User Id=sa;Password=p";
            string cypher = des.Encrypt(text);
            Assert.NotEqual(text, cypher);
            // Encrypting must change the text, and decrypting must give back exactly the original
            // text.
            Assert.Equal(text, des.Decrypt(cypher));
        }
    }

    public class QueryBuilderTests
    {
        [Fact]
        public void JoinsAndFiltersBecomeOneParameterisedSelect()
        {
            var tasks = new FilterEntry("TT_Tasks", new[] { new CriteriaEntry(CriteriaEnum.Equal, "ProjectID") });
            var builder = new SQLQueryBuilder(
                new ReturnValueEntry("TT_Tasks", new[] { new ReturnFieldEntry("TT_Tasks", "Title") }),
                new FilterEntry[] {
                    new JoinEntry(tasks, JoinEntry.JoinTypeEnum.Left, "TT_Projects", new[] { new CriteriaEntry(CriteriaEnum.Equal, "ProjectID") }),
                    new FilterEntry("TT_Projects", new[] {
                        new CriteriaEntry(CriteriaEnum.Equal, "Name", "X"),
                        new CriteriaEntry(CriteriaEnum.GreaterThan, "ProjectID", 3) }) });
            string nl = Environment.NewLine;
            // Compared values become ? placeholders in criteria order; the join compares two
            // columns and adds no parameter, and every WHERE condition but the last ends with "
            // AND " and a new line.
            Assert.Equal("SELECT TT_Tasks.Title " + nl + "FROM TT_Tasks" + nl + "LEFT OUTER JOIN TT_Projects ON TT_Tasks.ProjectID=TT_Projects.ProjectID"
                + nl + "WHERE TT_Projects.Name=? AND " + nl + "TT_Projects.ProjectID>?", builder.CreateQuery());
            // Params holds the values in the same order as the placeholders: "X", then 3.
            Assert.Equal(new object[] { "X", 3 }, builder.Params.ToArray());
        }
    }

    [ModuleDescription("Test module", CacheOptions.Cache)]
    public partial class NavigationTestModule : Module
    {
        [NavigationItem("/Tests", "Open", "", "")]
        public void Open() { }
    }

    public class NavigationManagerTests
    {
        [Fact]
        public void ModuleListSkipsAModuleThatFailsToLoad()
        {
            string self = typeof(NavigationTestModule).Assembly.Location;
            var manager = new NavigationManager(string.Format(
                "<modules><module url=\"{0}\"/><module url=\"missing.dll\"/><module url=\"{0}\"/></modules>", self));
            // The list names the test assembly twice around a file that does not exist; a count of
            // two means the missing file is skipped and both copies are kept.
            Assert.Equal(2, manager.Modules.Count);
            Assert.Equal("Test module", manager.Modules[0].Name);
            Assert.Equal("Open", manager.NavTree[0].ItemName);
        }
    }
}
