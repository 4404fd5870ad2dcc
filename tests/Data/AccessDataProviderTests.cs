/*
 * Creates a database once for the Database collection through DatabaseFixture and tests the data
 * layer set up by the Solvetix configuration against it. The fixture writes an empty file in a
 * unique temporary directory, runs the schema script found by walking up from the base directory,
 * and configures storage and mappers through the section handler. The handler is given
 * ALBEZO.Tests as the entity and mapper assembly, which holds TermsRow and TermsRowMapper. The
 * tests then use MapperRegistry and Configuration.Provider to cover mapped inserts, finds, updates
 * and deletes, positional commands, transaction rollback, Jet SQL results and errors.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Transactions;
using System.Xml;
using OleDbSqlite;
using Solvetix.Core;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;
using Xunit;

namespace ALBEZO.Tests.Data
{
    /// <summary>Test-only mapped row of TT_Terms, joined through MapperBase as the program's entities are.</summary>
    [TableMapping("TT_Terms")]
    public class TermsRow : PersistentObjectBase, IDomainObject
    {
        private int _id;
        /// <summary>
        /// The key is stored as an int and the setter casts, so assigning anything but a boxed int
        /// throws InvalidCastException.
        /// </summary>
        [PrimaryKeyMapping("TermsID")]
        public object ID { get { return _id; } set { _id = (int)value; } }
        [SimpleFieldMapping("Title")]
        public string Title { get; set; }
        /// <summary>
        /// Only the table and column mappings matter to the tests; the remaining IDomainObject
        /// members return empty values.
        /// </summary>
        public IDomainObject Parent { get; set; }
        public InnerObjectStatusEnum ObjectStatus { get; set; }
        public bool HasChildrenOfType(Type objectType) { return false; }
        public IList SupportedChildrenTypes { get { return new ArrayList(); } }
        public Type ParentType { get { return null; } }
        public IDomainObjectList GetHolder() { return null; }
        public Guid UniqueObjectKey { get { return Guid.Empty; } }
    }

    /// <summary>
    /// The mapper's table, key column and entity type name match the attributes on TermsRow.
    /// </summary>
    public class TermsRowMapper : MapperBase
    {
        public override string TableName { get { return "TT_Terms"; } }
        public override string PersistentType { get { return typeof(TermsRow).FullName; } }
        public override string PersistentCollectionType { get { return null; } }
        public override string PKName { get { return "TermsID"; } }
        public override IDomainObject CreateObject() { return new TermsRow(); }
    }

    /// <summary>A fresh database from the schema file, configured through the SolvetixConfig section handler.</summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            // A new GUID in the directory name gives each run its own database.
            string dir = Path.Combine(Path.GetTempPath(), "albezo-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string db = Path.Combine(dir, "ALBEZO.mdb");
            File.WriteAllBytes(db, new byte[0]);
            // A Jet 4.0 OLE DB connection string with the Admin user and an empty password; the
            // same string is placed in the Storage element below.
            string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;Data Source=" + db + ";";
            using (OleDbConnection conn = new OleDbConnection(connStr))
            {
                conn.Open();
                // The whole schema file is sent as a single command text.
                new OleDbCommand(File.ReadAllText(SchemaFile()), conn).ExecuteNonQuery();
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(string.Format(
                "<SolvetixConfig><Storage mode='Access' connectionString='{0}'/>" +
                "<DataProvider mode='Access' assembly='Solvetix.Core.Data'/>" +
                "<EntityAssembly name='ALBEZO.Tests'/><MapperAssembly name='ALBEZO.Tests'/></SolvetixConfig>", connStr));
            // Create is called directly on the parsed element, with no configuration file
            // involved.
            new SolvetixConfigSectionHanlder().Create(null, null, doc.DocumentElement);
        }

        private static string SchemaFile()
        {
            // Walks from the base directory up to the root and takes the first
            // ALBEZO.Common/Schema/ALBEZO.sql it finds; if none exists, FileNotFoundException is
            // thrown.
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string f = Path.Combine(d.FullName, "ALBEZO.Common", "Schema", "ALBEZO.sql");
                if (File.Exists(f)) return f;
            }
            throw new FileNotFoundException("ALBEZO.sql");
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    [Collection("Database")]
    public class AccessDataProviderTests
    {
        private static MapperBase Mapper { get { return MapperRegistry.GetMapper(typeof(TermsRow)); } }
        private static Solvetix.Core.Data.IDataProvider Provider { get { return Configuration.Provider; } }

        [Fact]
        public void MappedObjectIsInsertedFoundUpdatedAndDeleted()
        {
            IDomainObject row = new TermsRow { Title = "Net 45" };
            Assert.True(Mapper.Insert(ref row));
            // The schema already holds rows with ids 1 to 3, which the later tests read, so a new
            // id is expected above them.
            Assert.True((int)row.ID > 3);

            Assert.Equal("Net 45", ((TermsRow)Mapper.Find(row.ID)).Title);
            ((TermsRow)row).Title = "Net 60";
            Mapper.Update(ref row);
            Assert.Equal("Net 60", ((TermsRow)Mapper.Find(row.ID)).Title);

            Mapper.Delete(ref row);
            // Find on a deleted key throws ObjectNotFoundException rather than returning null.
            Assert.Throws<ObjectNotFoundException>(() => Mapper.Find(row.ID));
        }

        [Fact]
        public void GenericCommandBindsPositionalAndArrayParameters()
        {
            // Parameters bind by position: the int array fills IN ? as a list and "Net 15" fills
            // Title <> ?. Of ids 1 to 3, id 2 is Net 15, which leaves 1 and 3.
            IDbCommand cmd = Provider.GetGenericCommand(
                "SELECT * FROM TT_Terms WHERE TermsID IN ? AND Title <> ? ORDER BY TermsID", new[] { 1, 2, 3 }, "Net 15");
            DataTable t = Provider.ExecuteDataset(cmd).Tables[0];
            Assert.Equal(new object[] { 1, 3 }, new[] { t.Rows[0]["TermsID"], t.Rows[1]["TermsID"] });

            // An empty array must still give runnable SQL and return no rows.
            cmd = Provider.GetGenericCommand("SELECT * FROM TT_Terms WHERE TermsID IN ?", new int[0]);
            Assert.Equal(0, Provider.ExecuteDataset(cmd).Tables[0].Rows.Count);
        }

        [Fact]
        public void RolledBackScopeLeavesNoRow()
        {
            // Complete is never called on the scope, so disposing it rolls the insert back.
            using (new TransactionScope())
            {
                IDomainObject row = new TermsRow { Title = "Rolled back" };
                Mapper.Insert(ref row);
            }
            IDbCommand cmd = Provider.GetGenericCommand("SELECT COUNT(*) FROM TT_Terms WHERE Title = ?", "Rolled back");
            // The values are compared as objects, so the count must come back as an Int32 zero.
            Assert.Equal(0, Provider.ExecuteScalar(cmd));
        }

        [Fact]
        public void JetSqlRunsWithJetResults()
        {
            DataTable t = Provider.ExecuteDataset("SELECT * FROM TT_Terms WHERE Title = 'Net 30'").Tables[0];
            // Also compared as objects, so TermsID must come back as an Int32.
            Assert.Equal(3, t.Rows[0]["TermsID"]);

            // The statement mixes a tab, lowercase top and lowercase order by; two rows are
            // expected.
            t = Provider.ExecuteDataset("SELECT\ttop 2 * FROM TT_Priority order by PriorityID desc").Tables[0];
            Assert.Equal(2, t.Rows.Count);

            // True and false are written as Jet boolean literals; Enabled must come back typed as
            // bool, and exactly one user matches.
            t = Provider.ExecuteDataset("SELECT * FROM TT_Users where RoleID = 1 and Enabled = True and IsDeleted = false").Tables[0];
            Assert.Equal(typeof(bool), t.Columns["Enabled"].DataType);
            Assert.Single(t.Rows);
        }

        [Fact]
        public void FailingStatementThrowsOleDbException()
        {
            // A statement on an unknown table must surface as OleDbException rather than fail
            // silently.
            Assert.Throws<OleDbException>(() => Provider.ExecuteNonQuery("DELETE FROM NoSuchTable"));
        }
    }
}
