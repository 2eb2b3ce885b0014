/*
 * Models a DB2 LUW audit policy as a node holding a status (Both, Failure, None or Success) for
 * each of eight audit categories, plus two flags. OnCreated fills the category dictionary, and
 * every status property, All, the comparisons and the copy assume those entries exist. SetStatus
 * turns catalog column names and one-letter status codes into enum values. NeedAlterTo and
 * CompareProperties both report an alter when any status or either flag differs. CopyTo writes the
 * statuses key by key into the target's dictionary.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    public class CNS2AuditPolicy_UDB : CNS2NodeWithParentLink
    {
        /// <summary>
        /// Unknown is never stored in the dictionary. It is only the starting value in SetStatus.
        /// </summary>
        public enum Categories : byte { Unknown, Audit, Checking, Context, Execute, Objmaint, Secmaint, Sysadmin, Validate }
        public enum Statuses : byte { Unknown, Both, Failure, None, Success }

        #region Serializable members
        [DataMember]
        private readonly Dictionary<Categories, Statuses> m_Fields = new Dictionary<Categories, Statuses>(8);
        [DataMember]
        private bool m_bExecuteWithData;
        [DataMember]
        private bool m_bErrorTypeIsAudit;
        #endregion

        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            // The cast throws if newState is not an audit policy.
            return NeedAlterTo((CNS2AuditPolicy_UDB)newState);
        }

        private bool NeedAlterTo(CNS2AuditPolicy_UDB oNodeTarget)
        {
            // ErrorTypeIsAudit is checked here as well as in CompareProperties, so both checks
            // react to a change in it.
            if (this.ErrorTypeIsAudit != oNodeTarget.ErrorTypeIsAudit)
            {
                return true;
            }
            // Iterates this node's keys and indexes the other node's dictionary, which throws
            // KeyNotFoundException if that node lacks a key.
            foreach (KeyValuePair<Categories, Statuses> pair in this.m_Fields)
            {
                if (pair.Value != oNodeTarget.m_Fields[pair.Key])
                {
                    return true;
                }
            }
            if (this.m_bExecuteWithData != oNodeTarget.m_bExecuteWithData)
            {
                return true;
            }
            return false;
        }
        #region Properties
        public Dictionary<CNS2AuditPolicy_UDB.Categories, CNS2AuditPolicy_UDB.Statuses> CategoriesDictionary
        {
            get { return m_Fields; }
        }
        /// <summary>
        /// True only when ExecuteWithData is off and every category has the same status as Audit.
        /// Example: all None gives true, and Audit Success with Execute None gives false.
        /// </summary>
        public Boolean All
        {
            get 
            {
                if (m_bExecuteWithData)
                {
                    return false;
                }
                var prev = m_Fields[Categories.Audit];
                foreach (var status in m_Fields.Values)
                {
                    if (status != prev)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        public Statuses StatusAudit
        {
            get { return m_Fields[Categories.Audit]; }
            // The indexer setter adds the entry if it is missing, so setting works even before
            // OnCreated.
            set { m_Fields[Categories.Audit] = value; }
        }
        public Statuses StatusChecking
        {
            get { return m_Fields[Categories.Checking]; }
            set { m_Fields[Categories.Checking] = value; }
        }
        public Statuses StatusContext
        {
            get { return m_Fields[Categories.Context]; }
            set { m_Fields[Categories.Context] = value; }
        }
        public Statuses StatusExecute
        {
            get { return m_Fields[Categories.Execute]; }
            set { m_Fields[Categories.Execute] = value; }
        }
        public Statuses StatusObjmaint
        {
            get { return m_Fields[Categories.Objmaint]; }
            set { m_Fields[Categories.Objmaint] = value; }
        }
        public Statuses StatusSecmaint
        {
            get { return m_Fields[Categories.Secmaint]; }
            set { m_Fields[Categories.Secmaint] = value; }
        }
        public Statuses StatusSysadmin
        {
            get { return m_Fields[Categories.Sysadmin]; }
            set { m_Fields[Categories.Sysadmin] = value; }
        }
        public Statuses StatusValidate
        {
            get { return m_Fields[Categories.Validate]; }
            set { m_Fields[Categories.Validate] = value; }
        }
        public Boolean ExecuteWithData
        {
            get { return m_bExecuteWithData; }
            set { m_bExecuteWithData = value; }
        }
        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.AUDITPOLICY;
            }
        }
        public bool ErrorTypeIsAudit
        {
            get { return m_bErrorTypeIsAudit; }
            set { m_bErrorTypeIsAudit = value; }
        }
        #endregion
        /// <summary>
        /// Each of the eight categories starts as None. Running this twice makes Dictionary.Add
        /// throw, because the keys already exist.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();
            foreach (Categories cat in Enum.GetValues(typeof(Categories)))
            {
                if (cat != Categories.Unknown)
                {
                    m_Fields.Add(cat, Statuses.None);
                }
            }
        }

        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            // Starts from the base result and ORs in NonEqual_AlterNeeds. The loop stops at the
            // first differing status because one flag is enough.
            CNSNode.InnerCompareStatusInd indCompareResult = base.CompareProperties(iNodeTarget, indCompareModifier);
            CNS2AuditPolicy_UDB oNodeTarget = iNodeTarget as CNS2AuditPolicy_UDB;
            if (oNodeTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }
            foreach (KeyValuePair<Categories, Statuses> pair in m_Fields)
            {
                if (pair.Value != oNodeTarget.m_Fields[pair.Key])
                {
                    indCompareResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                    break;
                }
            }
            if (this.m_bExecuteWithData != oNodeTarget.m_bExecuteWithData)
            {
                indCompareResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            if (this.m_bErrorTypeIsAudit != oNodeTarget.m_bErrorTypeIsAudit)
            {
                indCompareResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            return indCompareResult;
        }

        /// <summary>
        /// The status is parsed before the category, so an invalid status throws even when the
        /// category is valid. Example: ("EXECUTESTATUS", "B") sets Execute to Both.
        /// </summary>
        public void SetStatus(String category, String status)
        {
            Statuses eStatus = Statuses.Unknown;
            switch (status)
            {
                case "B":
                    eStatus = Statuses.Both;
                    break;
                case "F":
                    eStatus = Statuses.Failure;
                    break;
                case "N":
                    eStatus = Statuses.None;
                    break;
                case "S":
                    eStatus = Statuses.Success;
                    break;
                default:
                    throw new ArgumentException("Not supported status", "status");
            }
            Categories eCategory = Categories.Unknown;
            switch (category)
            {
                case "AUDITSTATUS":
                    eCategory = Categories.Audit;
                    break;
                case "CONTEXTSTATUS":
                    eCategory = Categories.Context;
                    break;
                case "VALIDATESTATUS":
                    eCategory = Categories.Validate;
                    break;
                case "CHECKINGSTATUS":
                    eCategory = Categories.Checking;
                    break;
                case "SECMAINTSTATUS":
                    eCategory = Categories.Secmaint;
                    break;
                case "OBJMAINTSTATUS":
                    eCategory = Categories.Objmaint;
                    break;
                case "SYSADMINSTATUS":
                    eCategory = Categories.Sysadmin;
                    break;
                case "EXECUTESTATUS":
                    eCategory = Categories.Execute;
                    break;
                default:
                    throw new ArgumentException("Not supported status", "category");
            }
            m_Fields[eCategory] = eStatus;
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2AuditPolicy_UDB oNodeTarget = iNodeTarget as CNS2AuditPolicy_UDB;
            if (oNodeTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }
            // Overwrites the target's entries key by key. Keys the target has that the source
            // lacks are kept.
            foreach (var pair in m_Fields)
            {
                oNodeTarget.m_Fields[pair.Key] = pair.Value;
            }
            oNodeTarget.ExecuteWithData = ExecuteWithData;
            oNodeTarget.ErrorTypeIsAudit = ErrorTypeIsAudit;
        }
    }
}
