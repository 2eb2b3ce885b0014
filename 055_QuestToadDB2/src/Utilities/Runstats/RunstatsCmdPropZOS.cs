/*
 * Holds the command-level options of a z/OS RUNSTATS job as attributed properties, each tagged
 * with a category, display name, order and the utility keyword it maps to. PropertyFilter decides,
 * per property name, which options pass. It reads the stats mode, PerformStats, ResetAccessPath,
 * ShareLevel, UseDynalloc, RunstatsType and the connection's version, so changing any of these
 * changes which other options pass. A second sealed class keeps per-column options for a column
 * named by schema and object name.
 */
using System.ComponentModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.DB2.Utilities.Interface;
using Quest.Toad.GlobalizedProperties;
using static Quest.Toad.DB2.Utilities.Runstats.RunstatsZOS;


namespace Quest.Toad.DB2.Utilities.Runstats
{
  public class RunstatsCmdPropZOS : DB2BaseUtilObject
  {
    /// <summary>
    /// Update starts at All. History and ShareLevel have no initializer, so they start at their
    /// enum's default value.
    /// </summary>
    private StatsUpdateHistoryEnum m_update = StatsUpdateHistoryEnum.All;
    private ShrLevelEnum m_shrlevel;
    private StatsUpdateHistoryEnum m_history;
    /// <summary>
    /// Stats mode, force rollup and register start true; with stats mode true, the filter drops
    /// ForceRollup and keeps the share-level and sort options.
    /// </summary>
    private bool m_statsmode = true;
    private bool m_forcerollup = true;
    private DefaultYesNoEnum m_invalidateCache;
    private bool m_usedynalloc;
    private bool m_register = true;

    public RunstatsCmdPropZOS()
    {
      // PerformStats is on by default, so Report, Update and History pass the filter unless
      // ResetAccessPath is set.
      PerformStats = true;
    }

    [Browsable(false)]
    public RunstatsTypeEnum RunstatsType { get; set; }

    [Browsable(false)]
    protected bool StatsMode
    {
      get { return m_statsmode; }
      set { m_statsmode = value; }
    }

    [Browsable(false)]
    [PropertyChange(true)]
    protected bool PerformStats { get; set; }

    [GlobalizedCategory("Command Options")]
    [GlobalizedName("Share level")]
    [PropertyChange(true)]
    [GlobalizedDescription("Keyword: SHRLEVEL")]
    [PropertyOrder(1)]
    public ShrLevelEnum ShareLevel
    {
      get { return m_shrlevel; }
      set { m_shrlevel = value; }
    }

    [GlobalizedCategory("Command Options")]
    [GlobalizedName("Register with coupling facility")]
    [GlobalizedDescription("Keyword: REGISTER")]
    [PropertyOrder(2)]
    public bool Register
    {
      get { return m_register; }
      set { m_register = value; }
    }

    [GlobalizedCategory("Command Options")]
    [GlobalizedName("Report")]
    [GlobalizedDescription("Keyword: REPORT")]
    [PropertyOrder(3)]
    public bool Report { get; set; }

    [GlobalizedCategory("Command Options")]
    [GlobalizedName("Force rollup")]
    [GlobalizedDescription("Keyword: FORCEROLLUP")]
    [PropertyOrder(4)]
    public bool ForceRollup
    {
      get { return m_forcerollup; }
      set { m_forcerollup = value; }
    }

    [GlobalizedCategory("Command Options")]
    [GlobalizedName("Update")]
    [GlobalizedDescription("Keyword: UPDATE")]
    [PropertyOrder(4)]
    public StatsUpdateHistoryEnum Update
    {
      get { return m_update; }
      set { m_update = value; }
    }

    [GlobalizedCategory("Command Options")]
    [GlobalizedName("History")]
    [GlobalizedDescription("Keyword: HISTORY")]
    [PropertyOrder(5)]
    public StatsUpdateHistoryEnum History
    {
      get { return m_history; }
      set { m_history = value; }
    }

    [GlobalizedCategory("Command Options")]
    [GlobalizedName("Invalidate cache")]
    [GlobalizedDescription("Keyword: INVALIDATECACHE")]
    [PropertyOrder(6)]
    public DefaultYesNoEnum InvalidateCache
    {
      get { return m_invalidateCache; }
      set { m_invalidateCache = value; }
    }

