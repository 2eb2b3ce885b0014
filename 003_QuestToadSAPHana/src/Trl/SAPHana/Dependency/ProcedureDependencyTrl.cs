/*
 * Dependency node for a procedure: each direction delegates to GetDependences on the matching list
 * held by ProcedureTrl. ProcedureTrl must be assigned before either method runs, or a
 * NullReferenceException follows.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Dependency
{
    public class ProcedureDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Not set by the constructor; the creator assigns it afterwards.
        /// </summary>
        public ProcedureTrl ProcedureTrl;

        public ProcedureDependencyTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        protected override TrlCollection GenerateDependUsedBy()
        {
                return ProcedureTrl.DependUsedByTrl.GetDependences();
        }

        protected override TrlCollection GenerateDependUses()
        {
                return ProcedureTrl.DependUsesTrl.GetDependences();
        }
    }
}
