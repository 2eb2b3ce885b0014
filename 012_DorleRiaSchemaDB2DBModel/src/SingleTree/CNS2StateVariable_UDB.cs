using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;

namespace DorleRia.Schema.DB2.DBModel.SingleTree
{
    public class CNS2StateVariable_UDB : CNS2Parameter
    {
        public enum ParmAnchoredInd { NONE, OBJECT, ROW,
        RowTypeInd = ROW, }

        /// <summary>
        /// The cast throws when newState is not a CNS2StateVariable_UDB.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState)) return true;
            return NeedRecreateTo((CNS2StateVariable_UDB)newState);
        }
        private bool NeedRecreateTo(CNS2StateVariable_UDB oTargetUDB)
        {
            var sourceServerVersion = (CNSVersion)Connection.ServerVersion;
            var targetServerVersion = (CNSVersion)oTargetUDB.Connection.ServerVersion;
            // Default and anchoring changes only force recreation when both servers are at version
            // 9.7 or later.
            if (sourceServerVersion >= CNSVersion.V9_7 && targetServerVersion >= CNSVersion.V9_7)
            {
                if (DataDefault != oTargetUDB.DataDefault) return true;
                if (AnchoredType != oTargetUDB.AnchoredType) return true;
                if (this.AnchoredTo != null && oTargetUDB.AnchoredTo != null && this.RootManager.Mapper.AreNamesEqual(this.AnchoredTo, oTargetUDB.AnchoredTo)) return true;
            }
            return false;
        }

        private ParmAnchoredInd m_indAnchoredType;
        [PropertyCompare]
        public ParmAnchoredInd AnchoredType
        {
            get { return m_indAnchoredType; }
            set { m_indAnchoredType = value; }
        }

        private CNS2FullName m_AnchorTo;
        public CNS2FullName AnchoredTo
        {
            get { return m_AnchorTo; }
            set { m_AnchorTo = value; }
        }

        #region iCNSNode
        public override DBInd DBType
        {
            get { return DBInd.CNDB_DB2; }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Does nothing past the base copy when the target is not a state variable; a null
        /// AnchoredTo on this object leaves the target's value unchanged.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2StateVariable_UDB oCopyTo = iNodeTarget as CNS2StateVariable_UDB;
            if (oCopyTo == null) return;

            oCopyTo.m_indAnchoredType = this.m_indAnchoredType;
            if (this.m_AnchorTo != null) oCopyTo.m_AnchorTo = this.m_AnchorTo.Clone();
        }
        #endregion
    }
}