    [GlobalizedCategory("Sort")]
    [GlobalizedName("Dynamically allocate DFSORT temporary datasets")]
    [PropertyChange(true)]
    [PropertyOrder(5)]
    public bool UseDynalloc
    {
      get { return m_usedynalloc; }
      set { m_usedynalloc = value; }
    }

    [GlobalizedCategory("Sort")]
    [GlobalizedName("Device type")]
    [GlobalizedDescription("Keyword: SORTDEVT")]
    [PropertyOrder(6)]
    public string SortDevice { get; set; }

    [GlobalizedCategory("Sort")]
    [GlobalizedName("Number of temporary DFSORT datasets")]
    [GlobalizedDescription("Keyword: SORTNUM")]
    [PropertyOrder(7)]
    public int SortNumber { get; set; }

    [GlobalizedCategory("Reset access path")]
    [GlobalizedName("Reset AccessPath")]
    [GlobalizedDescription("Keyword: RESET ACCESSPATH")]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    public bool ResetAccessPath { get; set; }

    [GlobalizedCategory("Reset access path")]
    [GlobalizedName("History access path")]
    [GlobalizedDescription("Keyword: HISTORY ACCESSPATH")]
    [PropertyOrder(2)]
    public bool HistoryAccessPath { get; set; }

    #region Methods
    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      return PropertyFilter(oProp.Name);
    }

    /// <summary>
    /// Each listed name returns its own condition, and any name not listed returns true. Once
    /// ResetAccessPath is set, every listed option except ForceRollup and ResetAccessPath itself
    /// fails, and HistoryAccessPath passes.
    /// </summary>
    private bool PropertyFilter(string name)
    {
      switch (name)
      {
        case "SortDevice":
        case "SortNumber":
          // Sort device and count pass only when dynamic allocation is on. For example,
          // UseDynalloc false in stats mode drops both, while UseDynalloc itself still passes.
          return m_usedynalloc && m_statsmode && !ResetAccessPath;
        case "UseDynalloc":
        case "ShareLevel":
          return m_statsmode && !ResetAccessPath;
        case "ForceRollup":
          // This is the reverse of the stats-mode cases: force rollup passes only outside stats
          // mode, and only while stats are performed.
          return !m_statsmode && PerformStats;
        case "HistoryAccessPath":
          return ResetAccessPath;
        case "ResetAccessPath":
          // The null check comes first, so the version is never read from a missing connection. A
          // null connection, a version below V11, or any RunstatsType other than Table or
          // Tablespace fails.
          if (Connection != null && Connection.Version >= Constants.Versions.V11)
          {
            if (RunstatsType == RunstatsTypeEnum.Table || RunstatsType == RunstatsTypeEnum.Tablespace)
            {
              return true;
            }
          }
          return false;
        case "Register":
          // Register needs V12 or later and ShareLevel Change, so switching the share level
          // changes whether it passes.
          return Connection != null && Connection.Version >= Constants.Versions.V12 && ShareLevel == ShrLevelEnum.Change && m_statsmode && !ResetAccessPath;
        case "InvalidateCache":
          return Connection != null && Connection.Version >= Constants.Versions.V12 && m_statsmode && !ResetAccessPath;
        case "Report":
        case "Update":
        case "History":
          // These three depend on PerformStats rather than on the stats mode.
          return PerformStats && !ResetAccessPath;
      }

      return true;
    }
    #endregion
  }

  /// <summary>
  /// Its constructor only forwards schema and object name to the base, and ColName is kept out of
  /// the browsable properties.
  /// </summary>
  public sealed class RunstatsColPropLUW : DB2BaseUtilObject
  {
    [Browsable(false)]
    public RunstatsColPropLUW(string objSchema, string objName) : base(objSchema, objName) { }

    [Browsable(false)]
    public string ColName { get; set; }

    #region Properties
    [GlobalizedCategory(" Column Options")]
    [GlobalizedName("Like statistics")]
    [PropertyOrder(1)]
    public bool LikeStatistics { get; set; }

    [GlobalizedCategory(" Column Options")]
    [GlobalizedName("Frequency value")]
    [PropertyOrder(2)]
    public short Frequency { get; set; }

    [GlobalizedCategory(" Column Options")]
    [GlobalizedName("Quantile value")]
    [PropertyOrder(3)]
    public short Quantile { get; set; }

    [GlobalizedCategory(" Column Options")]
    [GlobalizedName("Distribution")]
    [PropertyOrder(4)]
    public bool Distribution { get; set; }
    #endregion
  }
}
