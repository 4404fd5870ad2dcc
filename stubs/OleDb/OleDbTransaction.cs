// Stand-in for the Jet OLE DB transaction: a SQLite transaction on the stand-in connection.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace OleDbSqlite
{
    /// <summary>
    /// Disposing it does not roll back an uncommitted transaction, unlike OleDb.
    /// </summary>
    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection _connection;
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        public new OleDbConnection Connection { get { return _connection; } }

        protected override DbConnection DbConnection { get { return _connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            try { Inner.Commit(); }
            catch (SqliteException ex) { throw new OleDbException(ex.Message, ex); }
        }

        public override void Rollback()
        {
            try { Inner.Rollback(); }
            catch (SqliteException ex) { throw new OleDbException(ex.Message, ex); }
        }
    }
}
