/*
 * Dependency node for a table: the uses and used-by lists come from GetDependences on TableTrl's
 * two dependency nodes. TableTrl must be assigned first, because it is dereferenced directly.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Dependency
{
    public class TableDependencyTrl : BaseDependencyTrl
    {
        public TableTrl TableTrl;

        public TableDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        { }

        protected override TrlCollection GenerateDependUsedBy()
        {
            return TableTrl.DependUsedByTrl.GetDependences();
        }

        protected override TrlCollection GenerateDependUses()
        {
            return TableTrl.DependUsesTrl.GetDependences();
        }
    }
}
