// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        string TrlBase { get; }
        /// <summary>Closes the session; false when it could not be closed.</summary>
        bool Close();
        /// <summary>Runs a query on the session for this kind of use.</summary>
        IDataReader Query(ConnectionType type, string sql, params object[] parameters);
        /// <summary>Runs a statement on the given session.</summary>
        int Execute(IDbConnection db, string sql, params object[] parameters);
    }
}
