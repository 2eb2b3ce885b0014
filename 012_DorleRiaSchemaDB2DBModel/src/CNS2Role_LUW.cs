/*
 * Role node for DB2 LUW: reports the LUW database type and rejects non-LUW targets in CopyTo.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Role_LUW : CNS2Role
    {
        public override DBInd DBType
        {
            get { return DBInd.LUW; }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Role_LUW oTarget = iNodeTarget as CNS2Role_LUW;
            // The type check comes after base.CopyTo, so a wrong target may already have been
            // changed when this throws.
            if (oTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");
        }
    }
}
