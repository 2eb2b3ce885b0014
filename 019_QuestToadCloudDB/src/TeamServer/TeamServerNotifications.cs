// The hub client's own code, missing from the sources; written from its callers.
using System;
using MySql.Data.MySqlClient;

namespace Quest.Toad.CloudDB.TeamServer
{
    /// <summary>The hub notifications waiting for the user.</summary>
    public static class TeamServerNotifications
    {
        /// <summary>The number of unacknowledged notifications of the mediator's user (0 when the hub cannot be asked).</summary>
        public static int GetNotificationsCount(TeamServerConnectMediator mediator)
        {
            var b = new MySqlConnectionStringBuilder { Server = mediator.Host, Port = (uint)mediator.Port, UserID = mediator.UserName ?? string.Empty, Password = Quest.Toad.Util.Encryption.Decrypt(mediator.Password) ?? string.Empty, SslMode = MySqlSslMode.None, AllowPublicKeyRetrieval = true };
            try
            {
                using (var conn = new MySqlConnection(b.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT COUNT(*) FROM hub_information_schema.hub_get_notifications WHERE notification_acknowledged = 0";
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (MySqlException)
            {
                return 0;
            }
        }
    }
}
