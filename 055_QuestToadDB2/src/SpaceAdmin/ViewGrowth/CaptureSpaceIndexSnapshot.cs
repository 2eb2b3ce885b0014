/*
 * Holds one dated row of an index's captured space figures. The constructor sets the identifying
 * values, which stay read-only after that. The size and attribute columns are filled through their
 * setters afterwards.
 */
using IBM.Data.DB2Types;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>
    /// One captured row of an index's space history (QUEST.SH_INDEXES): Schema and Name are the
    /// index's, TableSchema and TableName its table's.
    /// </summary>
    public sealed class CaptureSpaceIndexSnapshot
    {
        /// <summary>
        /// The size properties are not set here. They stay 0, and the string attributes null, until
        /// a caller assigns them.
        /// </summary>
        public CaptureSpaceIndexSnapshot(DB2TimeStamp snapshotTimeStamp, string tablespaceName, short tablespaceType, string tableSchema, string tableName,
            short dbPartitionNum, int dataPartitionId, string schema, string name)
        {
            SnapshotTimeStamp = snapshotTimeStamp;
            TablespaceName = tablespaceName;
            TablespaceType = tablespaceType;
            TableSchema = tableSchema;
            TableName = tableName;
            DbPartitionNum = dbPartitionNum;
            DataPartitionId = dataPartitionId;
            Schema = schema;
            Name = name;
        }

        public DB2TimeStamp SnapshotTimeStamp { get; private set; }
        public string TablespaceName { get; private set; }
        public short TablespaceType { get; private set; }
        public string TableSchema { get; private set; }
        public string TableName { get; private set; }
        public short DbPartitionNum { get; private set; }
        public int DataPartitionId { get; private set; }
        public string Schema { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// PageSize is set separately from the constructor. Like the sizes, it reads 0 until it is
        /// assigned.
        /// </summary>
        public long PageSize { get; set; }

        /// <summary>
        /// These upper-case properties follow the names of the captured columns. The string flags
        /// are stored as read, without conversion.
        /// </summary>
        public string COMPRESS_ATTR { get; set; }
        public string INDEX_COMPRESSED { get; set; }
        public string INDEX_PARTITIONING { get; set; }
        public string INDEX_REQUIRES_REBUILD { get; set; }
        public long INDEX_OBJECT_L_SIZE { get; set; }
        public long INDEX_OBJECT_P_SIZE { get; set; }
        public long RECLAIMABLE_SPACE { get; set; }
    }
}
