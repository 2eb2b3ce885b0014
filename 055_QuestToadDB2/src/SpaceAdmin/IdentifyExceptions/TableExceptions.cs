namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
  /// <summary>
  /// Reorg-check figures for one table, or one data partition of a table.
  /// </summary>
  public sealed class TableExceptions : ObjectExceptions
  {
    #region Variables & Constants

    long m_overflow;
    /// <summary>
    /// Number of rows physically stored in an overflow.
    /// -1 indicated a nonexistent value.
    /// </summary>
    public long Overflow
    {
      get
      {
        if (m_overflow < 0 && StatsCollected)
        {
          m_overflow = 0;
        }
        return m_overflow;
      }
      set { m_overflow = value; }
    }

    long m_npages;
    /// <summary>
    /// The number of pages that contain rows.
    /// </summary>
    public long UsedPages
    {
      get 
      {
        if (m_npages < 0 && StatsCollected)
        {
          m_npages = 0;
        }
        return m_npages; 
      }
      set { m_npages = value; }
    }

    long m_fpages;
    /// <summary>
    /// Total number of pages a table occupies.
    /// </summary>
    public long TotalPages
    {
      get 
      {
        if (m_fpages < 0 && StatsCollected)
        {
          m_fpages = 0;
        }
        return m_fpages; 
      }
      set { m_fpages = value; }
    }

    long m_activeblocks;
    /// <summary>
    /// Total number of active blocks.
    /// </summary>
    public long ActiveBlocks
    {
      get
      {
        if (m_activeblocks < 0 && StatsCollected)
        {
          m_activeblocks = 0;
        }
        return m_activeblocks;
      }
      set { m_activeblocks = value; }
    }

    long m_tsize;
    /// <summary>
    /// Of the pages used by the table, the number of bytes actually occupied by data.
    /// </summary>
    public long TSize
    {
      get
      {
        if (m_tsize < 0 && StatsCollected)
        {
          m_tsize = 0;
        }
        return m_tsize;
      }
      set { m_tsize = value; }
    }

    /// <summary>
    /// Defaults to 4096 when not set. Unlike the counters, it is not clamped.
    /// </summary>
    long m_tspagesize = 4096;
    /// <summary>
    /// Tablespsace page size.
    /// </summary>
    public long TSPageSize
    {
      get { return m_tspagesize; }
      set { m_tspagesize = value; }
    }
    
    long m_f1;
    /// <summary>
    /// Percentage of rows physically stored in an overflow.
    /// </summary>
    public long F1
    {
      get 
      {
        if (m_f1 < 0 && StatsCollected)
        {
          m_f1 = 0;
        }
        return m_f1;
      }
      set { m_f1 = value; }
    }

    long m_f2;
    /// <summary>
    /// Avarage record length * Number of records / used space density.
    /// </summary>
    public long F2
    {
      get 
      {
        if (m_f2 < 0 && StatsCollected)
        {
          m_f2 = 0;
        }
        return m_f2;
      }
      set { m_f2 = value; }
    }

    long m_f3;
    /// <summary>
    /// Percentage of pages containing data.
    /// </summary>
    public long F3
    {
      get 
      {
        if (m_f3 < 0 && StatsCollected)
        {
          m_f3 = 0;
        }
        return m_f3;
      }
      set { m_f3 = value; }
    }


    /// <summary>
    /// Data Partition name.
    /// </summary>
    public string DataPartitionName { get; set; }

    #endregion
  }
}
