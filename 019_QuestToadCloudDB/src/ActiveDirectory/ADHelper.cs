// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace Quest.Toad.CloudDB.ActiveDirectory
{
    /// <summary>Windows (AD) accounts on the hub: whether the user exists, converting and updating a user.</summary>
    public static class ADHelper
    {
        private static object Scalar(string connectionString, string sql, params object[] values)
        {
            using (var conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>Whether the hub knows the user (asked as the guest account on the hub's port).</summary>
        public static bool UserExistInTeamServer(string userName, string host, int port)
        {
            var b = new MySqlConnectionStringBuilder { Server = host, Port = (uint)port, UserID = "guest", SslMode = MySqlSslMode.None, AllowPublicKeyRetrieval = true };
            object count = Scalar(b.ConnectionString, "SELECT COUNT(*) FROM hub_information_schema.hub_get_all_users WHERE username = @p0", userName);
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>Whether the user has other sessions open on the hub (then the account cannot be converted).</summary>
        public static bool CheckIfUserConnectionExists(IDbConnection connection)
        {
            if (connection.State != ConnectionState.Open) connection.Open();
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(*) FROM information_schema.processlist WHERE user = SUBSTRING_INDEX(CURRENT_USER(), '@', 1) AND id <> CONNECTION_ID()";
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>Makes the hub user one that signs in with its Windows account.</summary>
        public static void ConvertUserToWindowsAuthentication(string connectionString, string userName)
        {
            Scalar(connectionString, "CALL hub_information_schema.hub_user_convert_windows(@p0, @p1)", userName, Environment.UserDomainName);
        }

        public static void UpdateUserDetails(string connectionString, string userName, string fullName, string email)
        {
            Scalar(connectionString, "CALL hub_information_schema.hub_user_modify(@p0, @p1, @p2)", userName, fullName, email);
        }
    }
}
