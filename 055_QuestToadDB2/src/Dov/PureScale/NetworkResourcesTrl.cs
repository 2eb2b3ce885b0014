/*
 * Runs a fixed query over the network resources table function and turns its rows into
 * NetworkResources objects, one per member and adapter. The constructor attaches the shared static
 * query, and GetList reads FastTable to build the list.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>
    /// Reads the active network adapters of the hosts the members run on, one row per member and
    /// adapter.
    /// </summary>
    public class NetworkResourcesTrl : SqlTrl
    {
        public NetworkResourcesTrl(IConnection connection)
            : base(connection.TypeTrl.Location + ("MEMBERS/NETWORK"), connection)
        {
            // _sql is a static field, so its initializer has already run by the time this
            // constructor assigns it.
            this.Sql = _sql;
        }

        /// <summary>One NetworkResources per row, in the order of the table.</summary>
        public List<NetworkResources> GetList()
        {
            List<NetworkResources> list = new List<NetworkResources>();
            // Rows arrive in the order the ORDER BY gives them: by member, then by adapter name.
            foreach (Quest.FastData.FastRow row in this.FastTable)
            {
                list.Add(new NetworkResources
                {
                    Id = Convert.ToInt32(row["MEMBER"]),
                    HostName = Convert.ToString(row["HOST_NAME"]),
                    AdapterName = Convert.ToString(row["ADAPTER_NAME"]),
                    TotalBytesReceived = ToLong(row["TOTAL_BYTES_RECEIVED"]),
                    TotalBytesSend = ToLong(row["TOTAL_BYTES_SENT"]),
                    PacketsReceived = ToLong(row["PACKETS_RECEIVED"]),
                    PacketsSend = ToLong(row["PACKETS_SENT"]),
                    PackedReceiveErrors = ToLong(row["PACKET_RECEIVE_ERRORS"]),
                    PacketsSendErrors = ToLong(row["PACKET_SEND_ERRORS"])
                });
            }
            return list;
        }

        /// <summary>
        /// Turns a null or DBNull counter into 0 instead of throwing. The text columns go through
        /// Convert.ToString, which gives empty text for DBNull.
        /// </summary>
        private static long ToLong(object value)
        {
            return value == null || Convert.IsDBNull(value) ? 0 : Convert.ToInt64(value);
        }

        private static Sql _sql = new Sql(
            typeof(NetworkResourcesTrl),
            "NetworkResources",
            "Network Resources",
            @"SELECT MEMBER, HOST_NAME, ADAPTER_NAME, PACKETS_RECEIVED, PACKETS_SENT, PACKET_RECEIVE_ERRORS,
                     PACKET_SEND_ERRORS, TOTAL_BYTES_RECEIVED, TOTAL_BYTES_SENT
                FROM TABLE(SYSPROC.ENV_GET_NETWORK_RESOURCES()) AS N
               ORDER BY MEMBER, ADAPTER_NAME",
            "DB2",
            "10.1");
    }
}
