// Stand-in for the Jet OLE DB connection (System.Data.OleDb cannot run here): opens the file named
// by "Data Source" of the Jet connection string as a SQLite database through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace OleDbSqlite
{
    /// <summary>
    /// Opens only the file named by Data Source, as SQLite. It ignores Provider and every other
    /// keyword of the connection string, where OleDb requires Provider.
    /// </summary>
    public sealed class OleDbConnection : DbConnection
    {
        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetIsNull));
        }

        private string _connectionString;
        internal SqliteConnection Inner;

        public OleDbConnection() : this(string.Empty) { }

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString ?? string.Empty;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value ?? string.Empty; }
        }

        /// <summary>The database file, as "Data Source" names it.</summary>
        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder b = new DbConnectionStringBuilder();
                b.ConnectionString = _connectionString;
                object v;
                return b.TryGetValue("Data Source", out v) ? (string)v : string.Empty;
            }
        }

        public override string Database { get { return string.Empty; } }

        /// <summary>
        /// Empty while closed, where OleDb throws InvalidOperationException.
        /// </summary>
        public override string ServerVersion { get { return Inner == null ? string.Empty : Inner.ServerVersion; } }

        public override ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        /// <summary>Like Jet, a missing file is an error; an empty file is a new database.</summary>
        public override void Open()
        {
            if (Inner != null)
                throw new InvalidOperationException("The connection is already open.");
            string path = DataSource;
            if (Path.DirectorySeparatorChar != '\\')
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                throw new OleDbException(string.Format("Could not find file '{0}'.", path), null);
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b["Data Source"] = path;
            b["Enlist"] = "N";
            b["Pooling"] = "False";
            SqliteConnection conn = new SqliteConnection(b.ConnectionString);
            try
            {
                conn.Open();
            }
            catch (SqliteException ex)
            {
                conn.Dispose();
                throw new OleDbException(ex.Message, ex);
            }
            Inner = conn;
        }

        public override void Close()
        {
            if (Inner == null)
                return;
            Inner.Dispose();
            Inner = null;
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        /// <summary>
        /// isolationLevel is not passed on here, unlike OleDb.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null)
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
            try
            {
                return new OleDbTransaction(this, Inner.BeginTransaction());
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(string.Empty, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }

    /// <summary>Jet's IsNull(x) (True = -1) and the two-argument form, as one SQLite function.</summary>
    [SqliteFunction(Name = "jet_isnull", Arguments = -1, FuncType = FunctionType.Scalar)]
    internal sealed class JetIsNull : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            bool isNull = args[0] == null || args[0] is DBNull;
            if (args.Length == 1)
                return isNull ? -1L : 0L;
            return isNull ? args[1] : args[0];
        }
    }
}
