/*
 * Dependency node for a table. Both Generate overrides forward to the TableTrl in its public field
 * and return that object's used-by or uses dependencies, so the field needs assigning before the
 * lists are generated.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.Table;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public class TableDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Set by the caller after construction; the constructor does not assign it.
        /// </summary>
        public TableTrl TableTrl;
        #region Constructors
        public TableDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        #endregion

         #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
            return TableTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {
            
                return TableTrl.DependUsesTrl.GetDependences();
        }
        #endregion
    }
}
