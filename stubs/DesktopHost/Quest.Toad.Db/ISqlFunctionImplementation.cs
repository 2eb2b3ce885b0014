// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A database's way of finding the bind parameters of a statement (procedure calls, ? markers).</summary>
    public partial interface ISqlFunctionImplementation
    {
        bool TryEvaluateParameters(IConnection connection, string sql, out IDataParameter[] parameters);
    }
}
