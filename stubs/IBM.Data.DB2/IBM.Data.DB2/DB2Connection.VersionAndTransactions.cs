// Stand-in for the IBM Data Server .NET provider (not served): only the members the DB2 part calls.
namespace IBM.Data.DB2
{
    public partial class DB2Connection
    {
        /// <summary>The server's modification level (fix pack); known only on an open connection.</summary>
        public int ServerRevisionVersion { get { return 0; } }

        /// <summary>The client's internal session properties as a comma list (C connection id, I client id, P port); empty when not connected.</summary>
        public string InternalProperty2 { get { return string.Empty; } }

        public new DB2Transaction BeginTransaction() { return (DB2Transaction)base.BeginTransaction(); }

        public new DB2Transaction BeginTransaction(System.Data.IsolationLevel isolationLevel) { return (DB2Transaction)base.BeginTransaction(isolationLevel); }
    }
}
