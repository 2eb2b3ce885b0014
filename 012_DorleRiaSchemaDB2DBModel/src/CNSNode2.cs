/*
 * Models two DB2 LUW catalog objects, a workload and a wrapper, as nodes that can copy their state
 * onto another node and report whether reaching a target state needs an ALTER or a full
 * re-creation. Each public NeedAlterTo or NeedRecreateTo override asks the base class first, and
 * only then compares its own properties against the target, which it casts to its own type. The
 * workload keeps connection attributes as lists of values keyed by attribute name, and histogram
 * template names keyed by HistTemplInd. Static helpers translate attribute names between their
 * underscore spelling and the spaced spelling used in scripts, and SetHistTemlate fills templates
 * from one-letter codes.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using DorleRia.General.SysInterfaces;
    using DorleRia.Schema.Common.Pl;
    using DorleRia.Schema.Common.PlInterfaces;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    
    public class CNS2Workload_LUW : CNS2GrantHolder
    {
        private bool m_Enabled;
        private bool m_AllowAccess;
        private string m_ServiceClassName;
        private string m_ParentServiceClassName;
        private bool m_CollectAggactData;
        private indCollectData m_CollectData;
        private bool m_CollectForAllPartitions;
        private short m_evaluationOrder;

        /// <summary>
        /// The cast throws InvalidCastException when newState is not a workload. A base-level
        /// difference short-circuits the property comparison.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            else if (NeedAlterExceptCommentTo((CNS2Workload_LUW)newState))
                return true;
            return false;
        }
        /// <summary>
        /// Returns true at the first difference found. It checks the cheap counts and scalar
        /// settings first, then the template name for each histogram kind, then the connection
        /// attribute value lists.
        /// </summary>
        public bool NeedAlterExceptCommentTo(CNS2Workload_LUW oWorkLoadTarget)
        {

            if (oWorkLoadTarget.ConnectionAttributes.Keys.Count != this.ConnectionAttributes.Keys.Count || oWorkLoadTarget.HistTemlates.Keys.Count != this.HistTemlates.Keys.Count ||
                 oWorkLoadTarget.AllowAccess != this.AllowAccess ||
                 oWorkLoadTarget.Enabled != this.Enabled ||
                 oWorkLoadTarget.ServiceClassName != this.ServiceClassName ||
                 oWorkLoadTarget.ParentServiceClassName != ParentServiceClassName ||
                 oWorkLoadTarget.CollectAggactData != CollectAggactData ||
                 oWorkLoadTarget.CollectMetrics != CollectMetrics ||
                 oWorkLoadTarget.CollectData != CollectData ||
                 oWorkLoadTarget.CollectForAllPartitions != CollectForAllPartitions ||
                 oWorkLoadTarget.Position != Position ||
                 oWorkLoadTarget.EvaluationOrder != EvaluationOrder||
                 oWorkLoadTarget.PositionWorkloadName != PositionWorkloadName||
                 oWorkLoadTarget.CollectLockTimeoutData != CollectLockTimeoutData||
                 oWorkLoadTarget.CollectDeadlockData != CollectDeadlockData||
                 oWorkLoadTarget.CollectLockWaitData != CollectLockWaitData ||
                 oWorkLoadTarget.CollectLockWaitDataForLocksWaitingForMoreThan != CollectLockWaitDataForLocksWaitingForMoreThan ||
                 oWorkLoadTarget.LockWaitUnitOfTime != LockWaitUnitOfTime ||
                 oWorkLoadTarget.CollectUOWData != CollectUOWData)
                return true;

            // Keys come from this node and are read from the target by indexer, so the target must
            // hold every key this node has. Equal counts alone do not make that certain.
            foreach (HistTemplInd oType in HistTemlates.Keys)
            {
                if (HistTemlates[oType] != oWorkLoadTarget.HistTemlates[oType])
                    return true;
            }
            foreach (string sType in oWorkLoadTarget.ConnectionAttributes.Keys)
            {
                // Target keys may use either spelling, so each is normalized to the enum member
                // name before it is looked up in this node; for example "SESSION_USER GROUP"
                // becomes "SESSION_USER_GROUP". This node's keys are therefore expected in
                // underscore form, and an unrecognized name throws from StringToConnectionAttrib.
                string sAttr = StringToConnectionAttrib(sType).ToString();
                if (!this.ConnectionAttributes.ContainsKey(sAttr))
                    return true;
                if (this.ConnectionAttributes[sAttr].Count != oWorkLoadTarget.ConnectionAttributes[sType].Count)
                    return true;
                // With equal counts, each value of this node only has to appear somewhere in the
                // target list, so order does not matter: ["A","B"] against ["B","A"] counts as
                // unchanged.
                for (int i = 0; i < this.ConnectionAttributes[sAttr].Count; i++)
                {
                    if (!oWorkLoadTarget.ConnectionAttributes[sType].Contains(this.ConnectionAttributes[sAttr][i]))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps an attribute name to its list of values. One name can hold several values, added
        /// through AddConnectionAttribute.
        /// </summary>
        private Dictionary<string, IList<string>> m_ConnectionAttributes = new Dictionary<string,IList<string>>();
        private Dictionary<HistTemplInd, string> m_dictHistTeml = new Dictionary<HistTemplInd, string>(5);

        /// <summary>
        /// Seeds every HistTemplInd member with "SYSDEFAULTHISTOGRAM", so the dictionary starts
        /// with one entry per kind and SetHistTemlate only overwrites existing entries.
        /// </summary>
        public CNS2Workload_LUW()
        {
            foreach (HistTemplInd templ in Enum.GetValues(typeof(HistTemplInd)))
            {
                this.HistTemlates.Add(templ, "SYSDEFAULTHISTOGRAM");
            }
        }
        public PositionInd Position { get; set; }

        /// <summary>
        /// Setting the order also forces Position to AT_POSITION, so a Position assigned before
        /// this setter runs is lost.
        /// </summary>
        public short EvaluationOrder
        {
            get { return m_evaluationOrder; }
            set { 
                m_evaluationOrder = value;
                Position = PositionInd.AT_POSITION;
            }
        }
        public string PositionWorkloadName { get; set; }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool AllowAccess
        {
            get { return m_AllowAccess; }
            set { m_AllowAccess = value; }
        }

        public string ServiceClassName
        {
            get { return m_ServiceClassName; }
            set { m_ServiceClassName = value; }
        }

        public string ParentServiceClassName
        {
            get { return m_ParentServiceClassName; }
            set { m_ParentServiceClassName = value; }
        }

        public indCollectAggActivityData CollectAggactData { get; set; }
        public indCollectLockTimeoutData CollectLockTimeoutData{ get; set; }
        public indCollectLockTimeoutData CollectDeadlockData { get; set; }
        public indCollectLockTimeoutData CollectLockWaitData { get; set; }
        public int CollectLockWaitDataForLocksWaitingForMoreThan { get; set; }
        public UnitOfTimeType LockWaitUnitOfTime { get; set; }
        public indCollectUOWData CollectUOWData { get; set; }

        public indCollectData CollectData
        {
            get { return m_CollectData; }
            set { m_CollectData = value; }
        }

        public indCollectAggActivityData CollectMetrics { get; set; }

        public bool CollectForAllPartitions
        {
            get { return m_CollectForAllPartitions; }
            set { m_CollectForAllPartitions = value; }
        }

        public Dictionary<HistTemplInd, string> HistTemlates
        { get { return m_dictHistTeml; } }


        public override DBInd DBType
        {
            get { return DBInd.DB2LUW; }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.WorkLoad;}
        }

        public Dictionary<string, IList<string>> ConnectionAttributes
        {
            get { return m_ConnectionAttributes; }
        }

        /// <summary>
        /// Values are appended without any duplicate check, and the key is stored as given, not
        /// normalized.
        /// </summary>
        public void AddConnectionAttribute(string sKey, string sValue)
        {
            if (ConnectionAttributes.ContainsKey(sKey))
                ConnectionAttributes[sKey].Add(sValue);
            else
            {
                IList<string> listVal = new List<string>();
                listVal.Add(sValue);
                ConnectionAttributes.Add(sKey, listVal);
            }
        }

        /// <summary>
        /// When the target is not a workload, only the base part is copied.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2Workload_LUW oT = iNodeTarget as CNS2Workload_LUW;
            if (oT == null)
                return;
            oT.PositionWorkloadName = this.PositionWorkloadName;
            // EvaluationOrder is assigned before Position because its setter resets Position to
            // AT_POSITION. The next line then restores the source's actual Position.
            oT.EvaluationOrder = EvaluationOrder;
            oT.Position = Position;
            oT.m_Enabled = m_Enabled;
            oT.m_AllowAccess = m_AllowAccess;
            oT.m_ServiceClassName = m_ServiceClassName;
            oT.m_ParentServiceClassName = m_ParentServiceClassName;
            oT.m_CollectAggactData = m_CollectAggactData;
            oT.m_CollectData = m_CollectData;
            oT.CollectMetrics = CollectMetrics;
            oT.m_CollectForAllPartitions = m_CollectForAllPartitions;
            oT.CollectAggactData = CollectAggactData;
            oT.CollectLockTimeoutData = CollectLockTimeoutData;
            oT.CollectDeadlockData = CollectDeadlockData;
            oT.CollectLockWaitData = CollectLockWaitData;
            oT.CollectLockWaitDataForLocksWaitingForMoreThan = CollectLockWaitDataForLocksWaitingForMoreThan;
            oT.CollectUOWData = CollectUOWData;
            oT.LockWaitUnitOfTime = LockWaitUnitOfTime;
            // Each list is copied into a new List so the two nodes do not share value lists. The
            // target's attributes are not cleared first, so Dictionary.Add throws
            // ArgumentException if the target already has a key.
            foreach (string sType in m_ConnectionAttributes.Keys)
            {
                List<string> lVal = new List<string>();
                lVal.AddRange(m_ConnectionAttributes[sType]);
                oT.m_ConnectionAttributes.Add(sType, lVal);
            }
            // Cleared first because the target's constructor already added every template kind,
            // and Add would otherwise throw on the duplicate keys.
            oT.HistTemlates.Clear();
            foreach (KeyValuePair<HistTemplInd,string> oKV in this.HistTemlates)
            {
                oT.HistTemlates.Add(oKV.Key, oKV.Value);
            }
        }
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
        }

        /// <summary>
        /// The match is case-sensitive. It accepts both the underscore and the spaced spelling of
        /// the multi-word names and throws a plain Exception for anything else.
        /// </summary>
        public static ConnectionAttrib StringToConnectionAttrib(string name)
        {
            switch (name)
            {
                case "ADDRESS": return ConnectionAttrib.ADDRESS;
                case "APPLNAME": return ConnectionAttrib.APPLNAME;
                case "SYSTEM_USER": return ConnectionAttrib.SYSTEM_USER;
                case "SESSION_USER": return ConnectionAttrib.SESSION_USER;
                case "SESSION_USER_GROUP":
                case "SESSION_USER GROUP": return ConnectionAttrib.SESSION_USER_GROUP;
                case "SESSION_USER_ROLE":
                case "SESSION_USER ROLE": return ConnectionAttrib.SESSION_USER_ROLE;
                case "CURRENT_CLIENT_USERID":
                case "CURRENT CLIENT_USERID": return ConnectionAttrib.CURRENT_CLIENT_USERID;
                case "CURRENT_CLIENT_APPLNAME":
                case "CURRENT CLIENT_APPLNAME": return ConnectionAttrib.CURRENT_CLIENT_APPLNAME;
                case "CURRENT_CLIENT_WRKSTNNAME":
                case "CURRENT CLIENT_WRKSTNNAME": return ConnectionAttrib.CURRENT_CLIENT_WRKSTNNAME;
                case "CURRENT_CLIENT_ACCTNG":
                case "CURRENT CLIENT_ACCTNG": return ConnectionAttrib.CURRENT_CLIENT_ACCTNG;
            }
            throw new Exception("invalid value passed in StringToConnectionAttrib()");
        }

        /// <summary>
        /// Maps either spelling to the form written into scripts. Single-word names come back
        /// unchanged and multi-word ones in spaced form; for example "CURRENT_CLIENT_ACCTNG" gives
        /// "CURRENT CLIENT_ACCTNG". Unknown names throw.
        /// </summary>
        public static string ConnectionAttribStringToScriptString(string name)
        {
            switch (name)
            {
                case "ADDRESS": return ConnectionAttrib.ADDRESS.ToString();
                case "APPLNAME": return ConnectionAttrib.APPLNAME.ToString();
                case "SYSTEM_USER": return ConnectionAttrib.SYSTEM_USER.ToString();
                case "SESSION_USER": return ConnectionAttrib.SESSION_USER.ToString();
                case "SESSION_USER_GROUP":
                case "SESSION_USER GROUP": return "SESSION_USER GROUP";
                case "SESSION_USER_ROLE":
                case "SESSION_USER ROLE": return "SESSION_USER ROLE";
                case "CURRENT_CLIENT_USERID":
                case "CURRENT CLIENT_USERID": return "CURRENT CLIENT_USERID";
                case "CURRENT_CLIENT_APPLNAME":
                case "CURRENT CLIENT_APPLNAME": return "CURRENT CLIENT_APPLNAME";
                case "CURRENT_CLIENT_WRKSTNNAME":
                case "CURRENT CLIENT_WRKSTNNAME": return "CURRENT CLIENT_WRKSTNNAME";
                case "CURRENT_CLIENT_ACCTNG":
                case "CURRENT CLIENT_ACCTNG": return "CURRENT CLIENT_ACCTNG";
            }
            throw new Exception("invalid value passed in ConnectionAttribStringToScriptString()");
        }

        /// <summary>
        /// Unrecognized codes fall through the switch and leave the templates unchanged. For
        /// example, "Q" with "H1" sets the Activity_Queuetime entry to "H1".
        /// </summary>
        public void SetHistTemlate(string ch, string histName)
        {
            switch (ch)
            { 
                case "C":
                    m_dictHistTeml[HistTemplInd.Activity_Estimatedcost] = histName;
                    break;
                case "E":
                    m_dictHistTeml[HistTemplInd.Activity_Executetime] = histName;
                    break;
                case "I":
                    m_dictHistTeml[HistTemplInd.Activity_Interarrivaltime] = histName;
                    break;
                case "L":
                    m_dictHistTeml[HistTemplInd.Activity_Lifetime] = histName;
                    break;
                case "Q":
                    m_dictHistTeml[HistTemplInd.Activity_Queuetime] = histName;
                    break;
            }
        }
    }
	
    public class CNS2Wrapper_UDB : CNS2NodeWithParentLink
    {
        private bool m_bRelational;
        private string m_sLibrary;
        private int m_nVersion;

        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            // The cast makes the call bind to the private overload that takes CNS2Wrapper_UDB
            // instead of recursing into this override. A target of another type throws
            // InvalidCastException.
            return NeedAlterTo((CNS2Wrapper_UDB)newState);
        }
        private bool NeedAlterTo(CNS2Wrapper_UDB oTarget)
        {
            // Options are compared by key rather than by position, so the same options in a
            // different order still count as equal. Counts are checked first so that the one-way
            // key check also catches extra keys in the target.
            if (Options.Count != oTarget.Options.Count)
                return true;

            for (int i = 0; i < Options.Count; i++)
            {
                string key = Options.Keys[i];
                if (!oTarget.Options.ContainsKey(key))
                    return true;
                else if (Options[key] != oTarget.Options[key])
                    return true;
            }

            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2Wrapper_UDB)newState);
        }
        private bool NeedRecreateTo(CNS2Wrapper_UDB oTarget)
        {
            // Only Library and Relational decide recreation here; Version takes part in neither of
            // this class's checks.
            if (Library != oTarget.Library || Relational != oTarget.Relational)
                return true;
            return false;
        }

        public bool Relational
        {
            get { return m_bRelational; }
            set { m_bRelational = value; }
        }

        public string Library
        {
            get { return m_sLibrary; }
            set { m_sLibrary = value; }
        }

        public int Version
        {
            get { return m_nVersion; }
            set { m_nVersion = value; }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.WrapperUserDefinedFunction; }
        }
        public override DBInd DBType
        {
            get { return DBInd.DB2LUW; }
        }

        /// <summary>
        /// When the target is not a wrapper, only the base state is copied.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Wrapper_UDB oT = iNodeTarget as CNS2Wrapper_UDB;
            if (oT == null)
                return;

            oT.m_bRelational = m_bRelational;
            oT.m_sLibrary    = m_sLibrary;
            oT.m_nVersion    = m_nVersion;
        }
    }
}
