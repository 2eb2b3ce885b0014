/*
 * Dependency node for a view. GenerateDependUsedBy and GenerateDependUses return the used-by and
 * uses dependency collections of the ViewTrl in its public field, so that field must be assigned
 * before the lists are generated.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.ASE.View;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public class ViewDependencyTrl : BaseDependencyTrl
    {
        /// <summary>
        /// Not assigned by the constructor; the caller sets it before use.
        /// </summary>
        public ViewTrl ViewTrl;
        #region Constructors
        public ViewDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        #endregion

         #region Override GenerateDependUsedBy method
        protected override TrlCollection GenerateDependUsedBy()
        {
            return ViewTrl.DependUsedByTrl.GetDependences();
        }
        #endregion

        #region Override GenerateDependUses method
        protected override TrlCollection GenerateDependUses()
        {
           
                return ViewTrl.DependUsesTrl.GetDependences();
           
        }
        #endregion
    }
}
