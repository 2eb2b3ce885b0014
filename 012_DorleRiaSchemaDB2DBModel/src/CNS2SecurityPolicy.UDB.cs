using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.ComponentModel;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Represents DB2 security policy.
    /// </summary>
    [DataContract()]
    public class CNS2SecurityPolicy_UDB : CNS2NodeWithParentLink
    {
        [DataMember()]
        private readonly IList<string> m_ilistComponents = new List<string>();
        [DataMember()]
        private bool m_bRestrictNotAuthWriteSecLabel;
        [DataMember()]
        private bool m_bUseGroup;
        [DataMember()]
        private bool m_bUseRole;

        /// <summary>
        /// Alter is needed if the base node needs it; otherwise newState is cast to this type, so
        /// any other node type throws InvalidCastException here.
        /// </summary>
        public override Boolean NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            return NeedAlterTo((CNS2SecurityPolicy_UDB)newState);
        }

        /// <summary>
        /// On servers older than V9_5 this always returns false, because every property change
        /// there is handled as a recreate by NeedRecreateTo.
        /// </summary>
        private Boolean NeedAlterTo(CNS2SecurityPolicy_UDB oNodeTarget)
        {
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0) //supports automatic revalidation for UDB
            {
                //the only possibility is adding new Component, other properties are preserved by Automatic revalidation
                if (oNodeTarget.m_ilistComponents.Count != m_ilistComponents.Count)
                {
                    // Only a longer target list counts as an alter. A shorter or reordered list is
                    // reported by NeedRecreateTo instead.
                    if (oNodeTarget.m_ilistComponents.Count > m_ilistComponents.Count)
                    {
                        return true;
                    }
                }
                // The three flags can be altered in place on V9_5 and later, so a difference in
                // any of them asks for an alter, not a recreate.
                if (oNodeTarget.m_bRestrictNotAuthWriteSecLabel != m_bRestrictNotAuthWriteSecLabel
                    || oNodeTarget.m_bUseRole != m_bUseRole
                    || oNodeTarget.m_bUseGroup != m_bUseGroup)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Recreate is needed if the base node needs it; otherwise the same cast as in NeedAlterTo
        /// applies.
        /// </summary>
        public override Boolean NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2SecurityPolicy_UDB)newState);
        }

        private Boolean NeedRecreateTo(CNS2SecurityPolicy_UDB oNodeTarget)
        {
            // Before V9_5 the policy cannot be altered, so a changed restrict flag or a changed
            // component count forces a recreate. UseRole and UseGroup are not checked on this
            // path.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) < 0)// doesn't support alter properties 
            {
                if (oNodeTarget.m_bRestrictNotAuthWriteSecLabel != m_bRestrictNotAuthWriteSecLabel
                    || oNodeTarget.m_ilistComponents.Count != m_ilistComponents.Count)
                {
                    return true;
                }
            }
            //even supports automatic revalidation for UDB
            //the only possibility to preserver automatic revalidation is adding new Component.
            if (oNodeTarget.m_ilistComponents.Count < m_ilistComponents.Count)
            {
                return true;
            }
            //all others always needs to be recreated
            for (int i = 0; i < m_ilistComponents.Count; i++)
            {
                if (oNodeTarget.m_ilistComponents[i] != m_ilistComponents[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets list of database components contained within Security Policy.<br/>
        /// </summary>
        /// <value>Reference to collection that stores list of database components contained within Security Policy.</value>
        public IList<string> Components
        {
            get { return m_ilistComponents; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether row access is rejected (true) or 
        /// no label is applied (false)
        /// if the session doesn't have a security label. 
        /// </summary>
        /// <value>
        /// true: row access is rejected.
        /// <br/>false: no label is applied. <br/>
        /// </value>
        public Boolean RestrictNotAuthWriteSecLabel
        {
            get { return m_bRestrictNotAuthWriteSecLabel; }
            set { m_bRestrictNotAuthWriteSecLabel = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the groups given in the security credentials are 
        /// used when comparing to the object's security label. 
        /// </summary>
        /// <value>True if the groups given in the security credentials are used when comparing to the object's security label;<br/>
        ///  False otherwise.</value>
        public Boolean UseGroup
        {
            get { return m_bUseGroup; }
            set { m_bUseGroup = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether he roles given in the security credentials are 
        /// used when comparing to the object's security label.
        /// </summary>
        /// <value>True if the roles given in the security credentials are  used when comparing to the object's security label;<br/> False otherwise.</value>
        public Boolean UseRole
        {
            get { return m_bUseRole; }
            set { m_bUseRole = value; }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.DB2SecurityPolicy; }
        }

        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            // The base copy runs first, so on a type mismatch the base state has already been
            // copied when the exception is thrown.
            var oNodeTarget = iNodeTarget as CNS2SecurityPolicy_UDB;

            if (oNodeTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            oNodeTarget.m_bUseGroup = m_bUseGroup;
            oNodeTarget.m_bUseRole = m_bUseRole;
            oNodeTarget.m_bRestrictNotAuthWriteSecLabel = m_bRestrictNotAuthWriteSecLabel;
            // The list is cleared first so that the target ends up holding exactly the source
            // components, not the union of both lists.
            oNodeTarget.m_ilistComponents.Clear();
            foreach (string LabelComponent in m_ilistComponents)
            {
                oNodeTarget.m_ilistComponents.Add(LabelComponent);
            }
        }

        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget,
        CNSNode.InnerCompareModifierInd indCompareModifier)
        {

            if (iNodeTarget == null)
                throw new ArgumentNullException("iNodeTarget");
            var oNodeTarget = iNodeTarget as CNS2SecurityPolicy_UDB;
            if (oNodeTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            CNSNode.InnerCompareStatusInd iems = CNSNode.InnerCompareStatusInd.Equal;
            // The result must agree with NeedAlterTo and NeedRecreateTo: a shrink or reorder needs
            // a recreate, a pure append or a flag change needs an alter. Base properties are not
            // compared on this branch.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0) //supports automatic revalidation for UDB
            {
                //the only possibility is adding new Component, other properties are preserved by Automatic revalidation
                if (oNodeTarget.m_ilistComponents.Count < m_ilistComponents.Count)
                {
                    return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
                // The target is at least as long here, so index i is valid in both lists.
                for (int i = 0; i < m_ilistComponents.Count; i++)
                {
                    if (oNodeTarget.m_ilistComponents[i] != m_ilistComponents[i])
                    {
                        return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                    }
                }

                if (oNodeTarget.m_ilistComponents.Count > m_ilistComponents.Count)
                {
                    return CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                }
                if (
                    oNodeTarget.m_bRestrictNotAuthWriteSecLabel != m_bRestrictNotAuthWriteSecLabel
                    || oNodeTarget.m_bUseRole != m_bUseRole
                    || oNodeTarget.m_bUseGroup != m_bUseGroup


                    )
                {
                    return CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                }
            }
            else
            {
                // Before V9_5 any difference in the compared properties is reported as a recreate,
                // and base properties are merged in only when these checks pass.
                if (oNodeTarget.m_bRestrictNotAuthWriteSecLabel != m_bRestrictNotAuthWriteSecLabel
                    || oNodeTarget.m_ilistComponents.Count != m_ilistComponents.Count)
                {
                    return iems | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
                for (int i = 0; i < m_ilistComponents.Count; i++)
                {
                    if (oNodeTarget.m_ilistComponents[i] != m_ilistComponents[i])
                    {
                        return iems | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                    }
                }
                // The base result is ORed in, so base flags combine with Equal.
                iems |= base.CompareProperties(iNodeTarget, indCompareModifier);
            }
            return iems;
        }

    }
}
