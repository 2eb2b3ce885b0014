using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Triggers
{
    /// <summary>The node of a DML trigger of a table or view (TRL type DMLTRIGGER).</summary>
    public class DMLTriggersTrl : SqlObjectTrl
    {
        public const string TrlType = "DMLTRIGGER";

        public DMLTriggersTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }
    }
}
