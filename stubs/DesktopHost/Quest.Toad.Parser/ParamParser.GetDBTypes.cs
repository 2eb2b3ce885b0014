// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Parser
{
    public static partial class ParamParser
    {
        /// <summary>The parameters with their provider types set, for parameters named in the text.</summary>
        public static IDataParameter[] GetDBTypes(IDataParameter[] parameters, IConnection connection, string sql)
        {
            return GetDBTypes(parameters, connection, sql, true);
        }
    }
}
