// Stand-in for the desktop host's Local Storage (a local MySQL-family database): tables are kept in the MariaDB server the ODBC connection string names (127.0.0.1 by default).
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Quest.FastData;

namespace Quest.Toad.LocalStorage
{
    public static partial class LocalStorage
    {
        public const int MAX_LENGHT_TABLE_NAME = 64;

        /// <summary>The ODBC connection string of the Local Storage server (TOAD_LOCAL_STORAGE_ODBC overrides it).</summary>
        public static string OdbcConnectionString { get; set; } =
            Environment.GetEnvironmentVariable("TOAD_LOCAL_STORAGE_ODBC") ?? "Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;User=root;Option=3;";

        private static OdbcConnection Open()
        {
            OdbcConnection connection = new OdbcConnection(OdbcConnectionString);
            connection.Open();
            return connection;
        }

        private static string Quote(string name)
        {
            return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
        }

        public static bool ObjectExists(string trlType, string dbName, string objectName)
        {
            using (OdbcConnection connection = Open())
            using (OdbcCommand command = connection.CreateCommand())
            {
                command.CommandText = "select count(*) from information_schema.tables where table_schema = ? and table_name = ?";
                command.Parameters.AddWithValue("schema", dbName ?? string.Empty);
                command.Parameters.AddWithValue("name", objectName ?? string.Empty);
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>Creates the database and table when missing (truncating it when asked) and inserts the rows; runs in the background.</summary>
        public static IAsyncResult SaveLocalStorage(FastTable table, IActiveStorageSource adapter, string databaseName, bool isSnapshot, string tableName, bool truncate)
        {
            return Task.Run(() => Save(table, databaseName, tableName, truncate));
        }

        private static void Save(FastTable table, string databaseName, string tableName, bool truncate)
        {
            // A caller naming no database (the dimensional viewer's "Local Storage", a grid's send-to) saves to the default one, as the destination form offers.
            databaseName = string.IsNullOrEmpty(databaseName) ? "localstorage" : databaseName;
            using (OdbcConnection connection = Open())
            {
                Execute(connection, "create database if not exists " + Quote(databaseName));
                string target = Quote(databaseName) + "." + Quote(tableName);
                Execute(connection, "create table if not exists " + target + " (" +
                    string.Join(", ", table.Columns.Select(c => Quote(c.ColumnName) + " " + SqlType(c.DataType))) + ")");
                if (truncate)
                    Execute(connection, "truncate table " + target);
                string insert = "insert into " + target + " values (" + string.Join(", ", table.Columns.Select(c => "?")) + ")";
                using (OdbcTransaction transaction = connection.BeginTransaction())
                {
                    foreach (FastRow row in table.Rows)
                    {
                        using (OdbcCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = insert;
                            object[] values = row.ItemArray;
                            for (int i = 0; i < values.Length; i++)
                                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        private static void Execute(OdbcConnection connection, string sql)
        {
            using (OdbcCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static string SqlType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return "tinyint(1)";
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32: return "int";
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64: return "bigint";
                case TypeCode.Single:
                case TypeCode.Double: return "double";
                case TypeCode.Decimal: return "decimal(38,10)";
                case TypeCode.DateTime: return "datetime";
                default: return type == typeof(byte[]) ? "longblob" : "longtext";
            }
        }
    }
}
