using System;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
  /// <summary>
  /// Reorg-check figures for one index, or one data partition of an index, as returned by the index
  /// statistics procedure.
  /// </summary>
  public sealed class IndexExceptions : ObjectExceptions
  {
    #region Variables & Constants

    /// <summary>
    /// Related index schema.
    /// </summary>
    public string IndexSchema { get; set; }

    /// <summary>
    /// Related index name.
    /// </summary>
    public string IndexName { get; set; }

    long m_nleaf;
    /// <summary>
    /// Numper of leat pages.
    /// </summary>
    public long NLeaf
    {
      get
      {
        // A negative value read before statistics were collected is kept as it is; once StatsTime
        // is set, the getter clamps it to 0 and stores the clamp.
        if (m_nleaf < 0 && StatsCollected)
        {
          m_nleaf = 0;
        }
        return m_nleaf;
      }
      set { m_nleaf = value; }
    }

    long m_numemptyleafs;
    /// <summary>
    /// Numper of emmpty leaf pages.
    /// </summary>
    public long NumberEmptyLeafs
    {
      get
      {
        if (m_numemptyleafs < 0 && StatsCollected)
        {
          m_numemptyleafs = 0;
        }
        return m_numemptyleafs;
      }
      set { m_numemptyleafs = value; }
    }

    /// <summary>
    /// Number of B-tree levels.
    /// </summary>
    public long NLevels { get; set; }

    long m_numridsdel;
    /// <summary>
    /// Numer of pseudo deleted RID entries.
    /// </summary>
    public long NumberDeletedRids
    {
      get
      {
        if (m_numridsdel < 0 && StatsCollected)
        {
          m_numridsdel = 0;
        }
        return m_numridsdel;
      }
      set { m_numridsdel = value; }
    }

    long m_fullkeycard;
    /// <summary>
    /// Full index number of distinct values in the index.
    /// </summary>
    public long FullKeyCard
    {
      get
      {
        if (m_fullkeycard < 0 && StatsCollected)
        {
          m_fullkeycard = 0;
        }
        return m_fullkeycard;
      }
      set { m_fullkeycard = value; }
    }

    long m_f4;
    /// <summary>
    /// How close the full index is to being perfectly clustered. 100% means that data was loaded in an 
    /// optimal manner such that all the rows are ordered and clustered as believed by the index.
    /// </summary>
    public long F4
    {
      get
      {
        if (m_f4 < 0 && StatsCollected)
        {
          m_f4 = 0;
        }
        return m_f4;
      }
      set { m_f4 = value; }
    }

    long m_f5;
    /// <summary>
    /// Used space in index pages in PCT.
    /// </summary>
    public long F5
    {
      get
      {
        if (m_f5 < 0 && StatsCollected)
        {
          m_f5 = 0;
        }
        return m_f5;
      }
      set { m_f5 = value; }
    }

    long m_f6;
    /// <summary>
    /// Ratio of NLEAF to CARD expressed in PCT. Value less than 100% is normal.
    /// </summary>
    public long F6
    {
      get
      {
        if (m_f6 < 0 && StatsCollected)
        {
          m_f6 = 0;
        }
        return m_f6;
      }
      set { m_f6 = value; }
    }

    long m_f7;
    /// <summary>
    /// Calculates the percentage of RIDs that are marked for deletion.
    /// </summary>
    public long F7
    {
      get
      {
        if (m_f7 < 0 && StatsCollected)
        {
          m_f7 = 0;
        }
        return m_f7;
      }
      set { m_f7 = value; }
    }

    long m_f8;
    /// <summary>
    /// Measures the empty leaf ratio. The empty leaf ratio has a high value when it has many empty
    /// leaf pages and the total number of leaf pages is large.
    /// </summary>
    public long F8
    {
      get
      {
        if (m_f8 < 0 && StatsCollected)
        {
          m_f8 = 0;
        }
        return m_f8;
      }
      set { m_f8 = value; }
    }

    /// <summary>
    /// FullKeyCard as a whole percentage of Card, e.g. 250 of 1000 gives 25. Returns -1 when Card
    /// is zero or negative, so no division by zero can occur.
    /// </summary>
    public short FullKeyUniquePct
    {
      get
      {
        if (this.Card > 0)
        {
          // The multiply happens in long before the cast to short, so only the final result is
          // narrowed.
          return (short)((100 * this.FullKeyCard) / this.Card);
        }
        else
        {
          return -1;
        }
      }
    }
    public short KeyColumns { get; set; }
    public short UniqueKeyColumns { get; set; }
    /// <summary>
    /// FirstKeyUnique through FourthKeyUnique are each set independently, and each percentage below
    /// uses the same Card guard and -1 fallback as FullKeyUniquePct.
    /// </summary>
    public long FirstKeyUnique { get; set; }
    public short FirstKeyUniquePct
    {
      get
      {
        if (this.Card > 0)
        {
          return (short)((100 * this.FirstKeyUnique) / this.Card);
        }
        else
        {
          return -1;
        }
      }
    }

    public long SecondKeyUnique { get; set; }
    public short SecondKeyUniquePct
    {
      get
      {
        if (this.Card > 0)
        {
          return (short)((100 * this.SecondKeyUnique) / this.Card);
        }
        else
        {
          return -1;
        }
      }
    }

    public long ThirdKeyUnique { get; set; }
    public short ThirdKeyUniquePct
    {
      get
      {
        if (this.Card > 0)
        {
          return (short)((100 * this.ThirdKeyUnique) / this.Card);
        }
        else
        {
          return -1;
        }
      }
    }

    public long FourthKeyUnique { get; set; }
    public short FourthKeyUniquePct
    {
      get
      {
        if (this.Card > 0)
        {
          return (short)((100 * this.FourthKeyUnique) / this.Card);
        }
        else
        {
          return -1;
        }
      }
    }

    public bool Clustered { get; set; }
    /// <summary>
    /// Set apart from Status. SetIndexRowIndicators leaves this and IXUnusedStatus untouched.
    /// </summary>
    public DB2ExceptionSeverity IXCardStatus {get; set;}
    public string DataPartitionName { get; set; }
    public DateTime LastUsed { get; set; }
    public DB2ExceptionSeverity IXUnusedStatus { get; set; }
    #endregion


  }
}
