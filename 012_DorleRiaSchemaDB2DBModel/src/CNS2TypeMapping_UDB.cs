/*
 * Holds one data type mapping for a DB2 LUW model node: a wrapper and server identity, a local
 * data type with its length, scale and bit-data settings, a remote type name with its own bounds,
 * and a direction flag. NeedRecreateTo and CompareProperties both check every one of these values
 * and treat any difference as needing recreation, never an alter. NeedRecreateTo consults the base
 * node first, while CompareProperties adds the base result only when the mapping values all match.
 * CopyTo copies all of them onto another instance, cloning the local type and the remote name.
 * CheckProperties passes the remote name to its own schema check.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Its identity is the full set of mapping settings: there is no alter path, so a change to any
    /// field is reported as recreation.
    /// </summary>
    public class CNS2TypeMapping_UDB : CNS2NodeWithParentLink
    {
        #region Variables
        private string m_sWrapName;
        private string m_sServerName;
        private string m_sServerType;
        private string m_sServerVersion;
        /// <summary>
        /// Created lazily by the LocalType getter with this node as owner; the comparisons and
        /// CopyTo read the field directly, so they depend on it having been created already.
        /// </summary>
        private CNS2Datatype m_LocalType;
        private bool m_bLocalUserDefined;
        private int m_nLocalLowerLen;
        private int m_nLocalUpperLen;
        private short m_nLocalLowerScale;
        private short m_nLocalUpperScale;
        private string m_sLocalPrecScaleRelationship;
        private bool m_bLocalForBitData;
        /// <summary>
        /// Starts as an empty name object; the RemoteType setter keeps this instance when given
        /// null, so it stays non-null unless CopyTo copies a null from another node.
        /// </summary>
        private CNS2FullName m_RemoteType = new CNS2FullName();
        private bool m_bRemoteUserDefined;
        /// <summary>
        /// The remote bounds start at -1 while the local ones start at 0; because every bound takes
        /// part in the equality checks, an unset remote bound does not equal one set to 0.
        /// </summary>
        private int m_nRemoteLowerLen = -1;
        private int m_nRemoteUpperLen = -1;
        private short m_nRemoteLowerScale = -1;
        private short m_nRemoteUpperScale = -1;
        private string m_sRemotePrecScaleRelationship;
        private bool m_sRemoteForBitData;
        /// <summary>
        /// Read and written through MappingDirectionForward; it is part of the mapping identity, so
        /// flipping it forces recreation.
        /// </summary>
        private bool m_bMappingDirection;
        #endregion Variables

        #region Comparison
        /// <summary>
        /// Runs the base check first and only then casts, so a newState of another type throws
        /// InvalidCastException at the cast unless the base check has already returned true.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState)) return true;
            return this.NeedRecreateTo((CNS2TypeMapping_UDB)newState);
        }
        /// <summary>
        /// Strings are compared with != (ordinal value equality, null equal only to null) and
        /// numbers and flags by value; the local type uses its own IsEquals through the root
        /// mapper.
        /// </summary>
        private bool NeedRecreateTo(CNS2TypeMapping_UDB oNodeTarget)
        {
            if (    oNodeTarget.m_sWrapName != this.m_sWrapName
                ||  oNodeTarget.m_sServerName != this.m_sServerName
                ||  oNodeTarget.m_sServerType != this.m_sServerType
                ||  oNodeTarget.m_sServerVersion != this.m_sServerVersion
                ||  !this.m_LocalType.IsEquals(oNodeTarget.m_LocalType, RootManager.Mapper, true)
                ||  oNodeTarget.m_bLocalUserDefined != this.m_bLocalUserDefined
                ||  oNodeTarget.m_nLocalLowerLen != this.m_nLocalLowerLen
                ||  oNodeTarget.m_nLocalUpperLen != this.m_nLocalUpperLen
                ||  oNodeTarget.m_nLocalLowerScale != this.m_nLocalLowerScale
                ||  oNodeTarget.m_nLocalUpperScale != this.m_nLocalUpperScale
                ||  oNodeTarget.m_sLocalPrecScaleRelationship != this.m_sLocalPrecScaleRelationship
                ||  oNodeTarget.LocalForBitData != this.LocalForBitData
                ||  oNodeTarget.m_bRemoteUserDefined != this.m_bRemoteUserDefined
                ||  oNodeTarget.m_nRemoteLowerLen != this.m_nRemoteLowerLen
                ||  oNodeTarget.m_nRemoteUpperLen != this.m_nRemoteUpperLen
                ||  oNodeTarget.m_nRemoteLowerScale != this.m_nRemoteLowerScale
                ||  oNodeTarget.m_nRemoteUpperScale != this.m_nRemoteUpperScale
                ||  oNodeTarget.m_sRemotePrecScaleRelationship != this.m_sRemotePrecScaleRelationship
                ||  oNodeTarget.m_sRemoteForBitData != this.m_sRemoteForBitData
                ||  oNodeTarget.m_bMappingDirection != this.m_bMappingDirection)
                return true;
            // Recreation is needed when exactly one side has a remote name (the XOR), or when both
            // have one and the mapper reports the names unequal; two null names count as equal.
            if ((oNodeTarget.m_RemoteType != null) ^ (this.m_RemoteType != null)
                    || oNodeTarget.m_RemoteType != null
                        && !RootManager.Mapper.AreNamesEqual(this.m_RemoteType, oNodeTarget.m_RemoteType))
                return true;
            return false;
        }
        #endregion Comparison

        #region Properties
        public string WrapName
        {
            get { return this.m_sWrapName; }
            set { this.m_sWrapName = value; }
        }

        public string ServName
        {
            get { return this.m_sServerName; }
            set { this.m_sServerName = value; }
        }

        public string ServType
        {
            get { return this.m_sServerType; }
            set { this.m_sServerType = value; }
        }

        public string ServVersion
        {
            get { return this.m_sServerVersion; }
            set { this.m_sServerVersion = value; }
        }

        public CNS2Datatype LocalType
        {
            // Creates the datatype on first read, owned by this node, and caches it; there is no
            // setter, so callers change the local type through the returned object.
            get { return this.m_LocalType == null ? this.m_LocalType = new CNS2Datatype(this) : this.m_LocalType; }
        }

        public CNS2FullName RemoteType
        {
            get { return this.m_RemoteType; }
            // Assigning null does not drop the stored name: it blanks the existing instance with
            // SetNull, so references already handed out see the change and the field stays
            // non-null. A non-null value replaces the instance outright.
            set
            {
                if (value == null)
                {
                    if (this.m_RemoteType != null)
                        this.m_RemoteType.SetNull();
                }
                else
                    this.m_RemoteType = value;
            }
        }

        public bool RemoteUserDefined
        {
            get { return this.m_bRemoteUserDefined; }
            set { this.m_bRemoteUserDefined = value; }
        }

        public int RemoteLowerLen
        {
            get { return this.m_nRemoteLowerLen; }
            set { this.m_nRemoteLowerLen = value; }
        }

        public int RemoteUpperLen
        {
            get { return this.m_nRemoteUpperLen; }
            set { this.m_nRemoteUpperLen = value; }
        }

        public short RemoteLowerScale
        {
            get { return this.m_nRemoteLowerScale; }
            set { this.m_nRemoteLowerScale = value; }
        }

        public short RemoteUpperScale
        {
            get { return this.m_nRemoteUpperScale; }
            set { this.m_nRemoteUpperScale = value; }
        }

        public string RemotePrecScaleRelationship
        {
            get { return this.m_sRemotePrecScaleRelationship; }
            set { this.m_sRemotePrecScaleRelationship = value; }
        }

        public bool RemoteForBitData
        {
            get { return this.m_sRemoteForBitData; }
            set { this.m_sRemoteForBitData = value; }
        }

        public bool MappingDirectionForward
        {
            get { return this.m_bMappingDirection; }
            set { this.m_bMappingDirection = value; }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.TypeMapping; }
        }

        /// <summary>
        /// Marks this node as belonging to the DB2 LUW model.
        /// </summary>
        public override DBInd DBType
        {
            get { return DBInd.LUW; }
        }

        public bool LocalForBitData
        {
            get { return this.m_bLocalForBitData; }
            set { this.m_bLocalForBitData = value; }
        }
        #endregion Properties
        
        #region Methods
        /// <summary>
        /// Copies base state first, then every field; a target of another type keeps only the base
        /// copy and no exception is raised. The local type and remote name are cloned so the target
        /// does not share them with the source, while strings and value fields are assigned
        /// directly.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            var tpnTarget = iNodeTarget as CNS2TypeMapping_UDB;
            if (tpnTarget == null) return;
            tpnTarget.m_sWrapName = this.m_sWrapName;
            tpnTarget.m_sServerName = this.m_sServerName;
            tpnTarget.m_sServerType = this.m_sServerType;
            tpnTarget.m_sServerVersion = this.m_sServerVersion;
            tpnTarget.m_LocalType = this.m_LocalType.Clone();
            tpnTarget.m_bLocalUserDefined = this.m_bLocalUserDefined;
            tpnTarget.m_nLocalLowerLen = this.m_nLocalLowerLen;
            tpnTarget.m_nLocalUpperLen = this.m_nLocalUpperLen;
            tpnTarget.m_nLocalLowerScale = this.m_nLocalLowerScale;
            tpnTarget.m_nLocalUpperScale = this.m_nLocalUpperScale;
            tpnTarget.m_sLocalPrecScaleRelationship = this.m_sLocalPrecScaleRelationship;
            tpnTarget.LocalForBitData = this.LocalForBitData;
            tpnTarget.m_RemoteType = this.m_RemoteType == null ? null : this.m_RemoteType.Clone();
            tpnTarget.m_bRemoteUserDefined = this.m_bRemoteUserDefined;
            tpnTarget.m_nRemoteLowerLen = this.m_nRemoteLowerLen;
            tpnTarget.m_nRemoteUpperLen = this.m_nRemoteUpperLen;
            tpnTarget.m_nRemoteLowerScale = this.m_nRemoteLowerScale;
            tpnTarget.m_nRemoteUpperScale = this.m_nRemoteUpperScale;
            tpnTarget.m_sRemotePrecScaleRelationship = this.m_sRemotePrecScaleRelationship;
            tpnTarget.m_sRemoteForBitData = this.m_sRemoteForBitData;
            tpnTarget.m_bMappingDirection = this.m_bMappingDirection;
        }

        /// <summary>
        /// Unlike NeedRecreateTo this validates its argument: null throws ArgumentNullException and
        /// a node of another type throws ArgumentException.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget,
                                                                                CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            if (iNodeTarget == null)
                throw new ArgumentNullException("iNodeTarget");

            var tpnTarget = iNodeTarget as CNS2TypeMapping_UDB;
            if (tpnTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");

            CNSNode.InnerCompareStatusInd iResult = CNSNode.InnerCompareStatusInd.Equal;

            // Any difference in the mapping fields returns at once with NonEqual_RecreationNeeds
            // and skips base.CompareProperties, so base-level differences are not added in that
            // case.
            if (tpnTarget.m_sWrapName != this.m_sWrapName
                || tpnTarget.m_sServerName != this.m_sServerName
                || tpnTarget.m_sServerType != this.m_sServerType
                || tpnTarget.m_sServerVersion != this.m_sServerVersion
                || !this.m_LocalType.IsEquals(tpnTarget.m_LocalType, RootManager.Mapper, true)
                || tpnTarget.m_bLocalUserDefined != this.m_bLocalUserDefined
                || tpnTarget.m_nLocalLowerLen != this.m_nLocalLowerLen
                || tpnTarget.m_nLocalUpperLen != this.m_nLocalUpperLen
                || tpnTarget.m_nLocalLowerScale != this.m_nLocalLowerScale
                || tpnTarget.m_nLocalUpperScale != this.m_nLocalUpperScale
                || tpnTarget.m_sLocalPrecScaleRelationship != this.m_sLocalPrecScaleRelationship
                || tpnTarget.LocalForBitData != this.LocalForBitData
                || tpnTarget.m_bRemoteUserDefined != this.m_bRemoteUserDefined
                || tpnTarget.m_nRemoteLowerLen != this.m_nRemoteLowerLen
                || tpnTarget.m_nRemoteUpperLen != this.m_nRemoteUpperLen
                || tpnTarget.m_nRemoteLowerScale != this.m_nRemoteLowerScale
                || tpnTarget.m_nRemoteUpperScale != this.m_nRemoteUpperScale
                || tpnTarget.m_sRemotePrecScaleRelationship != this.m_sRemotePrecScaleRelationship
                || tpnTarget.m_sRemoteForBitData != this.m_sRemoteForBitData
                || tpnTarget.m_bMappingDirection != this.m_bMappingDirection)
                return (iResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds);
            if ((tpnTarget.m_RemoteType != null) ^ (this.m_RemoteType != null)
                    || tpnTarget.m_RemoteType != null
                        && !RootManager.Mapper.AreNamesEqual(this.m_RemoteType, tpnTarget.m_RemoteType))
                return (iResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds);
            // Reached only when every mapping field and the remote name match; the result is then
            // whatever the base comparison reports.
            iResult |= base.CompareProperties(iNodeTarget, indCompareModifier);
            return iResult;
        }

        /// <summary>
        /// Base checks run first; the remote name is then checked against this node, and a null
        /// remote name is skipped.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            if (m_RemoteType != null)
                m_RemoteType.CheckSchema(this);
        }
        #endregion Methods
    }
}
