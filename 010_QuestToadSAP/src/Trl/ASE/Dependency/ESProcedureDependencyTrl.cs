/*
 * Dependency node for an extended stored procedure. It holds no query of its own: both Generate
 * overrides ask the ExtendedStoredProcedureTrl in its public field for that object's used-by or
 * uses dependencies, so the field has to be assigned before either runs.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.Procedure;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public class ESProcedureDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Left unset by the constructor; the caller must assign it before the dependency lists are
        /// generated.
        /// </summary>
        public ExtendedStoredProcedureTrl ExtendedStoredProcedureTrl;
        #region Constructors
        public ESProcedureDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
            
        }
        #endregion

         #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
            return ExtendedStoredProcedureTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {

                return ExtendedStoredProcedureTrl.DependUsesTrl.GetDependences();
        }
        #endregion
    }
}
