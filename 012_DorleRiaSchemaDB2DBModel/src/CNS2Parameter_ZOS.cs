/*
 * Extends the DB2 parameter with a z/OS encoding, a table-like reference and its column number.
 * NeedRecreateTo adds encoding and locator checks after the base comparisons, and CopyTo clones
 * the table-like name so source and target do not share it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    public class CNS2Parameter_ZOS : CNS2Parameter
    {
        #region methods
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            CNS2Parameter_ZOS oSecond = (CNS2Parameter_ZOS)newState;
            return NeedRecreateTo(oSecond);
        }


        /// <summary>
        /// An encoding difference forces a recreate unless the IgnoreParmCodepage setting is on or
        /// the base type is CHAR, VARCHAR or LVARCHAR; a locator difference always does. Example:
        /// INTEGER parameters with different encodings need a recreate, VARCHAR ones do not.
        /// </summary>
        private bool NeedRecreateTo(CNS2Parameter_ZOS oTargetZOS)
        {
            if ((!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreParmCodepage) &&
                Encoding != oTargetZOS.Encoding &&
                Datatype.BaseTypeInd != DataTypeInd.CHAR &&
                Datatype.BaseTypeInd != DataTypeInd.VARCHAR &&
                Datatype.BaseTypeInd != DataTypeInd.LVARCHAR)
                || AsLocator != oTargetZOS.AsLocator)
                return true;

            return false;
        }

        #endregion
        #region setters and getters
        [DataMember]
        private DB2EncodingInd m_indEncoding;
        /// <summary>
        /// Declared without new, this hides the base Encoding auto-property, so a reference typed
        /// as CNS2Parameter reads a separate value.
        /// </summary>
        public DB2EncodingInd Encoding
        {
            get => m_indEncoding;
            set => m_indEncoding = value;
        }

        [DataMember]
        private CNS2FullName m_TableLike = new CNS2FullName();
        public CNS2FullName TableLike
        {
            get => m_TableLike;
            // Null is never stored; the setter calls SetNull on the current instance instead,
            // which keeps TableLike and the CheckProperties call non-null.
            set
            {
                if (value == null)
                    m_TableLike.SetNull();
                else
                    m_TableLike = value;
            }
        }
        [DataMember]
        private int m_nTableColNumber = 0;
        public int TableColNumber
        {
            get => m_nTableColNumber;
            set => m_nTableColNumber = value;
        }
        [DataMember]
        private bool m_bTableLike = false;
        public bool IsTableLike
        {
            get => m_bTableLike;
            set => m_bTableLike = value;
        }
        #endregion
        #region Implementation of ICNSNode
        public override DBInd DBType => DBInd.UDB_ZOS;
        #endregion

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            if (!(iNodeTarget is CNS2Parameter_ZOS oTo))
                return;
            oTo.m_indEncoding = m_indEncoding;
            oTo.m_TableLike = m_TableLike.Clone();
            oTo.m_nTableColNumber = m_nTableColNumber;
            oTo.m_bTableLike = m_bTableLike;
        }

        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            m_TableLike?.CheckSchema(this);

        }
    }
}
