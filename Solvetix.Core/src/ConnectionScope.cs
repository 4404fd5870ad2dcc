/*
 * Shares one static database connection among nested scopes: each construction raises a static
 * counter, the first scope creates and opens the connection from the provider, and the scope that
 * brings the counter back to zero closes it. Transactions are begun and committed through static
 * methods on that shared connection, so a scope must be open first.
 */
using System;
using System.Data;
using System.Threading;

namespace Solvetix.Core
{
    public class ConnectionScope : IDisposable
    {
        /// <summary>
        /// Static and shared by every thread.
        /// </summary>
        static int Level { get; set; } = 0;


        public static IDbConnection Connection { get; private set; }

        public static IDbTransaction CurrentTransaction { get; private set; }

        public ConnectionScope() : this(Configuration.Provider)
        {

        }

        public ConnectionScope(bool waitJetFlush) : this(Configuration.Provider, waitJetFlush)
        {

        }

        public ConnectionScope(Data.IDataProvider provider) : this(provider, false)
        {

        }

        bool _waitJetFlush = false;

        public ConnectionScope(Data.IDataProvider provider, bool waitJetFlush)
        {
            _waitJetFlush = waitJetFlush;
            Level = Level + 1;
            // Only the outermost scope opens a connection; inner scopes reuse it.
            if (Level == 1)
            {
                Connection = provider.CreateConnection();
                Connection.Open();
            }
        }

        public static IDbTransaction BeginTransaction()
        {
            if (Connection.State == ConnectionState.Open)
                return CurrentTransaction = Connection.BeginTransaction();
            else
                throw new InvalidOperationException("Connection must be open");
        }
        
        public static void CommitCurrentTransaction()
        {
            if (CurrentTransaction != null && Connection.State == ConnectionState.Open)
                CurrentTransaction.Commit();
            else
                throw new InvalidOperationException();
        }

        

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Finalization also lowers the count, but only an explicit Dispose closes the
            // connection.
            Level = Level - 1;
            if (disposing)
                if (Level == 0)
                {
                    Connection.Close();
                    // Only the flag of the scope that brings the count to zero takes effect.
                    if (_waitJetFlush)
                        Thread.Sleep(500);
                }
        }

        ~ConnectionScope()
        {
            Dispose(false);
        }
    }
}
