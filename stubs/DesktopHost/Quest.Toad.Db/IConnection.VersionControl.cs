// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using Quest.Toad.VersionControl;

namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        /// <summary>A parameter of the provider with no type set.</summary>
        IDataParameter CreateParameter();

        ToadDataAdapter AdapterSpecialExecute(IDbConnection connection, string sql, IDataParameter[] parameters);

        /// <summary>The provider's version control support for this connection (null when it has none).</summary>
        IVersionControlExtension GetVersionControlExtension();
    }
}
