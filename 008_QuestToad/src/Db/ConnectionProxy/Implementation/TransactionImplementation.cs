using System;
using System.Data;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
    /// <summary>
    /// Registered wrapper for a provider transaction; its lock is the owning connection wrapper.
    /// </summary>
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
                    // Dispose only unregisters; the provider transaction itself is never disposed
                    // here, so it stays open until committed, rolled back or closed with its
                    // connection.
                    ConnectionImplementation.UnregisterObject(this);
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
        /// Using the connection wrapper as the lock serialises every transaction on one connection
        /// with the others.
        /// </summary>
        public object LockObject => implementation;

        public IDbConnection Connection => actualTransaction.Connection;

        public IsolationLevel IsolationLevel => actualTransaction.IsolationLevel;

        public IDbTransaction ActualTransaction => actualTransaction;

        public int ObjectId { get; set; }
    }
}
