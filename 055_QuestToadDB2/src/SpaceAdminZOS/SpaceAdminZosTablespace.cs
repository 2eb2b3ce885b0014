/*
 * Describes one z/OS tablespace and gathers what belongs to it: tablespace and index partitions,
 * tables, indexes, volumes, growth history and generic dataset names. Each collection is created
 * empty on first read. A separate Loaded flag, false after construction, records whether each
 * collection was filled. Page totals for the tablespace and its indexes start at 0, and the two
 * TSCalc properties read and write the same fields as TotalTsAllocatedPages and TotalTsUsedPages.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
  #region Using Directives
  using System;
  using System.Collections.Generic;
  using System.Linq;
  #endregion

  public sealed class SpaceAdminZosTablespace : SpaceAdminZosObject
  {
    #region Variables & Constants

    private string m_type;
    private long m_tsAllocated;
    private long m_tsUsed;
    private List<SpaceAdminZosTsIxPart> m_tsPartitions;
    private List<SpaceAdminZosTsIxPart> m_ixPartitions;
    private List<SpaceAdminZosTable> m_tables;
    private List<SpaceAdminZosVolume> m_tsVolumes;
    private List<SpaceAdminZosIndex> m_indexes;
    private List<SpaceAdminZosVolume> m_ixVolumes;
    private List<SpaceAdminZosTsGrowth> m_tsGrowth;
    bool m_multipart = false;
    private List<string> m_tsGenericDSNs;
    private List<string> m_ixGenericDSNs;

    #endregion

    #region Constructors
    public SpaceAdminZosTablespace()
    {
      this.TsVolumesLoaded = false;
      this.TablesLoaded = false;
      this.IxVolumesLoaded = false;
      this.IndexesLoaded = false;
      this.TsGrowthLoaded = false;

      m_multipart = false;
      TotalTsAllocatedPages = 0;
      TotalTsUsedPages = 0;
      TotalTsVolFree = 0;
      TotalIxAllocatedPages = 0;
      TotalIxUsedPages = 0;
      TotalIxVolFreePages = 0;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Stores a description rather than the code. L, O, R, G and P map to LARGE, LOB, RANGE, GROWTH
    /// and IMPLICITFORXML, while I, K and any other code, including null, become Undefined.
    /// </summary>
    public string Type
    {
      get { return m_type; }
      set
      {
        switch (value)
        {
          case "I":
          case "K":
            m_type = "Undefined";
            break;
          case "L":
            m_type = "LARGE";
            break;
          case "O":
            m_type = "LOB";
            break;
          case "R":
            m_type = "RANGE";
            break;
          case "G":
            m_type = "GROWTH";
            break;
          case "P":
            m_type = "IMPLICITFORXML";
            break;
          default:
            m_type = "Undefined";
            break;
        }
      }
    }

    public string TsStatus { get; set; }
    public DateTime StatsTime { get; set; }
    public short NumParts { get; set; }
    public short PageSize { get; set; }

    /// <summary>
    /// Shares m_tsUsed with TSCalcUsed, so a write through either property shows in both.
    /// </summary>
    public long TotalTsUsedPages
    {
      get { return m_tsUsed; }
      set { m_tsUsed = value; }
    }

    /// <summary>
    /// Shares m_tsAllocated with TSCalcTotal, so a write through either property changes both.
    /// </summary>
    public long TotalTsAllocatedPages
    {
      get { return m_tsAllocated; }
      set { m_tsAllocated = value; }
    }

    public long TotalTsVolFree { get; set; }

    public long TotalIxUsedPages { get; set; }

    public long TotalIxAllocatedPages { get; set; }

    public long TotalIxVolFreePages { get; set; }

    public double SpaceUsedKBF { get; set; }

    public int SpaceUsedKB { get; set; }

    /// <summary>
    /// Like every collection here, the getter creates an empty list on first read or after null was
    /// assigned, so callers can add items without a null check.
    /// </summary>
    public List<SpaceAdminZosTsIxPart> TsPartitions
    {
      get
      {
        if (m_tsPartitions == null)
        {
          m_tsPartitions = new List<SpaceAdminZosTsIxPart>();
        }
        return m_tsPartitions;
      }
      set { m_tsPartitions = value; }
    }

    public List<SpaceAdminZosTsIxPart> IxPartitions
    {
      get
      {
        if (m_ixPartitions == null)
        {
          m_ixPartitions = new List<SpaceAdminZosTsIxPart>();
        }
        return m_ixPartitions;
      }
      set { m_ixPartitions = value; }
    }

    /// <summary>
    /// A list getter returns an empty list whether or not data was read. This flag, not the list's
    /// emptiness, therefore tells an unloaded list from one that loaded no rows; the class itself
    /// only ever sets it false.
    /// </summary>
    public bool TsVolumesLoaded { get; set; }

    public List<SpaceAdminZosVolume> TsVolumes
    {
      get
      {
        if (m_tsVolumes == null)
        {
          m_tsVolumes = new List<SpaceAdminZosVolume>();
        }
        return m_tsVolumes;
      }
      set { m_tsVolumes = value; }
    }

    public bool TablesLoaded { get; set; }

    public List<SpaceAdminZosTable> Tables
    {
      get
      {
        if (m_tables == null)
        {
          m_tables = new List<SpaceAdminZosTable>();
        }
        return m_tables;
      }
      set { m_tables = value; }
    }

    public bool IxVolumesLoaded { get; set; }

    public List<SpaceAdminZosVolume> IxVolumes
    {
      get
      {
        if (m_ixVolumes == null)
        {
          m_ixVolumes = new List<SpaceAdminZosVolume>();
        }
        return m_ixVolumes;
      }
      set { m_ixVolumes = value; }
    }

    public List<SpaceAdminZosIndex> Indexes
    {
      get
      {
        if (m_indexes == null)
        {
          m_indexes = new List<SpaceAdminZosIndex>();
        }
        return m_indexes;
      }
      set { m_indexes = value; }
    }

    public bool IndexesLoaded { get; set; }

    public List<SpaceAdminZosTsGrowth> TsGrowth
    {
      get
      {
        if (m_tsGrowth == null)
        {
          m_tsGrowth = new List<SpaceAdminZosTsGrowth>();
        }
        return m_tsGrowth;
      }
      set {m_tsGrowth = value;}
    }

    public bool TsGrowthLoaded { get; set; }
    
    public bool MultiPartitioned
    {
      get
      {
        bool status = false;
        return status;
      }
      set { m_multipart = value; }
    }

    /// <summary>
    /// An alias of TotalTsAllocatedPages over the same field, m_tsAllocated.
    /// </summary>
    public long TSCalcTotal
    {
      get { return m_tsAllocated; }
      set { m_tsAllocated = value; }
    }

    /// <summary>
    /// An alias of TotalTsUsedPages over the same field, m_tsUsed.
    /// </summary>
    public long TSCalcUsed
    {
      get { return m_tsUsed; }
      set { m_tsUsed = value; }
    }

    public DB2ExceptionsIndEnum IDExStatus { get; set; }

    public List<string> TsGenericDSNs
    {
      get
      {
        if (m_tsGenericDSNs == null)
        {
          m_tsGenericDSNs = new List<string>();
        }
        return m_tsGenericDSNs;
      }
      set {m_tsGenericDSNs = value;}
    }

    /// <summary>
    /// Adds the name only if it is not already present, using List.Contains with default,
    /// case-sensitive string equality. The scan is linear, so each add costs time in proportion to
    /// the list length. Being internal, the method can be called only from within this assembly.
    /// </summary>
    internal void AddTsGenericDSN(string value)
    {
      if (!this.TsGenericDSNs.Contains(value))
      {
        this.TsGenericDSNs.Add(value);
      }
    }

    public List<string> IxGenericDSNs
    {
      get
      {
        if (m_ixGenericDSNs == null)
        {
          m_ixGenericDSNs = new List<string>();
        }
        return m_ixGenericDSNs;
      }
      set { m_ixGenericDSNs = value; }
    }

    /// <summary>
    /// Same de-duplication as AddTsGenericDSN, applied to the index dataset name list.
    /// </summary>
    internal void AddIxGenericDSN(string value)
    {
      if (!this.IxGenericDSNs.Contains(value))
      {
        this.IxGenericDSNs.Add(value);
      }
    }
    #endregion
  }
}
