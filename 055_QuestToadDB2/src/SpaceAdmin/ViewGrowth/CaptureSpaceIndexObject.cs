/*
 * Gathers an index's space snapshots in the order they are added. It also records the (tablespace
 * name, database partition) pairs the index is related to. The constructor fixes the identifying
 * values, starts NumParts at 1 and creates an empty snapshot list. Callers may then raise NumParts
 * and append snapshots, none of which are checked against the index.
 */
using System.Collections.Generic;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>
    /// An index (per database and data partition) with its captured space history; Schema and
    /// Name are the index's.
    /// </summary>
    public sealed class CaptureSpaceIndexObject
    {
        /// <summary>
        /// KeyValuePair equality compares both parts, with an ordinal, case-sensitive string
        /// compare. Adding ("TS1", 0) twice stores it once, while ("TS1", 1) or ("ts1", 0) are
        /// separate entries.
        /// </summary>
        private readonly HashSet<KeyValuePair<string, short>> relatedTablespaces = new HashSet<KeyValuePair<string, short>>();

        public CaptureSpaceIndexObject(string tablespaceName, short tablespaceType, string tableSchema, string tableName, short dbPartitionNum, int dataPartitionId,
            string schema, string name)
        {
            TablespaceName = tablespaceName;
            TablespaceType = tablespaceType;
            TableSchema = tableSchema;
            TableName = tableName;
            DbPartitionNum = dbPartitionNum;
            DataPartitionId = dataPartitionId;
            Schema = schema;
            Name = name;
            NumParts = 1;
            Snapshots = new List<CaptureSpaceIndexSnapshot>();
        }

        public string TablespaceName { get; private set; }
        public short TablespaceType { get; private set; }
        public string TableSchema { get; private set; }
        public string TableName { get; private set; }
        public short DbPartitionNum { get; private set; }
        public int DataPartitionId { get; private set; }
        public string Schema { get; private set; }
        public string Name { get; private set; }
        public short NumParts { get; set; }
        public List<CaptureSpaceIndexSnapshot> Snapshots { get; private set; }

        public void AddSnapshot(CaptureSpaceIndexSnapshot snapshot)
        {
            Snapshots.Add(snapshot);
        }

        /// <summary>
        /// Adding a pair that is already present leaves the set unchanged.
        /// </summary>
        public void AddRelatedTablespace(string tablespaceName, short dbPartitionNum)
        {
            relatedTablespaces.Add(new KeyValuePair<string, short>(tablespaceName, dbPartitionNum));
        }

        /// <summary>
        /// A match needs the same name and the same partition number: after adding ("TS1", 0), a
        /// query for ("TS1", 2) returns false.
        /// </summary>
        public bool IsRelatedTablespace(string tablespaceName, short dbPartitionNum)
        {
            return relatedTablespaces.Contains(new KeyValuePair<string, short>(tablespaceName, dbPartitionNum));
        }
    }
}
