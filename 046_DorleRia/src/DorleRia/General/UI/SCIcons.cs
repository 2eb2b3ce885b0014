// Own code: the images of the compare tree's state column (same, different, only in the source, only in the
// target, not compared), by their index in the tree's image list.
namespace DorleRia.General.UI
{
    public static class SCIcons
    {
        public const int SA = 0;
        public const int SD = 1;
        public const int SI = 2;
        public const int SM = 3;
        public const int SN = 4;
    }

    /// <summary>How far a two-sided connect panel is filled.</summary>
    public enum ThreeStateFillStatus
    {
        NotFilled,
        FullFill,
        SchemaNotSetOracle
    }
}
