/*
 * Dependency node for a default whose two lists come from the DefaultTrl in its public field. Each
 * Generate method returns that object's used-by or uses dependency collection, so the field has to
 * be assigned before either method runs.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.Default;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public class DefaultDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Not set by the constructor; the caller assigns it, and it supplies both dependency
        /// lists.
        /// </summary>
        public DefaultTrl DefaultTrl;

        #region Constructors
        public DefaultDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        #endregion

        #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
            return DefaultTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {
            return DefaultTrl.DependUsesTrl.GetDependences();
        }
        #endregion
    }
}
