/*
 * Models a DB2 for z/OS package as a set of bind options, each kept in a private field behind a
 * get/set property with no validation. Environments are held in a sorted list keyed by environment
 * id. AddEnvironment fills that list, and Environments reads it back in key order. The Collection
 * getter returns the stored collection for ordinary packages but maps it through GetMapped as a
 * schema name for trigger packages, while ScriptFullName uses the stored, unmapped value. CopyTo
 * transfers every field to another z/OS package and clones each environment, and two helpers
 * compare or search the environment list.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;
using System.Text;

namespace DorleRia.Schema.DB2.DBModel
{
public class CNS2Package_ZOS : CNS2Package
{
    #region methods
    /// <summary>
    /// Reports an alter as needed for any new state without comparing a single property, so every
    /// compared package of this kind is treated as changed.
    /// </summary>
    public override bool NeedAlterTo(ICNSNode newState)
    {
        return true;
    }
    #endregion

    public CopyId Copy
    {
        get => m_oCopy;
        set => m_oCopy = value;
    }
    public DeployId Deploy
    {
        get => m_oDeploy;
        set => m_oDeploy = value;
    }
    public ActionParms ActionType
    {
        get => m_stAction;
        set => m_stAction = value;
    }
    public BINDMessageFlagInd BINDMessageFlag
    {
        get => m_indBINDMessageFlag;
        set => m_indBINDMessageFlag = value;
    }
    public bool PathDefault
    {
        get => m_sPathDefault;
        set => m_sPathDefault = value;
    }
    public bool EnableAll
    {
        get => m_bEnableAll;
        set => m_bEnableAll = value;
    }
    public bool IsTriggerPkg
    {
        get => m_bIsTriggerPkg;
        set => m_bIsTriggerPkg = value;
    }

        public string Location
    {
        get => m_sLocation;
        set => m_sLocation = value;
    }
    /// <summary>
    /// Hides the base Collection with new, so code holding the object as a base type reads the base
    /// property instead. For a trigger package the stored name is passed to GetMapped as a schema,
    /// so the returned value can differ from what was set. The setter always stores the raw value.
    /// </summary>
    public new string Collection
    {
        get => !IsTriggerPkg
            ? m_sCollection
            : GetMapped(m_sCollection, SQLObject.Schema, null);
        set => m_sCollection = value;
    }
    public string Library
    {
        get => m_sLibrary;
        set => m_sLibrary = value;
    }
    public DB2ZOSEnvironment.DeferPrepareInd DeferedPrep
    {
        get => m_bDeferedPrep;
        set => m_bDeferedPrep = value;
    }
    public bool CurrentData
    {
        get => m_bCurrentData;
        set => m_bCurrentData = value;
    }
    public DB2ZOSEnvironment.DBProtocolInd DBProtocolDRDA
    {
        get => m_bDBProtocolDRDA;
        set => m_bDBProtocolDRDA = value;
    }
    public char Degree
    {
        get => m_cDegree;
        set => m_cDegree = value;
    }
    public int CCSID
    {
        get => m_nCCSID;
        set => m_nCCSID = value;
    }

    public DB2EncodingInd Encoding
    {
        get => m_indEncoding;
        set => m_indEncoding = value;
    }

    public ExplainInd Explained
    {
        get => m_bExplained;
        set => m_bExplained = value;
    }

    public ImmedWriteInd ImmediateWrite
    {
        get => m_indImmediateWrite;
        set => m_indImmediateWrite = value;
    }
    public IsolationInd Isolation
    {
        get => m_indIsolation;
        set => m_indIsolation = value;
    }
    public bool KeepDynamic
    {
        get => m_bKeepDynamic;
        set => m_bKeepDynamic = value;
    }
    public ReoptVarInd Reopt
    {
        get => m_indReoptVar;
        set => m_indReoptVar = value;
    }
    public string OptHint
    {
        get => m_sOptHint;
        set => m_sOptHint = value;
    }
    public DB2ZOSEnvironment.ReleaseInd ReleaseAtCommit
    {
        get => m_bReleaseAtCommit;
        set => m_bReleaseAtCommit = value;
    }
    public bool ValidateOnBind
    {
        get => m_bValidateOnBind;
        set => m_bValidateOnBind = value;
    }
    public ApplicationCompatibilityInd ApplicationCompatibility
    {
        get => m_ApplicationCompatibility;
        set => m_ApplicationCompatibility = value;
    }
    public char PlanMgmt
    {
        get => m_cPlanMgmt;
        set => m_cPlanMgmt = value;
    }
    public char Switch
    {
        get => m_cSwitch;
        set => m_cSwitch = value;
    }
    public Rounding Roundings
    {
        get => m_eRounding;
        set => m_eRounding = value;
    }
    public ConcurrentAccessResolution ConcurrAccessRes
    {
        get => m_concurrAccessRes;
        set => m_concurrAccessRes = value;
    }
    public AccessPathCompare APCompare
    {
        get => m_aPCompare;
        set => m_aPCompare = value;
    }
    public bool APRetainDup
    {
        get => m_aPRetainDup;
        set => m_aPRetainDup = value;
    }
    public AccessPathReuse APReuse
    {
        get => m_aPReuse;
        set => m_aPReuse = value;
    }
    /// <summary>
    /// Same list instance as the private field behind Environments; AddEnvironment and
    /// ClearEnvironmentList change it in place.
    /// </summary>
    protected internal SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment> EnvironmentList => m_slEnvironmentList;
    public bool ExtendedIndicator
    {
        get => m_extendedIndicator;
        set => m_extendedIndicator = value;
    }
    public bool BusTimeSensitive
    {
        get => m_bBusTimeSensitive;
        set => m_bBusTimeSensitive = value;
    }
    public bool ArchTimeSensitive
    {
        get => m_bArchTimeSensitive;
        set => m_bArchTimeSensitive = value;
    }

    public bool SysTimeSensitive
    {
        get => m_bSysTimeSensitive;
        set => m_bSysTimeSensitive = value;
    }
    public bool DescStat
    {
        get => m_bDescStat;
        set => m_bDescStat = value;
    }
    public bool ConcStmt
    {
        get => m_bConcStmt;
        set => m_bConcStmt = value;
    }

    /// <summary>
    /// Keys the entry by its own Id, so a second environment with the same Id makes SortedList.Add
    /// throw ArgumentException, and a null argument fails when Id is read.
    /// </summary>
    public void AddEnvironment(DB2ZOSEnvironment oEnvironment)
    {
        EnvironmentList.Add(oEnvironment.Id, oEnvironment);
    }
    public void ClearEnvironmentList()
    {
        EnvironmentList.Clear();
    }
    /// <summary>
    /// Values come back ordered by environment id, as a view of the live list rather than a
    /// snapshot.
    /// </summary>
    public IList<DB2ZOSEnvironment> Environments => m_slEnvironmentList.Values;
    public override DBInd DBType => DBInd.UDB_ZOS;
    /// <summary>
    /// Ignores sSchemaName and uses the stored collection, not the mapped Collection getter, with
    /// trailing blanks removed: collection "COLL1   " and Name "PKG" give "COLL1.PKG". The stored
    /// collection must be non-null here.
    /// </summary>
    public override string ScriptFullName(string sSchemaName)
    {
        return $"{m_sCollection.TrimEnd()}.{Name}";
    }
    public override void CheckProperties(List<string> lMessages)
    {
        base.CheckProperties(lMessages);
        // Runs after the base checks and turns an empty location into null, so an empty location
        // and an unset one look the same afterwards.
        if (m_sLocation == string.Empty)
            m_sLocation = null;
    }
    /// <summary>
    /// Copies every bind field, including ActionType, ApplicationCompatibility, BusTimeSensitive
    /// and DescStat.
    /// </summary>
    public override void CopyTo(ICNSNode iNodeTarget)
    {
        base.CopyTo(iNodeTarget);
        // A target of another node type keeps only what the base copy wrote.
        if (!(iNodeTarget is CNS2Package_ZOS oTo))
            return;
        oTo.m_bIsTriggerPkg = m_bIsTriggerPkg;
        oTo.m_sLocation = m_sLocation;
        oTo.m_sCollection = m_sCollection;
        oTo.m_sLibrary = m_sLibrary;
        oTo.m_bDeferedPrep = m_bDeferedPrep;
        oTo.m_bCurrentData = m_bCurrentData;
        oTo.m_bDBProtocolDRDA = m_bDBProtocolDRDA;
        oTo.m_cDegree = m_cDegree;
        oTo.m_nCCSID = m_nCCSID;
        oTo.m_bExplained = m_bExplained;
        oTo.m_indImmediateWrite = m_indImmediateWrite;
        oTo.m_indIsolation = m_indIsolation;
        oTo.m_bKeepDynamic = m_bKeepDynamic;
        oTo.m_indReoptVar = m_indReoptVar;
        oTo.m_sOptHint = m_sOptHint;
        oTo.m_bReleaseAtCommit = m_bReleaseAtCommit;
        oTo.m_bValidateOnBind = m_bValidateOnBind;
        // CopyId and DeployId are classes, so these two assignments make the target share the same
        // instances as the source.
        oTo.m_oCopy = m_oCopy;
        oTo.m_oDeploy = m_oDeploy;
        oTo.m_stAction = m_stAction;
        oTo.m_indBINDMessageFlag = m_indBINDMessageFlag;
        oTo.m_sPathDefault = m_sPathDefault;
        oTo.m_indEncoding = m_indEncoding;
        oTo.m_bEnableAll = m_bEnableAll;
        oTo.m_cPlanMgmt = m_cPlanMgmt;
        oTo.m_cSwitch = m_cSwitch;
        oTo.m_eRounding = m_eRounding;
        oTo.m_concurrAccessRes = m_concurrAccessRes;
        oTo.m_aPCompare = m_aPCompare;
        oTo.m_aPRetainDup = m_aPRetainDup;
        oTo.m_aPReuse = m_aPReuse;
        oTo.m_extendedIndicator = m_extendedIndicator;
        oTo.m_ApplicationCompatibility = m_ApplicationCompatibility;
        oTo.m_bBusTimeSensitive = m_bBusTimeSensitive;
        oTo.m_bArchTimeSensitive = m_bArchTimeSensitive;
        oTo.m_bSysTimeSensitive = m_bSysTimeSensitive;
        oTo.m_bDescStat = m_bDescStat;
        oTo.m_bConcStmt = m_bConcStmt;
        // Builds a fresh list for the target and clones each environment, so later edits to the
        // target's environments leave the source untouched. A null source list gives a null target
        // list.
        if (m_slEnvironmentList != null)
        {
            oTo.m_slEnvironmentList = new SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment>();
            foreach (DB2ZOSEnvironment.EnvironmentInd eEnv in m_slEnvironmentList.Keys)
                oTo.m_slEnvironmentList.Add(eEnv, (DB2ZOSEnvironment)m_slEnvironmentList[eEnv].Clone());
        }
        else
            oTo.m_slEnvironmentList = null;
    }

    /// <summary>
    /// Only trigger packages report as created by the system.
    /// </summary>
    public override bool CreatedBySystem => IsTriggerPkg;
    /// <summary>
    /// Counts must match first. Entries are then compared by position, which lines them up in key
    /// order because both lists are sorted, and only the environments' IsEquals is checked, not the
    /// keys. Example: two lists of two entries compare first with first and second with second,
    /// returning false at the first mismatch.
    /// </summary>
    public bool IsEnvironmentListEqual(SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment> envlist)
    {
        bool bResult = true;
        if (m_slEnvironmentList.Count != envlist.Count)
            return false;
        for (int i = 0; i < envlist.Keys.Count; i++)
        {
            if (!envlist[envlist.Keys[i]].IsEquals(m_slEnvironmentList[m_slEnvironmentList.Keys[i]]))
                return false;
        }
        return bResult;
    }
    /// <summary>
    /// Returns true as soon as one environment's Enabled equals bEnable, and false for an empty
    /// list. Example: with one enabled and one disabled environment, both true and false return
    /// true.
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
    /// <summary>
    /// Backing fields for the properties above. CopyTo copies each of them, so a field added here
    /// also needs a line there.
    /// </summary>
    private bool m_bIsTriggerPkg;
    private string m_sLocation;
    private string m_sCollection;
    private string m_sLibrary;
    private DB2ZOSEnvironment.DeferPrepareInd m_bDeferedPrep;
    private bool m_bCurrentData;
    private DB2ZOSEnvironment.DBProtocolInd m_bDBProtocolDRDA;
    private char m_cDegree;
    private int m_nCCSID;
    private ExplainInd m_bExplained;
    private ImmedWriteInd m_indImmediateWrite;
    private IsolationInd m_indIsolation;
    private bool m_bKeepDynamic;
    private ReoptVarInd m_indReoptVar;
    private string m_sOptHint;
    private DB2ZOSEnvironment.ReleaseInd m_bReleaseAtCommit;
    private bool m_bValidateOnBind;
    private ApplicationCompatibilityInd m_ApplicationCompatibility;
    private BINDMessageFlagInd m_indBINDMessageFlag;
    private bool m_sPathDefault;
    private bool m_bEnableAll;
    private CopyId m_oCopy;
    private DeployId m_oDeploy;
    private DB2EncodingInd m_indEncoding;
    private bool m_extendedIndicator;
    private bool m_bBusTimeSensitive;
    private bool m_bArchTimeSensitive;
    private bool m_bSysTimeSensitive;
    private bool m_bDescStat;
    private bool m_bConcStmt;
    /// <summary>
    /// Fields from here down start from explicit values: ActionParms built with true, a blank
    /// character for PlanMgmt and Switch, NULL or Undefined for the enum options, and true for
    /// APRetainDup.
    /// </summary>
    private ActionParms m_stAction = new ActionParms(true);
    private char m_cPlanMgmt = ' ';
    private char m_cSwitch = ' ';
    private Rounding m_eRounding = Rounding.NULL;
    private ConcurrentAccessResolution m_concurrAccessRes = ConcurrentAccessResolution.Undefined;
    private AccessPathCompare m_aPCompare = AccessPathCompare.Undefined;
    private bool m_aPRetainDup = true;
    private AccessPathReuse m_aPReuse = AccessPathReuse.Undefined;

    /// <summary>
    /// Starts as an empty list so AddEnvironment and the helpers work on a new package. Only CopyTo
    /// from a source whose list is null sets it to null.
    /// </summary>
    SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment> m_slEnvironmentList = new SortedList<DB2ZOSEnvironment.EnvironmentInd, DB2ZOSEnvironment>();
}
}
