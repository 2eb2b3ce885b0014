using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Common
{
    /// <summary>One partition of a tablespace or index a z/OS utility can be limited to (PART n).</summary>
    public sealed class UtilityTSParts : DB2BaseUtilObject
    {
        public UtilityTSParts(int partNumber)
        {
            PartNumber = partNumber;
        }

        public int PartNumber { get; private set; }
    }
}
