/*
 * Models DB2 aliases as nodes that point to a target object, with UDB and z/OS variants. The
 * abstract base stores the raw target NodeId and maps it on each read. Its recreate check, copy
 * and property checks all work on that target. The UDB variant enables automatic revalidation. The
 * z/OS variant adds a label and a location, and CheckProperties turns an empty location into null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// KnownType lets the data-contract serializer accept CNS2FullName instances in the serialized
    /// members.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CNS2FullName))]
    public abstract class CNS2Alias : CNS2NodeSubSchema
    {
        #region Serializable members
        [DataMember]
        private NodeId m_Target;
        #endregion

        #region Variables
        [DataMember]
        private String m_sAliasType;
        #endregion

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            // The cast throws InvalidCastException when newState is not an alias.
            return NeedRecreateTo((CNS2Alias)newState);
        }

        bool NeedRecreateTo(CNS2Alias oTarget)
        {
            // Both sides are compared after mapping, so targets that map to the same NodeId need
            // no recreate.
            if (!Target.Equals(oTarget.Target))
                return true;
            return false;
        }

        #region Properties
        public NodeId Target
        {
            get { return GetMapped(m_Target, null); }
            set { m_Target = value; }
        }
        public String AliasType
        {
            // The value is read from RealFullID.Version.
            get { return RealFullID.Version; }
        }
        #endregion

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.ALIAS;
            }
        }

        /// <summary>
        /// The base alias has no database type of its own. The UDB and z/OS subclasses override it.
        /// </summary>
        public override DBInd DBType
        {
            get
            {
                return DBInd.UNKNOWN;
            }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2Alias iNodeTargetCasted = iNodeTarget as CNS2Alias;
            if (iNodeTargetCasted == null)
                return;
            iNodeTargetCasted.m_sAliasType = this.m_sAliasType;

            // Copies the raw, unmapped target, so the receiving node applies its own mapping when
            // Target is read.
            iNodeTargetCasted.m_Target = this.m_Target;
        }

        public override void CheckProperties(List<String> lMessages)
        {
            base.CheckProperties(lMessages);
            // A null or empty target name adds the Msg_AliasTargetEmpty message, filled in with
            // the quoted alias name.
            if (String.IsNullOrEmpty(m_Target.Name))
                lMessages.Add(PLHelper.GetResString("Msg_AliasTargetEmpty", NameQuoted));
        }
    }

    public class CNS2Alias_UDB : CNS2Alias
    {
        public override DBInd DBType
        {
            get
            {
                return DBInd.UDB;
            }
        }
        
        /// <summary>
        /// UDB aliases report that they support automatic revalidation.
        /// </summary>
        public override bool SupportsAutomaticRevalidation
        {
            get
            {
                return true;
            }
        }
    }

    [DataContract]
    public class CNS2Alias_ZOS : CNS2Alias, ILabeled
    {
        #region Serializable members
        [DataMember]
        private String m_sLabel;
        [DataMember]
        private String m_sLocation;
        #endregion

        #region Properties
        public String Location
        {
            get { return m_sLocation; }
            set { m_sLocation = value; }
        }
        public String Label
        {
            get { return m_sLabel; }
            set { m_sLabel = value; }
        }
        #endregion

        public override DBInd DBType
        {
            get
            {
                return DBInd.ZOS;
            }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2Alias_ZOS iNodeTargetCasted = iNodeTarget as CNS2Alias_ZOS;
            if (iNodeTargetCasted == null)
                return;
            iNodeTargetCasted.m_sLocation = this.m_sLocation;
            iNodeTargetCasted.m_sLabel = this.m_sLabel;            
        }
        public override void CheckProperties(List<String> lMessages)
        {
            base.CheckProperties(lMessages);
            // Along with checking, this normalizes the value: an empty location becomes null, so
            // later comparisons and copies see null.
            if (m_sLocation == String.Empty)
                m_sLocation = null;
        }
    }
}
