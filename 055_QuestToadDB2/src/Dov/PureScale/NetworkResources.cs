namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>A network adapter of a member's host (ENV_GET_NETWORK_RESOURCES rows): its traffic and errors.</summary>
    public class NetworkResources
    {
        /// <summary>The member the adapter belongs to.</summary>
        public int Id { get; set; }

        public string HostName { get; set; }
        public string AdapterName { get; set; }
        public long TotalBytesReceived { get; set; }
        public long TotalBytesSend { get; set; }
        public long PacketsReceived { get; set; }
        public long PacketsSend { get; set; }
        public long PackedReceiveErrors { get; set; }
        public long PacketsSendErrors { get; set; }
    }
}
