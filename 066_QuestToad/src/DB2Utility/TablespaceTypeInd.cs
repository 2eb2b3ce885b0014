/*
 * Tablespace kinds; the descriptive names alias the upper-case ones. For example,
 * NonPartitionedTablespace equals SIMPLE, and None equals Undefined, the zero default.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    [Serializable]
    public enum TablespaceTypeInd
    {
        Undefined,
        LARGE,
        LOB,
        SIMPLE,
        SEGEMENTED,
        PARTITIONED,
        PartitionedTablespace = PARTITIONED,
        SegmentedTablespace = SEGEMENTED,
        LargeTablespace = LARGE,
        LOBTablespace = LOB,
        NonPartitionedTablespace = SIMPLE,
        None = Undefined,
    }
}
