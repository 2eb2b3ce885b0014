using System.Collections.Generic;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>A tablespace (one per database partition) with its captured space history.</summary>
    public sealed class CaptureSpaceTsObject
    {
        public CaptureSpaceTsObject()
        {
            Snapshots = new List<CaptureSpaceTsSnapshot>();
            NumParts = 1;
        }

        public string Name { get; set; }
        public string TablespaceName { get; set; }
        public short TablespacePartition { get; set; }
        /// <summary>Number of database partitions the tablespace has.</summary>
        public short NumParts { get; set; }
        public long PageSize { get; set; }
        public string Type { get; set; }
        public bool Selected { get; set; }
        public List<CaptureSpaceTsSnapshot> Snapshots { get; private set; }
    }
}
