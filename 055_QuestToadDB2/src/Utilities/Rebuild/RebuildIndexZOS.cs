using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Rebuild
{
    /// <summary>The z/OS REBUILD INDEX utility dialog.</summary>
    public class RebuildIndexZOS : BaseUtilForm
    {
        /// <summary>What the utility was started for: chosen indexes, or all indexes of tablespaces.</summary>
        public enum Mode
        {
            Index,
            Tablespace
        }
    }
}
