/*
 * Dependency node for a stored procedure. It delegates both directions to the ProcedureTrl in its
 * public field, returning that object's used-by and uses dependency collections, so the field must
 * be assigned before either Generate method is called.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.Procedure;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public class ProcedureDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Assigned by the caller after construction; the constructor leaves it null.
        /// </summary>
        public ProcedureTrl ProcedureTrl;
        #region Constructors
        public ProcedureDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        #endregion

         #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
            return ProcedureTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {
            
                return ProcedureTrl.DependUsesTrl.GetDependences();
            
           
        }
        #endregion
    }
}
