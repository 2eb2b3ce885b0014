/*
 * Holds one dated row of a table's captured space figures. The identifying values are set by the
 * constructor and are read-only afterwards. Each size column is a settable long that reads 0 until
 * it is filled.
 */
using IBM.Data.DB2Types;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>One captured row of a table's space history (QUEST.SH_TABLES); sizes are in KB as ADMIN_GET_TAB_INFO gives them.</summary>
    public class CaptureSpaceTableSnapshot
    {
        /// <summary>
        /// Only identity and timestamp are taken here. A size of 0 can therefore mean either that
        /// the value was never assigned or that it was captured as zero.
        /// </summary>
        public CaptureSpaceTableSnapshot(DB2TimeStamp snapshotTimeStamp, string tablespaceName, short tablespaceType, string schema, string name, short dbPartitionNum, int dataPartitionId)
        {
            SnapshotTimeStamp = snapshotTimeStamp;
            TablespaceName = tablespaceName;
            TablespaceType = tablespaceType;
            Schema = schema;
            Name = name;
            DbPartitionNum = dbPartitionNum;
            DataPartitionId = dataPartitionId;
        }

        public DB2TimeStamp SnapshotTimeStamp { get; private set; }
        public string TablespaceName { get; private set; }
        public short TablespaceType { get; private set; }
        public string Schema { get; private set; }
        public string Name { get; private set; }
        public short DbPartitionNum { get; private set; }
        public int DataPartitionId { get; private set; }

        /// <summary>Page size of the tablespace the object is in.</summary>
        public long PageSize { get; set; }

        /// <summary>
        /// The properties come in _L_SIZE and _P_SIZE pairs for each storage object (data, index,
        /// long, LOB, XML), named after the captured columns.
        /// </summary>
        public long DATA_OBJECT_L_SIZE { get; set; }
        public long DATA_OBJECT_P_SIZE { get; set; }
        public long INDEX_OBJECT_L_SIZE { get; set; }
        public long INDEX_OBJECT_P_SIZE { get; set; }
        public long LONG_OBJECT_L_SIZE { get; set; }
        public long LONG_OBJECT_P_SIZE { get; set; }
        public long LOB_OBJECT_L_SIZE { get; set; }
        public long LOB_OBJECT_P_SIZE { get; set; }
        public long XML_OBJECT_L_SIZE { get; set; }
        public long XML_OBJECT_P_SIZE { get; set; }
        /// <summary>
        /// DICTIONARY_SIZE, RECLAIMABLE_SPACE and XML_DICTIONARY_SIZE have no paired column. Their
        /// names also follow the captured row.
        /// </summary>
        public long DICTIONARY_SIZE { get; set; }
        public long RECLAIMABLE_SPACE { get; set; }
        public long XML_DICTIONARY_SIZE { get; set; }
    }
}
