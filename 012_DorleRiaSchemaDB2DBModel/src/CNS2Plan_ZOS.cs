/*
 * Models a DB2 for z/OS plan node: bind options held as properties, ordered package and DBRM
 * member lists, and environments kept in a sorted list keyed by environment id. NeedAlterTo and
 * CompareProperties run the same checks in the same order: scalar options, then list counts, then
 * element-by-element IsEquals, with CCSID skipped while the UseDB2_IBM_CCSID option is on.
 * NeedAlterTo also checks BINDMessageFlag, while CompareProperties reports any own difference as
 * needing recreation. CopyTo copies the plan's own fields and gives the target new list instances,
 * so later edits to one plan's lists do not show in the other. The nested PackageId and DBRM
 * classes hold list entries with field-wise Clone and IsEquals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Plan_ZOS : CNS2NodeWithParentLink
    {

        #region ICNSNode implementation
        /// <summary>
        /// The base decision comes first; the plan compares its own bind options and member lists
        /// only when the base sees no need to alter.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState)) return true;
            else
                return NeedAlterTo((CNS2Plan_ZOS)newState);
        }

        #endregion

        #region Utility methods
        private bool NeedAlterTo(CNS2Plan_ZOS oNodeTarget)
        {
            // Strings are compared with C# value equality, so case and null count: a qualifier "A"
            // against "a" already means an alter. CCSID is compared only while UseDB2_IBM_CCSID is
            // off; with it on, two plans that differ only in CCSID give false here. Owner,
            // Encoding, Roundings, ConcurrAccessRes, PathDefault, EnableAll and ActionType are not
            // among the compared values.
            if (oNodeTarget.Qualifier != Qualifier ||
                oNodeTarget.DeferedPrep != DeferedPrep ||
                oNodeTarget.AquiredAtAllocation != AquiredAtAllocation ||
                oNodeTarget.CacheSize != CacheSize ||
                oNodeTarget.CurrentData != CurrentData ||
                oNodeTarget.CurrentServer != CurrentServer ||
                oNodeTarget.DBProtocolDRDA != DBProtocolDRDA ||
                oNodeTarget.Degree != Degree ||
                oNodeTarget.Disconnect != Disconnect ||
                oNodeTarget.DynamicRulesOnBind != DynamicRulesOnBind ||
                (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UseDB2_IBM_CCSID) && oNodeTarget.CCSID != CCSID) ||
                oNodeTarget.Explained != Explained ||
                oNodeTarget.ImmediateWrite != ImmediateWrite ||
                oNodeTarget.Isolation != Isolation ||
                oNodeTarget.KeepDynamic != KeepDynamic ||
                oNodeTarget.Reopt != Reopt ||
                oNodeTarget.OptHint != OptHint ||
                oNodeTarget.FuncPath != FuncPath ||
                oNodeTarget.ReleaseAtCommit != ReleaseAtCommit ||
                oNodeTarget.SQLRulesDB2 != SQLRulesDB2 ||
                oNodeTarget.ValidateOnBind != ValidateOnBind)
                return true;


            // The member list is compared by count and then entry by entry, like the packages.
            if (oNodeTarget.m_lPackageList.Count != m_lPackageList.Count ||
                oNodeTarget.m_lDBRMList.Count != m_lDBRMList.Count ||
                oNodeTarget.m_slEnvironmentList.Count != m_slEnvironmentList.Count)
                return true;
            // Entries are matched by index, so the same packages in another order count as a
            // change. The count check above keeps every index in range for both lists.
            for (int i = 0; i < m_lPackageList.Count; i++)
                if (!oNodeTarget.m_lPackageList[i].IsEquals(m_lPackageList[i]))
                    return true;
            // DBRM entries are paired by index in the same way.
            for (int i = 0; i < m_lDBRMList.Count; i++)
                if (!oNodeTarget.m_lDBRMList[i].IsEquals(m_lDBRMList[i]))
                    return true;
            // A missing or differing environment returns true at once, since an alter is needed.
            foreach (DB2ZOSEnvironment.EnvironmentInd k in m_slEnvironmentList.Keys)
            {
                // The counts were already found equal, so finding every key of this plan in the
                // target proves that both plans hold the same set of keys.
                if (!oNodeTarget.m_slEnvironmentList.ContainsKey(k) ||
                    !oNodeTarget.m_slEnvironmentList[k].IsEquals(m_slEnvironmentList[k]))
                {
                    return true;
                }
            }

            // BINDMessageFlag is checked last, and only here; CompareProperties does not look at
            // it.
            if (BINDMessageFlag != oNodeTarget.BINDMessageFlag)
                return true;

            return false;
        }


        #endregion

        #region Own attributes

        /// <summary>
        /// Undefined is the starting value of ConcurrAccessRes for a new plan.
        /// </summary>
        public enum ConcurrentAccessResolution
        {
            USE = 0,
            WAIT = 1,
            Undefined = 2,
        }

        public enum DisconnectInd
        {
            EXPLICIT = 0,
            AUTOMATIC = 1,
            CONDITIONAL = 2,
        }

        /// <summary>
        /// Each new plan starts with ActionParms(true, false); CopyTo hands the same value to the
        /// target.
        /// </summary>
        private ActionParms m_Action = new ActionParms(true, false);
        public ActionParms ActionType
        {
            get
            {
                return m_Action;
            }
            set
            {
                this.m_Action = value;
            }
        }

        private string m_sOwner;
        private Rounding m_eRounding = Rounding.NULL;
        private ConcurrentAccessResolution m_concurrAccessRes = ConcurrentAccessResolution.Undefined;
        private DB2ZOSEnvironment.DeferPrepareInd m_bDeferedPrep;
        private bool m_bAquiredAtAllocation;
        private decimal m_nCacheSize;
        private bool m_bCurrentData;
        private string m_sCurrentServer;
        private DB2ZOSEnvironment.DBProtocolInd m_bDBProtocolDRDA;
        private char m_cDegree;
        private DisconnectInd m_indDisconnect;
        private DynamicRulesInd m_bDynamicRulesOnBind;
        private int m_nCCSID;
        private ExplainInd m_bExplained;
        private ImmedWriteInd m_indImmediateWrite;
        private IsolationInd m_indIsolation;
        private bool m_bKeepDynamic;
        private ReoptVarInd m_indReoptVar;
        private string m_sOptHint;
        private string m_sFuncPath;
        private DB2ZOSEnvironment.ReleaseInd m_bReleaseAtCommit;
        private bool m_bSQLRulesDB2;
        private bool m_bValidateOnBind;
        private BINDMessageFlagInd m_indBINDMessageFlag;
        private List<PackageId> m_lPackageList = new List<PackageId>();
        private List<DBRM> m_lDBRMList = new List<DBRM>();
        /// <summary>
        /// Exposes the live sorted list rather than a copy, so changes made through it alter the
        /// plan. AddEnvironment and ClearEnvironmentList both go through it.
        /// </summary>
        protected internal SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment> EnvironmentList
        {
            get
            {
                return m_slEnvironmentList;
            }
        }

        /// <summary>
        /// Keyed by environment id. SortedList keeps its keys in order, so the Keys and Values
        /// indexes line up and the environments come out in key order.
        /// </summary>
        private SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment> m_slEnvironmentList = new SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment>();
        private bool m_sPathDefault;
        private bool m_bEnableAll;
        private DB2EncodingInd m_indEncoding;

        public BINDMessageFlagInd BINDMessageFlag
        {
            get
            {
                return m_indBINDMessageFlag;
            }

            set
            {
                m_indBINDMessageFlag = value;
            }
        }

        public bool PathDefault
        {
            get
            {
                return m_sPathDefault;
            }

            set
            {
                m_sPathDefault = value;
            }
        }

        public bool EnableAll
        {
            get
            {
                return m_bEnableAll;
            }

            set
            {
                m_bEnableAll = value;
            }
        }

        public string Owner
        {
            get
            {
                return m_sOwner;
            }
            set
            {
                m_sOwner = value;
            }
        }

        /// <summary>
        /// Forwards to the base Qualifier, so the plan's qualifier is stored in the base node and
        /// this class's CopyTo does not copy it itself.
        /// </summary>
        public string Qualifier
        {
            get
            {
                return base.Qualifier;
            }
            set
            {
                base.Qualifier = value;
            }
        }

        public DB2ZOSEnvironment.DeferPrepareInd DeferedPrep
        {
            get
            {
                return m_bDeferedPrep;
            }
            set
            {
                m_bDeferedPrep = value;
            }
        }

        public bool AquiredAtAllocation
        {
            get
            {
                return m_bAquiredAtAllocation;
            }
            set
            {
                m_bAquiredAtAllocation = value;
            }
        }

        public decimal CacheSize
        {
            get
            {
                return m_nCacheSize;
            }
            set
            {
                m_nCacheSize = value;
            }
        }

        public bool CurrentData
        {
            get
            {
                return m_bCurrentData;
            }
            set
            {
                m_bCurrentData = value;
            }
        }


        public string CurrentServer
        {
            get
            {
                return m_sCurrentServer;
            }
            set
            {
                m_sCurrentServer = value;
            }
        }

        public DB2ZOSEnvironment.DBProtocolInd DBProtocolDRDA
        {
            get
            {
                return m_bDBProtocolDRDA;
            }
            set
            {
                m_bDBProtocolDRDA = value;
            }
        }

        public char Degree
        {
            get
            {
                return m_cDegree;
            }

            set
            {
                m_cDegree = value;
            }
        }

        public DisconnectInd Disconnect
        {
            get
            {
                return m_indDisconnect;
            }
            set
            {
                m_indDisconnect = value;
            }
        }

        public DynamicRulesInd DynamicRulesOnBind
        {
            get
            {
                return m_bDynamicRulesOnBind;
            }
            set
            {
                m_bDynamicRulesOnBind = value;
            }
        }

        /// <summary>
        /// Ignored by both comparisons while the UseDB2_IBM_CCSID option is on.
        /// </summary>
        public int CCSID
        {
            get
            {
                return m_nCCSID;
            }
            set
            {
                m_nCCSID = value;
            }
        }

        public DB2EncodingInd Encoding
        {
            get
            {
                return m_indEncoding;
            }
            set
            {
                m_indEncoding = value;
            }
        }

        public ExplainInd Explained
        {
            get
            {
                return m_bExplained;
            }
            set
            {
                m_bExplained = value;
            }
        }

        public ImmedWriteInd ImmediateWrite
        {
            get
            {
                return m_indImmediateWrite;
            }

            set
            {
                m_indImmediateWrite = value;
            }
        }

        public IsolationInd Isolation
        {
            get
            {
                return m_indIsolation;
            }
            set
            {
                m_indIsolation = value;
            }
        }

        public bool KeepDynamic
        {
            get
            {
                return m_bKeepDynamic;
            }
            set
            {
                m_bKeepDynamic = value;
            }
        }

        public ReoptVarInd Reopt
        {
            get
            {
                return m_indReoptVar;
            }
            set
            {
                m_indReoptVar = value;
            }
        }

        public string OptHint
        {
            get
            {
                return m_sOptHint;
            }
            set
            {
                m_sOptHint = value;
            }
        }

        public Rounding Roundings
        {
            get
            {
                return m_eRounding;
            }
            set
            {
                m_eRounding = value;
            }
        }

        public ConcurrentAccessResolution ConcurrAccessRes
        {
            get
            {
                return m_concurrAccessRes;
            }
            set
            {
                m_concurrAccessRes = value;
            }
        }

        public string FuncPath
        {
            get
            {
                return m_sFuncPath;
            }
            set
            {
                m_sFuncPath = value;
            }
        }

        public DB2ZOSEnvironment.ReleaseInd ReleaseAtCommit
        {
            get
            {
                return m_bReleaseAtCommit;
            }
            set
            {
                m_bReleaseAtCommit = value;
            }
        }

        public bool SQLRulesDB2
        {
            get
            {
                return m_bSQLRulesDB2;
            }

            set
            {
                m_bSQLRulesDB2 = value;
            }
        }

        public bool ValidateOnBind
        {
            get
            {
                return m_bValidateOnBind;
            }

            set
            {
                m_bValidateOnBind = value;
            }
        }


        /// <summary>
        /// Returns the live list for callers to fill. CopyTo replaces the target's list with a new
        /// instance, so a reference taken from the target before a copy no longer reflects the
        /// target afterwards.
        /// </summary>
        public List<PackageId> PackageList
        {
            get
            {
                return this.m_lPackageList;
            }
        }

        public List<DBRM> DBRMList
        {
            get
            {
                return this.m_lDBRMList;
            }
        }

        /// <summary>
        /// Pairs members and libraries by index and appends one DBRM per index, up to the length of
        /// the longer list; a side that runs out leaves that property unset. With three members and
        /// one library, three DBRMs are added, and the second and third have a null PDSName.
        /// Existing entries are kept, and neither list may be null.
        /// </summary>
        public void FillDBRMList(List<string> lMembersList, List<string> lLibrariesList)
        {
            int count = lMembersList.Count > lLibrariesList.Count ? lMembersList.Count : lLibrariesList.Count;
            for (int i = 0; i < count; i++)
            {
                DBRM dbrm = new DBRM();

                // Same test as i < lMembersList.Count; it keeps the loop from reading past the
                // shorter list.
                if (i <= lMembersList.Count - 1)
                {
                    dbrm.Name = lMembersList[i];
                }
                if (i <= lLibrariesList.Count - 1)
                {
                    dbrm.PDSName = lLibrariesList[i];
                }

                this.m_lDBRMList.Add(dbrm);
            }
        }


        /// <summary>
        /// SortedList.Add throws ArgumentException when an environment with the same Id is already
        /// present, so each Id can be added only once until ClearEnvironmentList empties the list.
        /// </summary>
        public void AddEnvironment(DB2ZOSEnvironment oEnvironment)
        {
            this.EnvironmentList.Add(oEnvironment.Id, oEnvironment);
        }

        public void ClearEnvironmentList()
        {
            this.EnvironmentList.Clear();
        }

        /// <summary>
        /// Values is a live, read-only view in key order: it reflects later additions, but adding
        /// or removing through it throws NotSupportedException.
        /// </summary>
        public IList<DB2ZOSEnvironment> Environments
        {
            get
            {
                return m_slEnvironmentList.Values;
            }
        }

        #endregion

        #region ICNSNode Members

        public override SQLObject ItemType
        {
            get { return SQLObject.Plan; }
        }

        public override DBInd DBType
        {
            get
            {
                return DBInd.ZOS;
            }
        }

        /// <summary>
        /// Copies the plan's own option fields onto another plan after the base copy.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Plan_ZOS oTarget = iNodeTarget as CNS2Plan_ZOS;

            // Unlike the package and role nodes, a target of another type keeps only the base
            // copy, and no exception is raised.
            if (oTarget == null)
                return;

            oTarget.m_sOwner = m_sOwner;

            oTarget.m_bDeferedPrep = m_bDeferedPrep;
            oTarget.m_bAquiredAtAllocation = m_bAquiredAtAllocation;
            oTarget.m_nCacheSize = m_nCacheSize;
            oTarget.m_bCurrentData = m_bCurrentData;
            oTarget.m_sCurrentServer = m_sCurrentServer;
            oTarget.m_bDBProtocolDRDA = m_bDBProtocolDRDA;
            oTarget.m_cDegree = m_cDegree;
            oTarget.m_indDisconnect = m_indDisconnect;
            oTarget.m_bDynamicRulesOnBind = m_bDynamicRulesOnBind;
            oTarget.m_nCCSID = m_nCCSID;
            oTarget.m_indEncoding = m_indEncoding;
            oTarget.m_bExplained = m_bExplained;
            oTarget.m_indImmediateWrite = m_indImmediateWrite;
            oTarget.m_indIsolation = m_indIsolation;
            oTarget.m_bKeepDynamic = m_bKeepDynamic;
            oTarget.m_indReoptVar = m_indReoptVar;
            oTarget.m_sOptHint = m_sOptHint;
            oTarget.m_sFuncPath = m_sFuncPath;
            oTarget.m_bReleaseAtCommit = m_bReleaseAtCommit;
            oTarget.m_eRounding = m_eRounding;
            oTarget.m_bSQLRulesDB2 = m_bSQLRulesDB2;
            oTarget.m_bValidateOnBind = m_bValidateOnBind;
            oTarget.m_indBINDMessageFlag = m_indBINDMessageFlag;

            oTarget.m_Action = m_Action;
            oTarget.m_sPathDefault = m_sPathDefault;
            oTarget.m_bEnableAll = m_bEnableAll;

            // The target gets new list instances built by CollectionHelper.CloneList, so adding or
            // removing entries on one plan does not change the other plan's list.
            oTarget.m_lPackageList = DorleRia.General.Sys.CollectionHelper.CloneList<PackageId>(m_lPackageList);
            oTarget.m_concurrAccessRes = m_concurrAccessRes;
            oTarget.m_lDBRMList = DorleRia.General.Sys.CollectionHelper.CloneList<DBRM>(m_lDBRMList);

            // A fresh sorted list is filled with each environment's Clone under the same key, so
            // the two plans do not share one list object.
            oTarget.m_slEnvironmentList = new SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment>();
            for (int i = 0; i < m_slEnvironmentList.Count; i++)
            {
                oTarget.m_slEnvironmentList.Add(m_slEnvironmentList.Keys[i],
                    (DB2ZOSEnvironment)m_slEnvironmentList.Values[i].Clone());
            }
        }

        /// <summary>
        /// Runs the same checks as NeedAlterTo except BINDMessageFlag. Any own difference is
        /// reported at once as NonEqual_RecreationNeeds, and the base comparison is combined into
        /// the result only when every own value matches. A null or non-plan target throws.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(
            ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
        {
            if (iNodeTarget == null) throw new ArgumentNullException("iNodeTarget");
            CNS2Plan_ZOS oNode = iNodeTarget as CNS2Plan_ZOS;
            if (oNode == null) throw new ArgumentException("Wrong type.", "iNodeTarget");

            // Starts as Equal; each result below combines it with status flags through bitwise OR.
            InnerCompareStatusInd iResult = InnerCompareStatusInd.Equal;

            // As in NeedAlterTo, CCSID is skipped while UseDB2_IBM_CCSID is on.
            if (oNode.Qualifier != Qualifier ||
                oNode.DeferedPrep != DeferedPrep ||
                oNode.AquiredAtAllocation != AquiredAtAllocation ||
                oNode.CacheSize != CacheSize ||
                oNode.CurrentData != CurrentData ||
                oNode.CurrentServer != CurrentServer ||
                oNode.DBProtocolDRDA != DBProtocolDRDA ||
                oNode.Degree != Degree ||
                oNode.Disconnect != Disconnect ||
                oNode.DynamicRulesOnBind != DynamicRulesOnBind ||
                (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UseDB2_IBM_CCSID) && oNode.CCSID != CCSID) ||
                oNode.Explained != Explained ||
                oNode.ImmediateWrite != ImmediateWrite ||
                oNode.Isolation != Isolation ||
                oNode.KeepDynamic != KeepDynamic ||
                oNode.Reopt != Reopt ||
                oNode.OptHint != OptHint ||
                oNode.FuncPath != FuncPath ||
                oNode.ReleaseAtCommit != ReleaseAtCommit ||
                oNode.SQLRulesDB2 != SQLRulesDB2 ||
                oNode.ValidateOnBind != ValidateOnBind)
                return iResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;

            if (oNode.m_lPackageList.Count != m_lPackageList.Count ||
                oNode.m_lDBRMList.Count != m_lDBRMList.Count ||
                oNode.m_slEnvironmentList.Count != m_slEnvironmentList.Count)
                return iResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
            // Same index-by-index pairing as NeedAlterTo, so reordering the packages alone means
            // recreation.
            for (int i = 0; i < m_lPackageList.Count; i++)
                if (!oNode.m_lPackageList[i].IsEquals(m_lPackageList[i]))
                    return iResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
            for (int i = 0; i < m_lDBRMList.Count; i++)
                if (!oNode.m_lDBRMList[i].IsEquals(m_lDBRMList[i]))
                    return iResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
            foreach (DB2ZOSEnvironment.EnvironmentInd k in m_slEnvironmentList.Keys)
            {
                if (!oNode.m_slEnvironmentList.ContainsKey(k) ||
                    !oNode.m_slEnvironmentList[k].IsEquals(m_slEnvironmentList[k]))
                {
                    return iResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
            }
            // The base result is OR-ed in only on this path, so the early returns above never
            // carry base flags.
            iResult |= base.CompareProperties(iNodeTarget, indCompareModifier);

            return iResult;
        }

        /// <summary>
        /// Compares by position in key order rather than by key: the i-th environment of each list
        /// is paired with the other, and the keys themselves are not compared here.
        /// </summary>
        public bool IsEnvironmentListEqual(SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment> envlist)
        {
            if (this.m_slEnvironmentList.Count != envlist.Count)
                return false;

            for (int i = 0; i < envlist.Keys.Count; i++)
            {
                if (!(envlist[envlist.Keys[i]].IsEquals(m_slEnvironmentList[m_slEnvironmentList.Keys[i]])))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Order-sensitive: after the counts match, entries are compared index by index.
        /// </summary>
        public bool IsEqualPackageList(List<PackageId> packageList)
        {
            if (this.m_lPackageList.Count != packageList.Count)
                return false;
            for (int i = 0; i < packageList.Count; i++)
            {
                if (!(packageList[i].IsEquals(m_lPackageList[i])))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when at least one environment's Enabled equals bEnable, and false for an
        /// empty list. With a single enabled environment, bEnable true gives true and bEnable false
        /// gives false.
        /// </summary>
        public bool IsEnvironmentsExists(bool bEnable)
        {
            if (m_slEnvironmentList.Count == 0)
                return false;

            for (int i = 0; i < m_slEnvironmentList.Keys.Count; i++)
            {
                if (m_slEnvironmentList[m_slEnvironmentList.Keys[i]].Enabled == bEnable)
                    return true;
            }

            return false;
        }


        #endregion

        /// <summary>
        /// One entry of the plan's package list, identified by location, collection and name.
        /// </summary>
        public class PackageId : ICloneable, ICNSComparable, INamedObject
        {
            private string m_sLocation;
            private string m_sCollection;
            private string m_sName;

            public string Location
            {
                get { return m_sLocation; }
                set { m_sLocation = value; }
            }

            public string Collection
            {
                get { return m_sCollection; }
                set { m_sCollection = value; }
            }

            public string Name
            {
                get { return m_sName; }
                set { m_sName = value; }
            }

            #region ICloneable Members

            /// <summary>
            /// Copies the three strings into a new instance.
            /// </summary>
            public object Clone()
            {
                PackageId oPackageId = new PackageId();
                oPackageId.m_sName = m_sName;
                oPackageId.m_sCollection = m_sCollection;
                oPackageId.m_sLocation = m_sLocation;

                return oPackageId;
            }

            #endregion

            #region ICNSComparable Members

            /// <summary>
            /// All three strings must match exactly, null included. plSettings is not used, and a
            /// null or non-PackageId target throws ArgumentException instead of returning false.
            /// </summary>
            public virtual bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
            {
                PackageId oSecond = oTarget as PackageId;
                if (oSecond == null)
                    throw new ArgumentException("Wrong type.", "oTarget");

                if (oSecond.m_sLocation != m_sLocation ||
                    oSecond.m_sCollection != m_sCollection ||
                    oSecond.m_sName != m_sName)
                    return false;
                return true;
            }

            #endregion
        }

        /// <summary>
        /// One entry of the plan's DBRM list: a member name and its PDS name.
        /// </summary>
        public class DBRM : ICloneable, ICNSComparable, INamedObject
        {
            private string m_sName;
            private string m_sPDSName;

            public string Name
            {
                get
                {
                    return this.m_sName;
                }
                set
                {
                    this.m_sName = value;
                }
            }

            public string PDSName
            {
                get
                {
                    return this.m_sPDSName;
                }
                set
                {
                    this.m_sPDSName = value;
                }
            }
            #region ICloneable Members

            public object Clone()
            {
                DBRM oDBRM = new DBRM();
                oDBRM.m_sName = this.m_sName;
                oDBRM.m_sPDSName = this.m_sPDSName;

                return oDBRM;
            }

            #endregion

            /// <summary>
            /// Equal only when both names match exactly. plSettings is unused, and a null or
            /// non-DBRM target throws ArgumentException.
            /// </summary>
            public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
            {
                DBRM oSecond = oTarget as DBRM;
                if (oSecond == null)
                    throw new ArgumentException("Wrong type.", "oTarget");

                if (oSecond.m_sName != this.m_sName || oSecond.m_sPDSName != this.m_sPDSName)
                    return false;
                return true;
            }
        }
    }
}
