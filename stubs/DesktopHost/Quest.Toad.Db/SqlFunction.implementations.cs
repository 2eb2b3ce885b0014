// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    public abstract partial class SqlFunction
    {
        private static readonly Dictionary<string, ISqlFunctionImplementation> implementations = new Dictionary<string, ISqlFunctionImplementation>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>Registers a database's parameter finder under its connection type.</summary>
        public static void RegisterImplementationForConnectionType(string connectionType, ISqlFunctionImplementation implementation)
        {
            lock (implementations) implementations[connectionType] = implementation;
        }

        /// <summary>The bind parameters of a statement, as the connection type's finder sees them; false when none is registered.</summary>
        public static bool TryEvaluateParameters(IConnection connection, string sql, out IDataParameter[] parameters)
        {
            ISqlFunctionImplementation impl;
            lock (implementations) implementations.TryGetValue(connection.Type, out impl);
            parameters = null;
            return impl != null && impl.TryEvaluateParameters(connection, sql, out parameters);
        }
    }
}
