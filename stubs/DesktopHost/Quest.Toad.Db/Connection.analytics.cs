// Stand-in for the desktop application host framework (not in the repository): the members the analytics parts call.
using System.Data;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>An adapter for the query on the given session, with its parameters bound.</summary>
        public virtual ToadDataAdapter AdapterSpecialExecute(IDbConnection connection, string sql, IDataParameter[] parameters)
        {
            return Adapter(connection, sql, parameters ?? new object[0]);
        }
    }
}
