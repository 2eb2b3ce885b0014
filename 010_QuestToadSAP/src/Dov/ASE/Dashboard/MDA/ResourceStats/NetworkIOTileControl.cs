/*
 * Shows the packets and bytes the server has sent and received, as one grid read from
 * monNetworkIO.
 */
namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ResourceStats
{
    /// <summary>Tile with the server's network traffic (monNetworkIO).</summary>
    public class NetworkIOTileControl : SqlGridTileControl
    {
        public NetworkIOTileControl()
            : base("Network I/O", "select PacketsSent, PacketsReceived, BytesSent, BytesReceived from master..monNetworkIO")
        {
        }
    }
}
