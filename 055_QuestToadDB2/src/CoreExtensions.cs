using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.DB2
{
    /// <summary>What the DB2 code asks of any connection: which DB2 it is on, and a connection outside the editor's transaction.</summary>
    public static class CoreExtensions
    {
        /// <summary>Whether the connection is to DB2 for Linux, UNIX and Windows.</summary>
        public static bool IsLuw(this IConnection connection)
        {
            return connection != null && connection.Type == DB2ObjectTypeInfo.DB2;
        }

        /// <summary>Whether the connection is to DB2 for z/OS.</summary>
        public static bool IsZos(this IConnection connection)
        {
            return connection != null && connection.Type == DB2ObjectTypeInfo.DB2ZOS;
        }

        /// <summary>A physical connection that is not in the editor's transaction (released with Release).</summary>
        public static IDbConnection DbWithoutTransaction(this IConnection connection)
        {
            return ((Connection)connection).DbWithoutTransaction();
        }

        /// <summary>Runs a query with its parameters on the connection and returns its rows.</summary>
        public static Quest.FastData.FastTable ExecuteQuery(this IConnection connection, string sql, params object[] parameters)
        {
            return ((Connection)connection).QueryTable(sql, parameters);
        }

        /// <summary>Whether the DB2 database is partitioned (more than one database partition).</summary>
        public static bool IsDPF(this IConnection connection)
        {
            DB2ToadConnection db2Connection = connection as DB2ToadConnection;
            return db2Connection != null && db2Connection.IsDPF();
        }

        /// <summary>Whether the node location has extra parts after the object name.</summary>
        public static bool HasExtra(this Quest.Toad.Trl.ITrlParser parser)
        {
            return parser != null && parser.Extra != null && parser.Extra.Length > 0;
        }
    }
}
