/*
 * Models a UDB histogram template whose only state of its own is a high bin value. Alter detection
 * runs the base comparison first and then treats any difference in that value as needing an alter.
 * CopyTo copies the base state before the value.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2HistogramTemplate_UDB : CNS2NodeWithParentLink
    {
        long mHighBinValue;

        #region ICNSNode Members
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            // The cast requires newState to be a histogram template; any other node type throws
            // InvalidCastException.
            return NeedAlterTo((CNS2HistogramTemplate_UDB)newState);
        }

        bool NeedAlterTo(CNS2HistogramTemplate_UDB oTarget)
        {
            if (HighBinValue != oTarget.HighBinValue)
                return true;

            return false;
        }
        #endregion

        #region Properties
        public long HighBinValue
        {
            get { return mHighBinValue; }
            set { mHighBinValue = value; }
        }

        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }
        public override SQLObject ItemType
        {
            get { return SQLObject.HistogramTemplate; }
        }

        #endregion

       public override void CopyTo(Schema.Common.PlInterfaces.ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2HistogramTemplate_UDB oNodeTarget = iNodeTarget as CNS2HistogramTemplate_UDB;
            // base.CopyTo has already run when this check fails, so a wrong-typed target may have
            // received base state before the exception.
            if (oNodeTarget == null)
                throw new ArgumentException(@"Wrong type.", "iNodeTarget");
                        
            oNodeTarget.mHighBinValue = mHighBinValue;
        }

    }
}
