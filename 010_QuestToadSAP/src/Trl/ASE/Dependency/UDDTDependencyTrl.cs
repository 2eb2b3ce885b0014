/*
 * Dependency node for a user-defined datatype. It delegates both directions to the
 * UserDefinedDatatypeTrl held in its public field, returning that object's used-by and uses
 * dependency collections, so the field must be set first.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.UDDT;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public class UDDTDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Assigned by the caller after construction; both dependency lists are read from it.
        /// </summary>
        public UserDefinedDatatypeTrl UserDefinedDatatypeTrl;
        #region Constructors
        public UDDTDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        #endregion

        #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
             return UserDefinedDatatypeTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {
            return UserDefinedDatatypeTrl.DependUsesTrl.GetDependences();
        }
        #endregion
    }
}
