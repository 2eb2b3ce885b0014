using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Repair
{
    /// <summary>The z/OS REPAIR utility dialog.</summary>
    public class Repair : BaseUtilForm
    {
        /// <summary>The kind of object the utility was started for.</summary>
        public enum Mode
        {
            Database,
            Tablespace,
            Table,
            Index
        }
    }
}
