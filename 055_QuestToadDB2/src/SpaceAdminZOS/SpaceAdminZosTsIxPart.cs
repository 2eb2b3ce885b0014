/*
 * Holds the size, statistics, storage settings and volume list of one partition of a tablespace or
 * index, as a property bag filled in by callers. Its one piece of logic builds the data set name
 * from the Vcat, IPrefix, inherited Database and PartNum values, so SetDSN must be called after
 * those are set. Until then Dsn and DsnGeneric return null.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.SpaceAdminZOS
{
 public sealed class SpaceAdminZosTsIxPart : SpaceAdminZosObject
 {
  public short PartNum
  {
   get
   {
    return m_partNum;
   }
   set
   {
    m_partNum = value;
   }
  }

  public DateTime StatsTime
  {
   get; set;
  }

  public long AllocatedPages
  {
   get;
   set;
  }

  public long UsedPages
  {
   get;
   set;
  }

  public long NPages
  {
   get;
   set;
  }

  public long NActive
  {
   get;
   set;
  }

  public int Rows
  {
   get;
   set;
  }

  public double RowsF
  {
   get;
   set;
  }

  public string Stogroup
  {
   get;
   set;
  }

  public int Pqty
  {
   get;
   set;
  }

  public short Sqty
  {
   get;
   set;
  }

  public short FreePage
  {
   get;
   set;
  }

  public short PctFree
  {
   get;
   set;
  }

  public bool Compress
  {
   get;
   set;
  }

  public int Extents
  {
   get;
   set;
  }
  public double SpaceUsedKBF
  {
   get;
   set;
  }

  public int SpaceUsedKB
  {
   get;
   set;
  }

  /// <summary>
  /// The getter creates an empty list on first read, so callers can Add without a null check.
  /// Assigning null resets it, and the next read creates a new empty list.
  /// </summary>
  public List<string> Volumes
  {
   get
   {
    if (m_volumes == null)
    {
     m_volumes = new List<string>();
    }
    return m_volumes;
   }
   set
   {
    m_volumes = value;
   }
  }

  /// <summary>
  /// Joins the volumes with ", " between them, for example "VOL1, VOL2". With no volumes it returns
  /// an empty string.
  /// </summary>
  public string VolumesString
  {
   get
   {
    string x = string.Empty;
    foreach (string xx in Volumes)
    {
     if (x == string.Empty)
      x = xx;
     else
      x = x + ", " + xx;
    }
    return x;
   }
  }



  public string IPrefix
  {
   get
   {
    return m_iPrefix;
   }
   set
   {
    m_iPrefix = value;
   }
  }

  public string Vcat
  {
   get
   {
    return m_vcat;
   }
   set
   {
    m_vcat = value;
   }
  }

  public int IndexNum
  {
   get;
   set;
  }

  public string IndexTbCreator
  {
   get; set;
  }

  public string IndexTbName
  {
   get;
   set;
  }

  public string IndexType
  {
   get;
   set;
  }

  public string Dsn
  {
   get
   {
    return m_dsn;
   }
  }

  public string DsnGeneric
  {
   get
   {
    return m_dsnGeneric;
   }
  }

  /// <summary>
  /// SpaceName goes into the fourth qualifier. Vcat, IPrefix and the inherited Database are read as
  /// they stand at the time of the call, so changing them later leaves Dsn stale until this runs
  /// again.
  /// </summary>
  internal void SetDSN(string SpaceName)
  {
   m_dsn = m_vcat + ".DSNDBD." + this.Database + "." + SpaceName + "." + m_iPrefix;
   // The generic name is taken before the A-suffix is added, so it matches every piece of the data
   // set through the "0001.*" wildcard.
   m_dsnGeneric = m_dsn + "0001.*";

   // A part number of zero is treated as part one. Otherwise "D3" pads the number to three digits:
   // PartNum 7 gives "0001.A007" and PartNum 12 gives "0001.A012".
   if (m_partNum == 0)
   {
    m_dsn = m_dsn + "0001.A001";
   }
   else
   {
    m_dsn = m_dsn + "0001.A" + m_partNum.ToString("D3");
   }
  }
  private short m_partNum;
  private string m_iPrefix;
  private string m_vcat;
  private string m_dsn;
  private string m_dsnGeneric;
  private List<string> m_volumes;

 }
}
