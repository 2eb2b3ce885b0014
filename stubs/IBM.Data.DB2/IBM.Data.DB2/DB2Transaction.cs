// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    public class DB2Transaction : DbTransaction
    {
        private readonly DB2Connection _connection;
        internal DB2Transaction(DB2Connection connection) { _connection = connection; }
        public override IsolationLevel IsolationLevel { get { return IsolationLevel.ReadCommitted; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override void Commit() { }
        public override void Rollback() { }
    }
}
