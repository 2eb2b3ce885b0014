// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Parser
{
    /// <summary>Works out the types of a statement's bind parameters.</summary>
    public static partial class ParamParser
    {
        /// <summary>The parameters with their provider types set (the stand-in keeps the types they already have).</summary>
        public static IDataParameter[] GetDBTypes(IDataParameter[] parameters, IConnection connection, string sql, bool named)
        {
            return parameters;
        }
    }
}
