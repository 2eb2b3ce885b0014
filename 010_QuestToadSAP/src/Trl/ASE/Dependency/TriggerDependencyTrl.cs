/*
 * Dependency node for a trigger, visible only inside this assembly. Both Generate overrides return
 * the used-by or uses dependencies of the TriggerTrl in its public field, which has to be assigned
 * before either is called.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.Trigger;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    class TriggerDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Left unset by the constructor; the caller fills it in before generation.
        /// </summary>
        public TriggerTrl TriggerTrl;
        #region Constructors
        public TriggerDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        #endregion

         #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
            return TriggerTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {           
            return TriggerTrl.DependUsesTrl.GetDependences();
        }
        #endregion
    }
}
