// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Extra parameter of a hub connection naming the Teradata ODBC driver it asks for.</summary>
        public const string TeradataODBCDriverName = "TeradataODBCDriverName";

        /// <summary>Extra parameter of a hub connection holding the 64-bit suffix of that driver's name.</summary>
        public const string TeradataODBCDriver64BitSuffix = "TeradataODBCDriver64BitSuffix";

        /// <summary>What 64-bit ODBC driver names end with.</summary>
        public const string SuffixFor64Bit = " (64-bit)";

        /// <summary>The transaction open on a session, if any.</summary>
        protected IDbTransaction Transaction(IDbConnection connection)
        {
            IDbTransaction transaction = _transaction as IDbTransaction;
            return transaction != null && transaction.Connection == connection ? transaction : null;
        }
    }
}
