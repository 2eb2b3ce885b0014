/*
 * Wraps a provider IDbTransaction created by ConnectionImplementation.BeginTransaction and
 * registers it, so ProxyConnectionTransaction can find it again by ObjectId. Commit and Rollback
 * forward directly, and Dispose ends both the registry entry and the provider transaction.
 */
using System;
using System.Data;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
    internal class TransactionImplementation : IDbTransaction, IDisposable, ITransferableObject
    {
        private IDbTransaction actualTransaction;

        private ConnectionImplementation implementation;

        private bool disposed;

        public TransactionImplementation(ConnectionImplementation connectionImplementation, IDbTransaction dbTransaction)
        {
            actualTransaction = dbTransaction;
            implementation = connectionImplementation;
            ConnectionImplementation.RegisterObject(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Dispose unregisters and disposes the provider transaction, which ends it
                    // if it was neither committed nor rolled back.
                    ConnectionImplementation.UnregisterObject(this);
                    // Runs after unregistering, so if the provider Dispose throws, the entry is
                    // already gone while disposed stays false.
                    actualTransaction?.Dispose();
                }
                disposed = true;
            }
        }

        ~TransactionImplementation()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Commit()
        {
            actualTransaction.Commit();
        }

        public void Rollback()
        {
            actualTransaction.Rollback();
        }

        /// <summary>
        /// ProxyConnectionTransaction locks on this before each call, so its work on a transaction
        /// is serialized with other code locking the same connection wrapper.
        /// </summary>
        public object LockObject => implementation;

        public IDbConnection Connection => actualTransaction.Connection;

        public IsolationLevel IsolationLevel => actualTransaction.IsolationLevel;

        public IDbTransaction ActualTransaction => actualTransaction;

        public int ObjectId { get; set; }
    }
}
