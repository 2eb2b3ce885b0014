/*
 * Dependency node for a trigger, visible only inside this assembly. Both directions call
 * GetDependences on TriggerTrl's matching dependency node, so TriggerTrl must be set before use.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Dependency
{
    internal class TriggerDependencyTrl : BaseDependencyTrl
    {
        public TriggerTrl TriggerTrl;

        public TriggerDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        { }

        protected override TrlCollection GenerateDependUsedBy()
        {
            return TriggerTrl.DependUsedByTrl.GetDependences();
        }

        protected override TrlCollection GenerateDependUses()
        {
            return TriggerTrl.DependUsesTrl.GetDependences();
        }
    }
}
