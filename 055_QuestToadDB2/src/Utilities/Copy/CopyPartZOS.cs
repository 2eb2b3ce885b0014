/*
 * Records one partition's number and a rollup flag for a copy, as plain settable properties.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Copy
{
    public sealed class CopyPartZOS : DB2BaseUtilObject
    {
        public int PartNumber { get; set; }
        public bool ForceRollup { get; set; }
    }
}
