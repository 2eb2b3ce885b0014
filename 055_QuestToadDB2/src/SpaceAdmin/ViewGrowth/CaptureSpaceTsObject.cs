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

        /// <summary>Time of the earliest snapshot (null when there is none).</summary>
        public System.DateTime? OldestSnapshotTime
        {
            get
            {
                System.DateTime? oldest = null;
                foreach (CaptureSpaceTsSnapshot snapshot in Snapshots)
                    if (!snapshot.SnapshotTimeStamp.IsNull && (oldest == null || snapshot.SnapshotTimeStamp.Value < oldest.Value))
                        oldest = snapshot.SnapshotTimeStamp.Value;
                return oldest;
            }
        }

        /// <summary>Time of the latest snapshot (null when there is none).</summary>
        public System.DateTime? YoungestSnapshotTime
        {
            get
            {
                System.DateTime? youngest = null;
                foreach (CaptureSpaceTsSnapshot snapshot in Snapshots)
                    if (!snapshot.SnapshotTimeStamp.IsNull && (youngest == null || snapshot.SnapshotTimeStamp.Value > youngest.Value))
                        youngest = snapshot.SnapshotTimeStamp.Value;
                return youngest;
            }
        }
    }
}
