using System;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
  /// <summary>
  /// Common base for table and index reorg-check results. Numeric getters in the derived classes
  /// treat negatives as 0 only after statistics exist.
  /// </summary>
  public abstract class ObjectExceptions
  {
    #region Variables & Constants

    long m_card;
    /// <summary>
    /// Related object exceptions status.
    /// </summary>
    public DB2ExceptionSeverity Status { get; set; }

    /// <summary>
    /// Related table schema.
    /// </summary>
    public string TableSchema { get; set; }
    
    /// <summary>
    /// Related table name.
    /// </summary>
    public string TableName { get; set; }

    /// <summary>
    /// Tablespace name.
    /// </summary>
    public string Tablespace { get; set; }

    /// <summary>
    /// Number of records.
    /// </summary>
    public long Card
    {
      get
      {
        // Same clamp rule as the other counters: negative means not available until StatsTime is
        // set.
        if (m_card < 0 && StatsCollected)
        {
          m_card = 0;
        }
        return m_card;
      }
      set { m_card = value; }
    }

    /// <summary>
    /// Reorg incicator 
    /// </summary>
    public string Reorg { get; set; }

    /// <summary>
    /// Indicates when the last time the statistic was collected for this object
    /// </summary>
    public DateTime StatsTime { get; set; }

    /// <summary>
    /// Calculates number of days since last stats were collected
    /// </summary>
    public int StatsDays
    {
      // Whole days only, from local time. If StatsTime was never set, MinValue makes this a very
      // large number.
      get
      {
        TimeSpan timeAge = DateTime.Now.Subtract(this.StatsTime);
        return timeAge.Days;
      }
    }

    public ITrl Trl { get; set; }

    public bool StatsCollected
    {
      get
      {
        // DateTime.MinValue is the marker for "never collected", so this must stay the default
        // when no statistics time is known.
        return this.StatsTime != DateTime.MinValue;
      }
    }
    #endregion
  }
}
