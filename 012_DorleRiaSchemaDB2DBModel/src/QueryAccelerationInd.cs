/*
 * Declares two enums: hideable properties valued 0 to 4, and query acceleration settings valued 0
 * to 5, where Undefined (0) is separate from None (1).
 */
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    public enum PropertyToHideInd
    {
        Bufferpool_CreateImmediate = 0,
        Tablespace_ZeroPartition_Tracked,
        Tablespace_ZeroPartition_Compressed,
        Tablespace_ZeroPartition_FreePage,
        Tablespace_ZeroPartition_PCTFree,
    }
    public enum QueryAccelerationInd
    {
        Undefined = 0,
        None,
        Enable,
        EnableWithFailback,
        Eligible,
        All,
    }
}
