/*
 * Wraps creating, opening and closing an OleDb connection in AccessOperation, so each step retries
 * up to 30 times with 100 ms pauses. Establish only constructs the connection object, so callers
 * open it afterwards with AccessOpenConnection and release it with AccessCloseConnection.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Solvetix.Core.Data
{
    public class AccessEstablishConnection : AccessOperation
    {
        private OleDbConnection _conn = null;
        private string _connString = String.Empty;

        public AccessEstablishConnection(string connString)
        {
            _connString = connString;
        }

        /// <summary>
        /// Falls back to the configured connection string.
        /// </summary>
        public AccessEstablishConnection()
        {
            _connString = Configuration.ConnectionString;
        }

        /// <summary>
        /// Returns the constructed but still closed connection; a second call on the same instance
        /// does not run again and returns the same object.
        /// </summary>
        public OleDbConnection Establish()
        {
            DBOperationRun();
            return _conn;
        }

        protected override void Run()
        {
            _conn = new OleDbConnection(_connString);
        }
    }

    public class AccessOpenConnection : AccessOperation
    {
        private IDbConnection _conn = null;

        public AccessOpenConnection(IDbConnection conn)
        {
            _conn = conn;
        }
        public void Open()
        {
            DBOperationRun();
        }
        /// <summary>
        /// A failed Open is retried by DBOperationRun, which rethrows after the 30th failure.
        /// </summary>
        protected override void Run()
        {
            _conn.Open();
        }
    }

    public class AccessCloseConnection : AccessOperation
    {
        private IDbConnection _conn = null;

        public AccessCloseConnection(IDbConnection conn)
        {
            _conn = conn;
        }
        public void Close()
        {
            DBOperationRun();
        }
        protected override void Run()
        {
            _conn.Close();
        }
    }

}
