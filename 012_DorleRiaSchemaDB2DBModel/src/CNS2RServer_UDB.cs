/*
 * Models a remote server definition for the LUW database, holding its wrapper, type, version, user
 * mapping credentials and per-option remarks. It decides whether moving to a new state needs an
 * alter or a recreation. In CompareProperties, a wrapper or type change means recreation. Version,
 * remark, option and user mapping changes call for an alter in NeedAlterTo. CopyTo duplicates
 * every field, and NeedRecreateTo adds no reason beyond the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContractAttribute]
    public class CNS2RServer_UDB : CNS2NodeWithParentLink
    {
        #region  Properties
        /// <summary>
        /// Wrapper and type are compared together: a difference in either makes CompareProperties
        /// report recreation.
        /// </summary>
        [DataMember]
        private string m_sWrapper = null;
        [DataMember]
        private string m_sType = null;
        /// <summary>
        /// Null until set; compared with != so a null version and an empty one count as different.
        /// </summary>
        [DataMember]
        private string m_sVersion = null;
        /// <summary>
        /// User id and password start empty rather than null, so two freshly created nodes compare
        /// equal on them.
        /// </summary>
        [DataMember]
        private string m_sUserId = string.Empty;
        [DataMember]
        private string m_sPassword = string.Empty;
        /// <summary>
        /// Options remarks are keyed by option name; only options that carry a remark have an entry.
        /// </summary>
        [DataMember]
        private Dictionary<string, string> m_dictOptionsRemarks = new Dictionary<string, string>();

        #region AlterNeeds
        /// <summary>
        /// newState is cast to CNS2RServer_UDB, so once the base finds no alter reason, any other
        /// type throws InvalidCastException.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            return NeedAlterTo((CNS2RServer_UDB)newState);
        }
        /// <summary>
        /// Checks stop at the first difference, in this order: version, remark count, option count,
        /// remark values, user mapping fields, then option values. For example, with equal counts
        /// but remark A = x here and A = y in the target, the remark loop returns true.
        /// </summary>
        private bool NeedAlterTo( CNS2RServer_UDB oNodeTarget)
        {
            // version
            if (oNodeTarget.m_sVersion != m_sVersion)
            {
                return true;
            }
            // OptionsRemarks
            if (oNodeTarget.OptionsRemarks.Count != OptionsRemarks.Count)
            {
                return true;
            }
            if (oNodeTarget.Options.Count != Options.Count)
            {
                return true;
            }
            // The remark names are taken from the remarks themselves, whose count was checked
            // equal just above.
            foreach (string sKey in oNodeTarget.OptionsRemarks.Keys)
            {
                if (!OptionsRemarks.ContainsKey(sKey)
                    || OptionsRemarks[sKey] != oNodeTarget.OptionsRemarks[sKey])
                {
                    return true;
                }
            }
            //
            // User Mapping
            //
            if (oNodeTarget.m_sWrapper != m_sWrapper
                || oNodeTarget.m_sType != m_sType
                || oNodeTarget.m_sUserId != m_sUserId
                || oNodeTarget.m_sPassword != m_sPassword)
            {
                return true;
            }
            // With option counts already equal, checking every target key against this node's
            // options is enough to catch added, removed or changed options.
            for (int nI = 0; nI < oNodeTarget.Options.Count; nI++)
            {
                string sKey = oNodeTarget.Options.Keys[nI];
                if (!Options.ContainsKey(sKey)
                    || Options[sKey] != oNodeTarget.Options[sKey])
                {
                    return true;
                }
            }
            return false;

        }
        #endregion

        #region RecreateNeeds
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2RServer_UDB)newState);
        }
        /// <summary>
        /// No server-specific recreation rule exists here; recreation for wrapper or type changes
        /// is signalled through CompareProperties.
        /// </summary>
        private bool NeedRecreateTo(CNS2RServer_UDB oNodeTarget)
        {
            return false;
        }
        #endregion

        public string Wrapper
        {
            get { return m_sWrapper; }
            set { m_sWrapper = value; }
        }
        public string Type
        {
            get { return m_sType; }
            set { m_sType = value; }
        }
        public string Version
        {
            get { return m_sVersion; }
            set { m_sVersion = value; }
        }


        public string UserId
        {
            get { return m_sUserId; }
            set { m_sUserId = value; }
        }
        public string Password
        {
            get { return m_sPassword; }
            set { m_sPassword = value; }
        }
        /// <summary>
        /// Returns the live dictionary with no setter, so remarks are changed in place; CopyTo
        /// gives each copy its own dictionary.
        /// </summary>
        public Dictionary<string, string> OptionsRemarks
        {
            get { return m_dictOptionsRemarks; }
        }        
        #endregion

        #region Overrides

        #region ICNSNode Members

        #region INode Behaviour Members
        /// <summary>
        /// SQL object type
        /// </summary>
        public override SQLObject ItemType
        {
            // The reported item type is Server and the database type is LUW, matching the UDB
            // class name.
            get { return SQLObject.Server; }
        }

        public override DBInd DBType
        {
            get { return DBInd.LUW; }
        }
        #endregion

        /// <summary>
        /// Base fields are copied first, and a target of another type keeps only those. Strings are
        /// assigned as they are, while the remarks dictionary is rebuilt so later edits to one
        /// node's remarks do not show in the other.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            //
            // If specific :
            //
            CNS2RServer_UDB oNodeTarget = iNodeTarget as CNS2RServer_UDB;
            if (oNodeTarget == null)
            {
                return;
            }

            oNodeTarget.m_sWrapper = m_sWrapper;
            oNodeTarget.m_sType = m_sType;
            oNodeTarget.m_sVersion = m_sVersion;
            oNodeTarget.m_sUserId = m_sUserId;
            oNodeTarget.m_sPassword = m_sPassword;
            oNodeTarget.m_dictOptionsRemarks = new Dictionary<string, string>(m_dictOptionsRemarks);
        }
        #endregion

        #region CNSNode Members

        /// <summary>
        /// Builds a flag set. It starts at Equal, and NonEqual_AlterNeeds is ORed in for each later
        /// difference, unless NonEqual_RecreationNeeds is returned at once. A null target throws
        /// ArgumentNullException and a target of another type throws ArgumentException.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            if (iNodeTarget == null)
            {
                throw new ArgumentNullException("iNodeTarget");
            }

            //
            // If specific:
            //

            CNS2RServer_UDB oNodeTarget = iNodeTarget as CNS2RServer_UDB;
            if (oNodeTarget == null)
            {
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            }

            // Set compare status - it will be used to return full status.
            CNSNode.InnerCompareStatusInd status = CNSNode.InnerCompareStatusInd.Equal;


            //
            // Check if recreation needs
            //

            
            if (oNodeTarget.m_sWrapper != m_sWrapper || oNodeTarget.m_sType != m_sType)
            {
                //
                // (recreation needs - will not be alterable!)
                //

                // finish   
                status |= CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                // Returning here skips the base comparison and every alter check, so the result
                // carries only the recreation flag.
                return status;

            }

            //
            // For general part
            //
            status |= base.CompareProperties(iNodeTarget, indCompareModifier);

            //
            // For specific part :
            //
            // version
            if (oNodeTarget.m_sVersion != m_sVersion)
            {
                status |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            // OptionsRemarks
            if (oNodeTarget.OptionsRemarks.Count != OptionsRemarks.Count)
            {
                // Unequal counts already mark an alter, so the per-key remark check runs only when
                // the counts match.
                status |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            else
            {
                foreach (string sKey in oNodeTarget.OptionsRemarks.Keys)
                {
                    if (!OptionsRemarks.ContainsKey(sKey)
                        || OptionsRemarks[sKey] != oNodeTarget.OptionsRemarks[sKey])
                    {
                        status |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                        break;
                    }
                }

            }

            // Options are checked key by key from the target side only, and the loop stops at the
            // first difference because one flag is enough.
            for (int nI = 0; nI < oNodeTarget.Options.Count; nI++)
            {
                string sKey = oNodeTarget.Options.Keys[nI];
                if (!Options.ContainsKey(sKey)
                    || Options[sKey] != oNodeTarget.Options[sKey])
                {
                    status |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                    break;
                }
            }

            return status;
        }
        #endregion


        #endregion
    }
}
