/*
 * Dependency node for a rule. It has no query of its own: GenerateDependUsedBy and
 * GenerateDependUses return the dependency collections of the RuleTrl stored in its public field,
 * which therefore must be set before generation.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.Rule;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public class RuleDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Not set by the constructor; source of both dependency lists.
        /// </summary>
        public RuleTrl RuleTrl;
        #region Constructors
        public RuleDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        #endregion

        #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
            return RuleTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {
            return RuleTrl.DependUsesTrl.GetDependences();
        }
        #endregion
    }
}
