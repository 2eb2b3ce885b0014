/*
 * Holds RUNSTATS settings for a DB2 for z/OS object along with its partitions, tables and indexes,
 * plus small helper types for partitions and table columns. The list helpers reduce the selection
 * state to simple codes: 1 when every entry is chosen, 0 when some are not, and -1 for partitions
 * when there are none. Other helpers check whether all tables share the same sample and profile
 * settings.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Load.LoadZOS;
using Quest.Toad.DB2.Common;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Runstats
{
  public sealed class RunstatsObjPropZOS : DB2BaseUtilObject
  {
    private List<RunstatsPartZOS> m_parts;
    private List<TableStatisticsZOS> m_tables;
    /// <summary>
    /// The index list starts empty, while partitions and tables stay null until a caller assigns
    /// them.
    /// </summary>
    private List<RunstatsIndexStatisticsZOS> m_indexes = new List<RunstatsIndexStatisticsZOS>();

    public RunstatsObjPropZOS()
      : base()
    {
      this.TablesLoaded = false;
      this.IndexesLoaded = false;
      this.IsLOB = false;
    }

    public string TablespaceName { get; set; }

    public List<RunstatsPartZOS> Partitions
    {
      get { return m_parts; }
      set { m_parts = value; }
    }

    public List<TableStatisticsZOS> Tables
    {
      get { return m_tables; }
      set { m_tables = value; }
    }

    public List<RunstatsIndexStatisticsZOS> Indexes
    {
      get { return m_indexes; }
      set { m_indexes = value; }
    }

    public bool TablesLoaded { get; set; }
    public bool IndexesLoaded { get; set; }

    public bool IsLOB { get; set; }
    public bool Keycard { get; set; }
    public int NumCols { get; set; }
    public int Count { get; set; }
    public RunstatsFrequencyEnum FrequencyValue { get; set; }

    /// <summary>
    /// The count starts at -1, so it equals Count - 1 only when every table is enabled: three of
    /// three gives 2 == 2 and returns 1, two of three returns 0, and an empty list gives -1 == -1
    /// and returns 1.
    /// </summary>
    public int TablesSelected()
    {
      int ct = -1;
      foreach (var obj in m_tables)
      {
        if (obj.EnableStatistics == YesNoEnum.Yes)
          ct++;
      }

      if (ct == m_tables.Count - 1)
        ct = 1;
      else
        ct = 0;

      return ct;
    }

    /// <summary>
    /// A null or empty table list counts as all equal.
    /// </summary>
    public bool AllTableSampleEqual()
    {
      bool res = true;
      if (m_tables != null && m_tables.Count > 0)
      {
        int val = m_tables[0].Sample;
        foreach (var obj in m_tables)
        {
          if (obj.Sample != val)
          {
            res = false;
            break;
          }
        }
      }
      return res;
    }

    /// <summary>
    /// True only when every table's ProfileAction is Use and its IncludeNPI matches the first
    /// table's; a null or empty list returns true.
    /// </summary>
    public bool AllTablesHaveUseProfileSettinsEqual()
    {
      if (m_tables != null && m_tables.Count > 0)
      {
        var profileActionVal = RunstatsZOSProfileEnum.Use;
        var niipVal = m_tables[0].IncludeNPI;
        var fesVal = m_tables[0].FromExistingStats;

        foreach (var obj in m_tables)
        {
          if (obj.ProfileAction != profileActionVal || obj.IncludeNPI != niipVal)
            return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Same scheme as TablesSelected, using Selected: all chosen or an empty list returns 1,
    /// otherwise 0.
    /// </summary>
    public int IndexesSelected()
    {
      int ct = -1;
      foreach (var obj in m_indexes)
      {
        if (obj.Selected)
          ct++;
      }

      if (ct == m_indexes.Count - 1)
        ct = 1;
      else
        ct = 0;

      return ct;
    }
    #region Parts

    public bool HasPartitions
    {
      get
      {
        // A single partition counts as not partitioned.
        if (this.Partitions != null && this.Partitions.Count > 1)
          return true;
        else
          return false;
      }
    }

    public RunstatsZOS.RunstatsTypeEnum RunstatsType { get; set; }

    /// <summary>
    /// Unlike the other counters, a null or empty partition list returns -1 rather than 1.
    /// </summary>
    public int PartsSelected()
    {
      int ct = -1;
      if (m_parts != null && m_parts.Count > 0)
      {
        foreach (var obj in m_parts)
        {
          if (obj.Selected)
            ct++;
        }

        if (ct == m_parts.Count - 1)
          ct = 1;
        else
          ct = 0;
      }
      return ct;
    }

    #endregion
  }

  public sealed class RunstatsPartZOS : DB2BaseUtilObject
  {
    public int PartNumber { get; set; }
    public bool ForceRollup { get; set; }

    public RunstatsPartZOS()
    {
    }
  }

  public sealed class RunstatsTableColumnObjZOS : DB2BaseUtilObject
  {
    public RunstatsTableColumnObjZOS()
    {
    }

    public RunstatsTableColumnObjZOS(string _name)
      : this()
    {
      this.Name = _name;
    }

    public List<int> Groups { get; set; }
    public int NumQuantiles { get; set; }
    public int FrequencyNumber { get; set; }
    public RunstatsFrequencyEnum FrequencyValue { get; set; }
  }
}
