/*
 * Models a DB2 LUW service class as a schema node that can be compared with another state of
 * itself, copied, and reset to its defaults. The Set* methods and GetCollAggActData turn
 * single-character codes into enum values. SetHistTemlate fills the dictionary that maps each
 * histogram template kind to a template name. NeedAlterTo and CompareProperties check the same set
 * of scalar properties, plus the histogram entries when the class has a parent name. They differ
 * only in what they return: NeedAlterTo returns a bool, and CompareProperties adds
 * NonEqual_AlterNeeds to the base comparison flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad;

namespace DorleRia.Schema.DB2.DBModel
{
  public class CNS2ServiceClass : CNS2NodeWithParentLink
  {
    /// <summary>The buffer pool priority a service class has when it sets none.</summary>
    public const PrefetchPriorityInd RelativePriorityRestricted = PrefetchPriorityInd.NotSet;

    #region AgentPriorityBase enum

    public enum AgentPriorityBase
    {
      Default,
      Custom
    }

    #endregion

    #region PrefetchPriorityInd enum

    /// <summary>
    /// One enum serves both the prefetch priority and the buffer pool priority; NotSet is shown as
    /// "Default" and is what the blank code ' ' maps to.
    /// </summary>
    public enum PrefetchPriorityInd
    {
      [Quest.Toad.GlobalizedProperties.GlobalizedName("Default")]
      NotSet,
      High,
      Low,
      Medium
    }

    #endregion

    #region CollectActivityDataInd enum

    /// <summary>
    /// SetCollActData maps a code onto each of the first six members; All has no character code in
    /// this class.
    /// </summary>
    public enum CollectActivityDataInd
    {
      None,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("With Details")]
      WithDetails,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("With Details and Values")]
      WithDetailsAndValues,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("Without Details")]
      WithoutDetails,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("With details and section")]
      WithDetailsAndSection,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("With details, section and values")]
      
      WithDetailsAndSectionAndValues,
      // members the DB2 plug-in (055) uses
      All = 6,
    }

    #endregion

    #region CollectAggActivityDataInd enum

    public enum CollectAggActivityDataInd
    {
      None,
      Base,
      Extended
    }

    #endregion

    #region HistTemplInd enum

    /// <summary>
    /// These are the keys of the histogram dictionary, fixed at 0 to 5; SetHistTemlate maps the
    /// codes C, E, I, L, Q and R onto them.
    /// </summary>
    public enum HistTemplInd
    {
      [Quest.Toad.GlobalizedProperties.GlobalizedName("ACTIVITY LIFETIME")]
      ACTIVITY_LIFETIME = 0,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("ACTIVITY QUEUETIME")]
      ACTIVITY_QUEUETIME = 1,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("ACTIVITY EXECUTETIME")]
      ACTIVITY_EXECUTETIME = 2,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("REQUEST EXECUTETIME")]
      REQUEST_EXECUTETIME = 3,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("ACTIVITY ESTIMATEDCOST")]
      ACTIVITY_ESTIMATEDCOST = 4,
      [Quest.Toad.GlobalizedProperties.GlobalizedName("ACTIVITY INTERARRIVALTIME")]
      ACTIVITY_INTERARRIVALTIME = 5
    }

    #endregion

    #region Fields

    private string m_sSCName;
    private string m_sParentServiceClassName;
    private short m_AgentPriority;
    private PrefetchPriorityInd m_PrefetchPriority;
    private PrefetchPriorityInd m_BufferpoolPriority;
    private string m_sOutbondCorrelator;
    private CollectActivityDataInd m_CollectActData;
    private CollectAggActivityDataInd m_CollectAggActData;
    private bool m_bCollectAggReqDataIsBase;
    private bool m_bEnable;
    private bool m_bCollectActPartitionIsAllDataBasePartitions;
    /// <summary>
    /// Readonly, so the dictionary instance is never replaced; the capacity of 6 matches the six
    /// HistTemplInd members, all of which the constructor adds.
    /// </summary>
    private readonly Dictionary<HistTemplInd, string> m_dictHistTeml = new Dictionary<HistTemplInd, string>(6);

    #endregion

    #region Methodss

    /// <summary>
    /// The base check runs first, and any difference it finds is enough to return true without
    /// looking at the properties of this class.
    /// </summary>
    public override bool NeedAlterTo(ICNSNode newState)
    {
      // we cannot request Alter if parameter is null
      // must be cought by informative exception in DB object processing.
      Debug.Assert(null != newState);

      if (base.NeedAlterTo(newState))
        return true;

      // A newState of any other node type makes this cast throw InvalidCastException.
      return NeedAlterTo((CNS2ServiceClass) newState);
    }

    bool NeedAlterTo(CNS2ServiceClass oNodeTarget)
    {
      // SCName and ParentServiceClassName are not part of this comparison; any single differing
      // property is enough to report that an alter is needed.
      if (AgentPriority != oNodeTarget.AgentPriority
        || PrefetchPriority != oNodeTarget.PrefetchPriority
        || OutboundCorrelator != oNodeTarget.OutboundCorrelator
        || CollectActData != oNodeTarget.CollectActData
        || CollectAggActData != oNodeTarget.CollectAggActData
        || CollectRequestMetrics != oNodeTarget.CollectRequestMetrics
        || BufferpoolPriority != oNodeTarget.BufferpoolPriority
        || CollectAggReqDataIsBase != oNodeTarget.CollectAggReqDataIsBase
        || CollectActPartitionIsAllDataBasePartitions != oNodeTarget.CollectActPartitionIsAllDataBasePartitions
        || Enable != oNodeTarget.Enable)
      {
        return true;
      }

      // Histogram templates are compared only when the class has a parent name; with a null or
      // empty parent name, template differences never trigger an alter.
      if (!String.IsNullOrEmpty(ParentServiceClassName))
      {
        foreach (var kv in HistTemlates.Keys)
        {
          // The target's indexer throws KeyNotFoundException if the target lacks a key; nodes
          // built by the constructor or refilled by OnCreated hold all six keys.
          if (HistTemlates[kv] != oNodeTarget.HistTemlates[kv])
            return true;
        }
      }
      return false;
    }

    #region - Ph -

    /// <summary>
    /// Maps 'H', 'L' and 'M' to the matching priority and ' ' to NotSet; any other character,
    /// lowercase included, throws ArgumentException and leaves the field unchanged.
    /// </summary>
    public void SetPrefetchPriority(char ch)
    {
      switch (ch)
      {
        case 'H':
          m_PrefetchPriority = PrefetchPriorityInd.High;
          break;
        case 'L':
          m_PrefetchPriority = PrefetchPriorityInd.Low;
          break;
        case 'M':
          m_PrefetchPriority = PrefetchPriorityInd.Medium;
          break;
        case ' ':
          m_PrefetchPriority = PrefetchPriorityInd.NotSet;
          break;
        default:
          throw new ArgumentException("Not supported char", "ch");
      }
    }

    /// <summary>
    /// Uses the same code table as SetPrefetchPriority but writes the buffer pool field.
    /// </summary>
    public void SetBufferpoolPriority(char ch)
    {
      switch (ch)
      {
        case 'H':
          m_BufferpoolPriority = PrefetchPriorityInd.High;
          break;
        case 'L':
          m_BufferpoolPriority = PrefetchPriorityInd.Low;
          break;
        case 'M':
          m_BufferpoolPriority = PrefetchPriorityInd.Medium;
          break;
        case ' ':
          m_BufferpoolPriority = PrefetchPriorityInd.NotSet;
          break;
        default:
          throw new ArgumentException("Not supported char", "ch");
      }
    }

    /// <summary>
    /// For example, 'X' gives WithDetailsAndSectionAndValues and 'S' gives WithDetailsAndSection;
    /// an unlisted code throws before the field is written.
    /// </summary>
    public void SetCollActData(char ch)
    {
      switch (ch)
      {
        case 'N':
          m_CollectActData = CollectActivityDataInd.None;
          break;
        case 'D':
          m_CollectActData = CollectActivityDataInd.WithDetails;
          break;
        case 'V':
          m_CollectActData = CollectActivityDataInd.WithDetailsAndValues;
          break;
        case 'W':
          m_CollectActData = CollectActivityDataInd.WithoutDetails;
          break;
        case 'X':
          m_CollectActData = CollectActivityDataInd.WithDetailsAndSectionAndValues;
          break;
        case 'S':
          m_CollectActData = CollectActivityDataInd.WithDetailsAndSection;
          break;
        default:
          throw new ArgumentException("Not supported char", "ch");
      }
    }


    /// <summary>
    /// Static and returns the value instead of storing it, so the caller decides which property
    /// gets it, for example CollectAggActData or CollectRequestMetrics.
    /// </summary>
    public static CollectAggActivityDataInd GetCollAggActData(char ch)
    {
      switch (ch)
      {
        case 'N':
          return CollectAggActivityDataInd.None;
        case 'B':
          return CollectAggActivityDataInd.Base;
        case 'E':
          return CollectAggActivityDataInd.Extended;
        default:
          throw new ArgumentException("Not supported char", "ch");
      }
    }

    /// <summary>
    /// Overwrites the name for one template kind, so a repeated code keeps only the last histName;
    /// a null code, or a code other than C, E, I, L, Q or R, is ignored without error.
    /// </summary>
    public void SetHistTemlate(string ch, string histName)
    {
      if (ch != null)
        switch (ch)
        {
          case "C":
            m_dictHistTeml[HistTemplInd.ACTIVITY_ESTIMATEDCOST] = histName;
            break;
          case "E":
            m_dictHistTeml[HistTemplInd.ACTIVITY_EXECUTETIME] = histName;
            break;
          case "I":
            m_dictHistTeml[HistTemplInd.ACTIVITY_INTERARRIVALTIME] = histName;
            break;
          case "L":
            m_dictHistTeml[HistTemplInd.ACTIVITY_LIFETIME] = histName;
            break;
          case "Q":
            m_dictHistTeml[HistTemplInd.ACTIVITY_QUEUETIME] = histName;
            break;
          case "R":
            m_dictHistTeml[HistTemplInd.REQUEST_EXECUTETIME] = histName;
            break;
        }
    }
    #endregion

    #endregion

    #region Property

    public string ParentServiceClassName
    {
      get { return m_sParentServiceClassName; }
      set { m_sParentServiceClassName = value; }
    }

    public short AgentPriority
    {
      get { return m_AgentPriority; }
      set { m_AgentPriority = value; }
    }

    public PrefetchPriorityInd PrefetchPriority
    {
      get { return m_PrefetchPriority; }
      set { m_PrefetchPriority = value; }
    }

    public PrefetchPriorityInd BufferpoolPriority
    {
      get { return m_BufferpoolPriority; }
      set { m_BufferpoolPriority = value; }
    }

    public string OutboundCorrelator
    {
      get { return m_sOutbondCorrelator; }
      set { m_sOutbondCorrelator = value; }
    }

    public CollectActivityDataInd CollectActData
    {
      get { return m_CollectActData; }
      set { m_CollectActData = value; }
    }

    public CollectAggActivityDataInd CollectAggActData
    {
      get { return m_CollectAggActData; }
      set { m_CollectAggActData = value; }
    }

    /// <summary>
    /// Has no backing field, unlike the other properties, but is compared and copied alongside
    /// them.
    /// </summary>
    public CollectAggActivityDataInd CollectRequestMetrics { get; set; }

    public bool CollectAggReqDataIsBase
    {
      get { return m_bCollectAggReqDataIsBase; }
      set { m_bCollectAggReqDataIsBase = value; }
    }

    public bool Enable
    {
      get { return m_bEnable; }
      set { m_bEnable = value; }
    }

    public bool CollectActPartitionIsAllDataBasePartitions
    {
      get { return m_bCollectActPartitionIsAllDataBasePartitions; }
      set { m_bCollectActPartitionIsAllDataBasePartitions = value; }
    }

    /// <summary>
    /// Has no setter, so callers change entries in place; CopyTo relies on this by clearing the
    /// target's dictionary and refilling it.
    /// </summary>
    public Dictionary<HistTemplInd, string> HistTemlates
    {
      get { return m_dictHistTeml; }
    }

    #region Over

    public override DBInd DBType
    {
      get { return DBInd.LUW; }
    }

    public override SQLObject ItemType
    {
      get { return SQLObject.ServiceClass; }
    }

    public string SCName
    {
      get { return m_sSCName; }
      set { m_sSCName = value; }
    }
    #endregion

    #endregion

    #region CNS2ServiceClass Members

    /// <summary>
    /// Seeds every template kind with "SYSDEFAULTHISTOGRAM", so a new node starts out with all six
    /// keys that the comparisons index.
    /// </summary>
    public CNS2ServiceClass()
    {
      foreach (HistTemplInd hind in Enum.GetValues(typeof(HistTemplInd)))
      {
        HistTemlates.Add(hind, "SYSDEFAULTHISTOGRAM");
      }
    }

    #endregion

    #region Object Members

    #region Method

    /// <summary>
    /// Clears the dictionary and seeds it again, so any names set earlier by SetHistTemlate return
    /// to "SYSDEFAULTHISTOGRAM" once the node is created.
    /// </summary>
    public override void OnCreated()
    {
      base.OnCreated();

      m_dictHistTeml.Clear();
      foreach (HistTemplInd hind in Enum.GetValues(typeof (HistTemplInd)))
      {
        m_dictHistTeml.Add(hind, "SYSDEFAULTHISTOGRAM");
      }
    }

    #endregion

    #region CNSNode Members

    /// <summary>
    /// A null target also fails the is-check, so it throws ArgumentException here, not
    /// ArgumentNullException.
    /// </summary>
    protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget,
                                                                       CNSNode.InnerCompareModifierInd indCompareModifier)
    {
      if (!(iNodeTarget is CNS2ServiceClass))
      {
        throw new ArgumentException("Wrong type.", "iNodeTarget");
      }

      CNS2ServiceClass oNodeTarget = iNodeTarget as CNS2ServiceClass;

      // The flags from the base comparison are kept, and this class only adds NonEqual_AlterNeeds
      // to them, so the result can carry several flags at once.
      CNSNode.InnerCompareStatusInd indCS = base.CompareProperties(iNodeTarget, indCompareModifier);

      if (AgentPriority != oNodeTarget.AgentPriority
        || PrefetchPriority != oNodeTarget.PrefetchPriority
        || OutboundCorrelator != oNodeTarget.OutboundCorrelator
        || CollectActData != oNodeTarget.CollectActData
        || CollectAggActData != oNodeTarget.CollectAggActData
        || CollectRequestMetrics != oNodeTarget.CollectRequestMetrics
        || BufferpoolPriority != oNodeTarget.BufferpoolPriority
        || CollectAggReqDataIsBase != oNodeTarget.CollectAggReqDataIsBase
        || CollectActPartitionIsAllDataBasePartitions != oNodeTarget.CollectActPartitionIsAllDataBasePartitions
        || Enable != oNodeTarget.Enable)
      {
        indCS |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
      }

      // The same rule as NeedAlterTo applies: templates count only when a parent name is set, and
      // one differing template is enough to add the flag.
      if (!String.IsNullOrEmpty(ParentServiceClassName))
      {
        foreach (var kv in HistTemlates.Keys)
        {
          if (HistTemlates[kv] != oNodeTarget.HistTemlates[kv])
            indCS |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
        }
      }

      return indCS;
    }

    /// <summary>
    /// Copies through the fields directly, so no property setter logic runs on the target.
    /// </summary>
    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      // The base copy has already run on the target by the time a wrong type is rejected here.
      if (!(iNodeTarget is CNS2ServiceClass))
      {
        throw new ArgumentException("Wrong type.", "iNodeTarget");
      }

      var target = iNodeTarget as CNS2ServiceClass;

      target.m_sSCName = m_sSCName;
      target.m_sParentServiceClassName = m_sParentServiceClassName;
      target.m_AgentPriority = m_AgentPriority;
      target.m_BufferpoolPriority = m_BufferpoolPriority;
      target.m_PrefetchPriority = m_PrefetchPriority;
      target.m_sOutbondCorrelator = m_sOutbondCorrelator;
      target.m_CollectActData = m_CollectActData;
      target.m_CollectAggActData = m_CollectAggActData;
      target.m_bCollectAggReqDataIsBase = m_bCollectAggReqDataIsBase;
      target.CollectRequestMetrics = CollectRequestMetrics;
      target.m_bEnable = m_bEnable;
      target.m_bCollectActPartitionIsAllDataBasePartitions = m_bCollectActPartitionIsAllDataBasePartitions;
      // The target's dictionary is readonly and cannot be replaced, so it is emptied and refilled;
      // afterwards it holds exactly this node's keys and names, in its own dictionary instance.
      target.HistTemlates.Clear();
      foreach (var kv in HistTemlates)
      {
        target.HistTemlates.Add(kv.Key, kv.Value);
      }
    }
    #endregion

    #endregion
  }
}
