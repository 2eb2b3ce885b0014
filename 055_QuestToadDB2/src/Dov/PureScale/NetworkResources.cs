namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>A network adapter of a member's host (SYSIBMADM.DB2_GET_INSTANCE_INFO network rows).</summary>
    public class NetworkResources
    {
        /// <summary>The member the adapter belongs to.</summary>
        public int Id { get; set; }
    }
}
