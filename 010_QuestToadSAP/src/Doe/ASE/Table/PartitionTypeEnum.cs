/*
 * Partition kinds: RoundRobin 0, Range 1, List 2, Hash 3. No display names are attached.
 */
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum PartitionType : int
    public enum PartitionType : int
    {
        RoundRobin = 0,
        Range = 1,
        List = 2,
        Hash = 3,
    }
    #endregion
}
