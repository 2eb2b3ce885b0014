// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        /// <summary>The SQL variants this session may use (e.g. "DBA" or "NONDBA"), most preferred first.</summary>
        List<string> SqlCategory { get; }
        /// <summary>Identifies the connection among the open ones.</summary>
        string UniqueID { get; }
        ProxyCommand CreateCommand(string sql, params object[] parameters);
    }
}
