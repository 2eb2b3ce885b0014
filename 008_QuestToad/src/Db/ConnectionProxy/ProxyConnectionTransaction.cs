using System;
using System.Data;
using System.Threading;
using Quest.Toad.Db.ConnectionProxy.Implementation;

namespace Quest.Toad.Db.ConnectionProxy
{
    /// <summary>
    /// Client-side handle for a transaction that lives in the object registry under objectId; every
    /// call is marshalled through Toad64Client.Instance.Invoke and then run under the connection's
    /// lock.
    /// </summary>
    internal class ProxyConnectionTransaction : IDbTransaction
    {
        #region Fields

        private bool _disposed;

        [NonSerialized]
        readonly private bool _original;

        [NonSerialized]
        readonly private IProxyConnection _connection;
        
        /// <summary>
        /// Registry id of the TransactionImplementation; GetTransaction looks it up on each call,
        /// so the handle holds no direct reference to it.
        /// </summary>
        readonly private int objectId = -1;
        #endregion

        #region Constructor

        public ProxyConnectionTransaction(int objId, IProxyConnection connection)
        {
            objectId = objId;

            _connection = connection;
            _original = true;
        }

        #endregion

        internal TransactionImplementation GetTransaction()
        {
            // The registry indexer throws KeyNotFoundException once the id has been unregistered,
            // so any call after the transaction is disposed fails here.
            return (TransactionImplementation) ConnectionImplementation.GetObject(objectId);
        }
        
        #region Dispose and Finalize

        /// <summary>
        /// Only an explicit Dispose sends cleanup through Invoke; the finalizer path only marks the
        /// object disposed and makes no call through the client.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // ActualDispose tests _disposed, and that flag is set only after Invoke
                    // returns, so the check inside it does not skip this first run.
                    Toad64Client.Instance.Invoke(new ThreadStart(ActualDispose));
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);

        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~ProxyConnectionTransaction()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            if (_original)
            {
                Dispose(false);
            }
        }

        private void ActualDispose()
        {
            if (_disposed) return;

            // Locking on the owning ConnectionImplementation keeps transaction work from
            // interleaving with other work on the same connection.
            lock (GetTransaction().LockObject)
            {
                try
                {
                    // TransactionImplementation.Dispose removes the registry entry and disposes
                    // the provider transaction; errors are swallowed so that Dispose never throws
                    // to the caller.
                    GetTransaction().Dispose();
                }
                catch
                {
                    // Ignore
                }
            }
        }
        #endregion

        public void Commit()
        {
            Toad64Client.Instance.Invoke(new ThreadStart(ActualCommit));
        }

        private void ActualCommit()
        {
            lock (GetTransaction().LockObject)
            {
                GetTransaction().Commit();
            }
        }

        public void Rollback()
        {
            Toad64Client.Instance.Invoke(new ThreadStart(ActualRollback));
        }

        private void ActualRollback()
        {
            lock (GetTransaction().LockObject)
            {
                GetTransaction().Rollback();
            }
        }
        #region IDbTransaction Members


        public IDbConnection Connection
        {
            get { return _connection; }
        }

        private delegate IsolationLevel IsolationLevelHandler();

        public IsolationLevel IsolationLevel
        {
            get
            {
                // Invoke returns object, so the IsolationLevel read on the other side is cast back
                // here.
                return (IsolationLevel) Toad64Client.Instance.Invoke(new IsolationLevelHandler(GetActualIsolationLevel));
            }
        }

        private IsolationLevel GetActualIsolationLevel()
        {
            lock (GetTransaction().LockObject)
            {
                return GetTransaction().IsolationLevel;
            }
        }
        #endregion

      
    }
}
