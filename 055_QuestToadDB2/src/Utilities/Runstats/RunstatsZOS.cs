using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Runstats
{
    /// <summary>The z/OS RUNSTATS utility dialog.</summary>
    public class RunstatsZOS : BaseUtilForm
    {
        /// <summary>RUNSTATS TABLESPACE, RUNSTATS for tables (TABLE ...) or RUNSTATS INDEX.</summary>
        public enum RunstatsTypeEnum
        {
            Tablespace,
            Table,
            Index
        }
    }
}
