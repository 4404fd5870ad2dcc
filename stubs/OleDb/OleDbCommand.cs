// Stand-in for the Jet OLE DB command: runs the (translated) Jet SQL on SQLite with the
// positional parameters, and wraps engine errors as OleDbException.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace OleDbSqlite
{
    /// <summary>
    /// Runs CommandText as SQLite SQL on the connection's inner SQLite connection, binding
    /// parameters by position. Unlike System.Data.OleDb, this stub ignores CommandType and never
    /// checks the Transaction property against the connection's pending transaction.
    /// </summary>
    public sealed class OleDbCommand : DbCommand
    {
        private OleDbConnection _connection;
        private OleDbTransaction _transaction;
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand() : this(string.Empty) { }

        public OleDbCommand(string cmdText) : this(cmdText, null) { }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            _connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (OleDbConnection)value; }
        }

        public new OleDbTransaction Transaction
        {
            get { return _transaction; }
            set { _transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (OleDbTransaction)value; }
        }

        public new OleDbParameterCollection Parameters { get { return _parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

        /// <summary>
        /// Does nothing here, unlike OleDb, which tries to cancel a running command.
        /// </summary>
        public override void Cancel() { }

        /// <summary>
        /// Does nothing here, where OleDb prepares the command on the provider and throws when the
        /// connection is not open.
        /// </summary>
        public override void Prepare() { }

        public override int ExecuteNonQuery()
        {
            return Run(c => c.ExecuteNonQuery());
        }

        /// <summary>First column of the first row, in Jet's type; null when there is no row.</summary>
        public override object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader())
                return r.Read() ? r.GetValue(0) : null;
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// Only CloseConnection is honored: other flags such as SchemaOnly or SingleRow are
        /// ignored. Every row is read before the reader is returned, where OleDb streams them.
        /// </summary>
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            OleDbConnection conn = _connection;
            OleDbDataReader reader = Run(c =>
            {
                using (SqliteDataReader r = c.ExecuteReader())
                    return OleDbDataReader.Buffer(r);
            });
            if ((behavior & CommandBehavior.CloseConnection) != 0)
                reader.Closed += delegate { conn.Close(); };
            return reader;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        private T Run<T>(Func<SqliteCommand, T> run)
        {
            if (_connection == null || _connection.Inner == null)
                throw new InvalidOperationException("The command requires an open and available Connection.");
            JetStatement st = JetSql.Translate(CommandText);
            SqliteConnection inner = _connection.Inner;
            using (SqliteCommand c = inner.CreateCommand())
            {
                try
                {
                    if (st.AttachPath != null)
                        Attach(inner, st.AttachPath);
                    c.CommandText = st.Sql;
                    c.CommandTimeout = CommandTimeout;
                    foreach (OleDbParameter p in _parameters)
                    {
                        SqliteParameter sp = c.CreateParameter();
                        sp.Value = JetSql.ToSqlite(p.Value);
                        c.Parameters.Add(sp);
                    }
                    return run(c);
                }
                catch (SqliteException ex)
                {
                    throw new OleDbException(ex.Message, ex);
                }
                finally
                {
                    if (st.AttachPath != null)
                        Detach(inner);
                }
            }
        }

        private static void Attach(SqliteConnection inner, string path)
        {
            if (System.IO.Path.DirectorySeparatorChar != '\\')
                path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (!System.IO.File.Exists(path))
                throw new OleDbException(string.Format("Could not find file '{0}'.", path), null);
            using (SqliteCommand a = inner.CreateCommand())
            {
                a.CommandText = "ATTACH DATABASE ? AS " + JetSql.AttachedName;
                SqliteParameter p = a.CreateParameter();
                p.Value = path;
                a.Parameters.Add(p);
                a.ExecuteNonQuery();
            }
        }

        private static void Detach(SqliteConnection inner)
        {
            try
            {
                using (SqliteCommand d = inner.CreateCommand())
                {
                    d.CommandText = "DETACH DATABASE " + JetSql.AttachedName;
                    d.ExecuteNonQuery();
                }
            }
            catch (SqliteException)
            {
                // not attached: the ATTACH itself failed
            }
        }
    }
}
