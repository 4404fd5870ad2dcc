// Stand-in for the Jet OLE DB error: what the SQLite engine refused, under the type callers catch.
using System;
using System.Data.Common;

namespace OleDbSqlite
{
    [Serializable]
    public sealed class OleDbException : DbException
    {
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }
}
