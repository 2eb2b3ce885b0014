/*
 * Role node for DB2 for z/OS: reports the z/OS database type, with CopyTo accepting only z/OS role
 * targets.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Role_ZOS : CNS2Role
    {
        #region ICNSNode members

        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Role_ZOS oTarget = iNodeTarget as CNS2Role_ZOS;
            // The base copy has already run on the target when a wrong type is rejected here.
            if (oTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");
        }

        #endregion
    }
}
