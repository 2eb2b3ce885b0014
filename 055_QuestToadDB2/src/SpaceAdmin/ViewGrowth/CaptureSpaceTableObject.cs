/*
 * Gathers a table's space snapshots in the order they are added, together with the set of
 * (tablespace name, database partition) pairs it is related to. The identifying values are fixed
 * at construction and NumParts starts at 1. Unlike the index variant, this class is not sealed, so
 * it can be derived from.
 */
using System.Collections.Generic;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>
    /// A table (per database and data partition) with its captured space history and the
    /// tablespaces (name and partition) its rows were found in.
    /// </summary>
    public class CaptureSpaceTableObject
    {
        /// <summary>
        /// Duplicate pairs collapse into one entry. Names compare case-sensitively, so "TS1" and
        /// "ts1" count as different tablespaces.
        /// </summary>
        private readonly HashSet<KeyValuePair<string, short>> relatedTablespaces = new HashSet<KeyValuePair<string, short>>();

        public CaptureSpaceTableObject(string tablespaceName, short tablespaceType, string schema, string name, short dbPartitionNum, int dataPartitionId)
        {
            TablespaceName = tablespaceName;
            TablespaceType = tablespaceType;
            Schema = schema;
            Name = name;
            DbPartitionNum = dbPartitionNum;
            DataPartitionId = dataPartitionId;
            // NumParts starts at 1 and has a public setter. Nothing in this class ties it to the
            // number of snapshots or related tablespaces.
            NumParts = 1;
            Snapshots = new List<CaptureSpaceTableSnapshot>();
        }

        public string TablespaceName { get; private set; }
        public short TablespaceType { get; private set; }
        public string Schema { get; private set; }
        public string Name { get; private set; }
        public short DbPartitionNum { get; private set; }
        public int DataPartitionId { get; private set; }
        public short NumParts { get; set; }
        public List<CaptureSpaceTableSnapshot> Snapshots { get; private set; }

        /// <summary>
        /// Snapshots are appended in the order they are added. Nothing here sorts them by time or
        /// rejects duplicates.
        /// </summary>
        public void AddSnapshot(CaptureSpaceTableSnapshot snapshot)
        {
            Snapshots.Add(snapshot);
        }

        public void AddRelatedTablespace(string tablespaceName, short dbPartitionNum)
        {
            relatedTablespaces.Add(new KeyValuePair<string, short>(tablespaceName, dbPartitionNum));
        }

        public bool IsRelatedTablespace(string tablespaceName, short dbPartitionNum)
        {
            return relatedTablespaces.Contains(new KeyValuePair<string, short>(tablespaceName, dbPartitionNum));
        }
    }
}
