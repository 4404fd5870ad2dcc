/*
 * Keeps one open database connection per ambient System.Transactions transaction, keyed by that
 * transaction's local identifier, and ties the connection's life to the transaction through a
 * volatile enlistment. The static properties look up or create the entry; ForcedTransaction also
 * starts an ADO.NET transaction on it. On completion Prepare commits that ADO.NET transaction, and
 * Commit or Rollback closes the connection and removes the entry. Every property must be read
 * inside a transaction scope, after configuration has loaded a data provider.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading;
using System.Transactions;

namespace Solvetix.Core
{
    /// <summary>
    /// SQL connection manager
    /// </summary>
    public class ConnectionManager
    {
        /// <summary>
        /// Shared by all threads and by the enlistment callbacks, so every access goes through
        /// transactionEnlistmentsMapLock.
        /// </summary>
        private static readonly Dictionary<string, DbConnectionEnlistment> transactionEnlistmentsMap
              = new Dictionary<string, DbConnectionEnlistment>();
        private static readonly object transactionEnlistmentsMapLock = new object();

        public ConnectionManager() { }

        public static IDbTransaction Transaction
        {
            get
            {
                // Null until ForcedTransaction has been read within the same ambient transaction,
                // and null again after Prepare has committed it.
                DbConnectionEnlistment enlistment = EnlistConnection(false);
                return enlistment.Transaction;
            }
        }

        public static IDbTransaction ForcedTransaction
        {
            get
            {
                DbConnectionEnlistment enlistment = EnlistConnection(true);
                return enlistment.Transaction;
            }
        }

        public static IDbConnection Connection
        {
            get
            {
                DbConnectionEnlistment enlistment = EnlistConnection(false);
                return enlistment.Connection;
            }
        }

        /// <summary>
        /// Stored on the current transaction's entry; when true, Commit waits 500 ms after closing
        /// the connection.
        /// </summary>
        public static bool SleepOnCommit
        {
            get
            {
                DbConnectionEnlistment enlistment = EnlistConnection(false);
                return enlistment.SleepOnCommit;
            }
            set
            {
                DbConnectionEnlistment enlistment = EnlistConnection(false);
                enlistment.SleepOnCommit = value;
            }
        }

        private static DbConnectionEnlistment EnlistConnection(bool needTransaction)
        {
            lock (transactionEnlistmentsMapLock)
            {
                if (System.Transactions.Transaction.Current == null)
                {
                    throw new InvalidOperationException("OleDbConnectionEnlistment.EnlistConnection is called outside of transaction scope.");
                }

                // Nested scopes that join the same transaction share this identifier and therefore
                // share one connection.
                string id = System.Transactions.Transaction.Current.TransactionInformation.LocalIdentifier;

                DbConnectionEnlistment enlistment;
                if (!transactionEnlistmentsMap.TryGetValue(id, out enlistment))
                {
                    IDbConnection connection = Configuration.Provider.CreateConnection();
                    try
                    {
                        connection.Open();
                    }
                    catch
                    {
                        // If Open fails the connection is closed and the error rethrown; nothing
                        // is added to the map, so the next call tries again.
                        connection.Close();
                        throw;
                    }

                    enlistment = new DbConnectionEnlistment(connection, null);
                    transactionEnlistmentsMap.Add(id, enlistment);

                    // Volatile enlistment means this object receives Prepare and then Commit, or
                    // Rollback, when the transaction completes; the connection stays open until
                    // then.
                    System.Transactions.Transaction.Current.EnlistVolatile(enlistment, EnlistmentOptions.None);
                }

                if (needTransaction)
                {
                    // BeginTransaction runs at most once per entry; later forced reads return the
                    // same ADO.NET transaction.
                    if (enlistment.Transaction == null)
                    {
                        enlistment.Transaction = enlistment.Connection.BeginTransaction();
                    }
                }
              
                return enlistment;
            }
            
        }

        private static void CleanupEnlistment(string transactionLocalIdentifier)
        {
            // Called from the enlistment callbacks, which may run on a different thread from the
            // one that created the entry.
            lock (transactionEnlistmentsMapLock)
            {
                transactionEnlistmentsMap.Remove(transactionLocalIdentifier);
            }
        }

        private class DbConnectionEnlistment : IEnlistmentNotification
        {
            private string transactionLocalIdentifier;
            private IDbConnection connection;
            private bool sleepOnCommit;
            private IDbTransaction transaction;

            public DbConnectionEnlistment(IDbConnection connection, IDbTransaction sqlTtransaction)
            {
                this.connection = connection;
                transaction = sqlTtransaction;

                // Reads Transaction.Current, so the object must be created inside the scope, as
                // EnlistConnection does.
                transactionLocalIdentifier = System.Transactions.Transaction.Current.TransactionInformation.LocalIdentifier;
            }

            private string TransactionLocalIdentifier
            {
                get
                {
                    return transactionLocalIdentifier;
                }
            }

            public IDbConnection Connection
            {
                get
                {
                    return connection;
                }
            }

            public bool SleepOnCommit
            {
                get { return sleepOnCommit; }
                set { sleepOnCommit = value; }
            }
            public IDbTransaction Transaction
            {
                get { return transaction; }
                set { transaction = value; }
            }

            #region IEnlistmentNotification Members
            /// <summary>
            /// Commits the ADO.NET transaction if one is still pending. The connection is closed even if
            /// the commit throws, but in that case the map entry is not cleaned up and Done is not
            /// called.
            /// </summary>
            public void Commit(Enlistment enlistment)
            {
                try
                {
                    // After a successful Prepare the field is null, so nothing is committed twice.
                    if (Transaction != null)
                    {
                        Transaction.Commit();
                    }
                }
                finally
                {
                    Connection.Close();

                    if (SleepOnCommit)
                    {
                        Thread.Sleep(500);
                    }
                }

                CleanupEnlistment(transactionLocalIdentifier);

                enlistment.Done();
            }

            public void InDoubt(Enlistment enlistment)
            {
                // Only acknowledges the notification; the connection and map entry are left as
                // they are.
                enlistment.Done();
            }

            /// <summary>
            /// Commits the ADO.NET transaction, if one was started, before voting; a failed commit
            /// votes to roll back the whole transaction.
            /// </summary>
            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                try
                {
                    if (Transaction != null)
                    {
                        Transaction.Commit();
                        // Cleared so that Commit, which follows a successful vote, does not commit
                        // it a second time.
                        Transaction = null;
                    }
                }
                catch (Exception ex)
                {
                    // A failed commit closes the connection and drops the map entry here, then
                    // votes the whole transaction to roll back.
                    Connection.Close();
                    CleanupEnlistment(transactionLocalIdentifier);
                    preparingEnlistment.ForceRollback(ex);
                    return;
                }

                preparingEnlistment.Prepared();
            }

            public void Rollback(Enlistment enlistment)
            {
                try
                {
                    if (Transaction != null)
                    {
                        // Only an ADO.NET transaction that Prepare has not already committed is
                        // still set here and gets rolled back.
                        Transaction.Rollback();
                    }
                }
                finally
                {
                    Connection.Close();
                }

                CleanupEnlistment(transactionLocalIdentifier);

                enlistment.Done();
            }
            #endregion
        }
    }
}
