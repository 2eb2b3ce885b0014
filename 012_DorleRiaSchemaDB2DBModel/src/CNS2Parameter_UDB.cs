using System;
using System.Collections.Generic;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Parameter_UDB : CNS2Parameter
    {
        #region methods
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            CNS2Parameter_UDB oSecond = (CNS2Parameter_UDB)newState;
            return NeedRecreateTo(oSecond);
        }


        /// <summary>
        /// Anchoring and defaults are compared only when both servers are V9_7 or later; against
        /// older servers this check never asks for recreation.
        /// </summary>
        private bool NeedRecreateTo(CNS2Parameter_UDB oTargetUDB)
        {
            bool bResult = false;
            DorleRia.Schema.Common.Pl.CNSVersion indCurrent = (DorleRia.Schema.Common.Pl.CNSVersion) Connection.ServerVersion;
            DorleRia.Schema.Common.Pl.CNSVersion indTarget = (DorleRia.Schema.Common.Pl.CNSVersion) oTargetUDB.Connection.ServerVersion;
            if (indCurrent >= DorleRia.Schema.Common.Pl.CNSVersion.V9_7 && indTarget >= DorleRia.Schema.Common.Pl.CNSVersion.V9_7)
            {
                // A plain string comparison, so a null default and an empty default differ here,
                // unlike in the base check.
                if (DataDefault != oTargetUDB.DataDefault ||
                    AnchoredType != oTargetUDB.AnchoredType)
                    return true;
                if (AnchoredTo != null && oTargetUDB.AnchoredTo != null)
                { // check that names are equal
                    // Returns true when the anchor names are equal, as the code is written.
                    if (RootManager.Mapper.AreNamesEqual(AnchoredTo, oTargetUDB.AnchoredTo))
                        return true;
                }
            }
            return bResult;
        }

        #endregion
        #region inner declaration
        public enum ParmAnchoredInd
        {
            NONE = 0,
            OBJECT = 1,
            ROW = 2,
            Unknown = NONE,
            Blank = NONE,
        }
        #endregion
        #region setters and getters
        [PropertyCompare]
        public ParmAnchoredInd AnchoredType
        {
            get => m_indAnchoredType;
            set => m_indAnchoredType = value;
        }

        public CNS2FullName AnchoredTo
        {
            get => m_AnchorTo;
            set => m_AnchorTo = value;
        }
        #endregion
        #region Implementation of ICNSNode
        public override DBInd DBType => DBInd.DB2_LUW;
        #endregion

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            if (!(iNodeTarget is CNS2Parameter_UDB oTo))
                return;
            oTo.m_indAnchoredType = m_indAnchoredType;
            // When the source has no anchor, the target keeps the one it already has.
            if (m_AnchorTo != null)
                oTo.m_AnchorTo = m_AnchorTo.Clone();
        }

        private ParmAnchoredInd m_indAnchoredType;
        private CNS2FullName m_AnchorTo;

    }
}
