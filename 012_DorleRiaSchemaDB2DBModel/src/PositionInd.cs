/*
 * Position choices valued 0 to 3. The display names shorten the two workload members to Before and
 * After, and LAST is the zero default.
 */
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    public enum PositionInd
    {
        [GlobalizedName("Last")]
        LAST = 0,
        [GlobalizedName("Before")]
        BEFORE_WORKLOADNAME = 1,
        [GlobalizedName("After")]
        AFTER_WORKLOADNAME = 2,
        [GlobalizedName("At Position")]
        AT_POSITION = 3,
    }
}
