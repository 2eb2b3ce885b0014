/*
 * Holds one dated row of a tablespace's captured space figures, keyed by tablespace name and
 * partition. The monitor columns are plain settable properties named after the captured columns.
 * Flags are stored as shorts and types or states as strings, exactly as read.
 */
using IBM.Data.DB2Types;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>One captured row of a tablespace's space history (QUEST.SH_TABLESPACES).</summary>
    public sealed class CaptureSpaceTsSnapshot
    {
        /// <summary>
        /// The timestamp, name and partition identify the row. Every other value stays at its
        /// default until assigned.
        /// </summary>
        public CaptureSpaceTsSnapshot(DB2TimeStamp snapshotTimeStamp, string tablespaceName, short tablespacePartition)
        {
            SnapshotTimeStamp = snapshotTimeStamp;
            TablespaceName = tablespaceName;
            TablespacePartition = tablespacePartition;
        }

        public DB2TimeStamp SnapshotTimeStamp { get; private set; }
        public string TablespaceName { get; private set; }
        public short TablespacePartition { get; private set; }

        public long TBSP_ID { get; set; }
        public string TBSP_TYPE { get; set; }
        /// <summary>
        /// The flag columns are kept as short values rather than bool, so any value other than 0 or
        /// 1 is preserved as read.
        /// </summary>
        public short TBSP_USING_AUTO_STORAGE { get; set; }
        public short TBSP_AUTO_RESIZE_ENABLED { get; set; }
        public short RECLAIMABLE_SPACE_ENABLED { get; set; }
        public short AUTO_STORAGE_HYBRID { get; set; }
        public string TBSP_CONTENT_TYPE { get; set; }
        public long TBSP_PAGE_SIZE { get; set; }
        public string TBSP_STATE { get; set; }
        /// <summary>
        /// The page columns count pages, not bytes. A byte figure needs TBSP_PAGE_SIZE: for
        /// example, 1000 used pages at a 4096-byte page size is 4,096,000 bytes.
        /// </summary>
        public long TBSP_USED_PAGES { get; set; }
        public long TBSP_FREE_PAGES { get; set; }
        public long TBSP_USABLE_PAGES { get; set; }
        public long TBSP_TOTAL_PAGES { get; set; }
        public long TBSP_PENDING_FREE_PAGES { get; set; }
        public long TBSP_PAGE_TOP { get; set; }
        public long TBSP_MAX_PAGE_TOP { get; set; }
    }
}
