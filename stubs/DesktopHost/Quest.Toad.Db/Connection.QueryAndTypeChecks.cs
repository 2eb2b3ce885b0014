// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using System.Threading.Tasks;

namespace Quest.Toad.Db
{
    public partial class Connection
    {
        /// <summary>Runs a query on the session for this kind of use.</summary>
        public ProxyDataReader Query(ConnectionType type, string sql, params object[] parameters)
        {
            return Query(Db(type), sql, parameters);
        }

        public ToadDataAdapter AdapterSpecialExecute(IDbConnection connection, string sql)
        {
            return AdapterSpecialExecute(connection, sql, new IDataParameter[0]);
        }

        /// <summary>Whether values of the type are numbers.</summary>
        public static bool IsNumericType(Type type, object unused)
        {
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(decimal)
                || type == typeof(double) || type == typeof(float) || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte);
        }

        IDataReader IConnection.Query(ConnectionType type, string sql, params object[] parameters) { return Query(type, sql, parameters); }

        /// <summary>Whether values of the type are whole numbers.</summary>
        public static bool IsIntegerType(Type type, object unused)
        {
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
                || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte);
        }

        /// <summary>Whether values of the type are dates or times.</summary>
        public static bool IsDateTime(Type type, object unused) { return type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan); }

        /// <summary>A task that completes after the delay (milliseconds).</summary>
        public static Task Delay(int milliseconds) { return Task.Delay(milliseconds); }
    }
}
