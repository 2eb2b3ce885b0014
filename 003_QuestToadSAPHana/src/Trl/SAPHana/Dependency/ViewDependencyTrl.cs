/*
 * Dependency node for a view: both lists come from GetDependences on ViewTrl's uses and used-by
 * nodes. ViewTrl must be assigned before either method runs.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Dependency
{
    public class ViewDependencyTrl : BaseDependencyTrl
    {
        public ViewTrl ViewTrl;

        public ViewDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        { }

        protected override TrlCollection GenerateDependUsedBy()
        {
            return ViewTrl.DependUsedByTrl.GetDependences();
        }

        protected override TrlCollection GenerateDependUses()
        {
            return ViewTrl.DependUsesTrl.GetDependences();
        }
    }
}
