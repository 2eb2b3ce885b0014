/*
 * Pairs a provider transaction with the IOraConnection wrapper it belongs to. Connection returns
 * that wrapper, while Commit, Rollback, Dispose and IsolationLevel go to the wrapped transaction.
 */
using System.Data;

namespace Quest.Toad.Oracle.Proxy
{
    internal sealed class OraTransaction : IDbTransaction
    {
        private readonly IOraConnection _oraConnection;
        private readonly IDbTransaction _transation;

        public OraTransaction(IOraConnection oraConnection, IDbTransaction transation)
        {
            _oraConnection = oraConnection;
            _transation = transation;
        }

        public void Dispose()
        {
            _transation.Dispose();
        }

        public void Commit()
        {
            _transation.Commit();
        }

        public void Rollback()
        {
            _transation.Rollback();
        }

        /// <summary>
        /// Returns the wrapper passed to the constructor, not the inner transaction's own
        /// connection.
        /// </summary>
        public IDbConnection Connection => _oraConnection;

        public IsolationLevel IsolationLevel => _transation.IsolationLevel;
    }
}
