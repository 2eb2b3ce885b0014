/*
 * Holds the data for one index in the repair utility: its table and index space names, its
 * partitions, and a RepairCorrelation built from the connection passed to the constructor.
 * CopyCorrelationClause copies all eight correlation settings except Connection onto another
 * index. PartsSelected reports whether all partitions are selected.
 */
using Quest.Toad.DB2.Utilities.Base;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Utilities.Repair
{
  /// <summary>
  /// this class represents data for one index
  /// </summary>
  [Serializable()]
  public sealed class RepairIndexObj : DB2BaseUtilObject
  {
    private List<RepairPart> m_parts;

    public RepairIndexObj(Quest.Toad.Db.IConnection _conn)
    {
      Correlation = new RepairCorrelation(_conn);
    }

    public RepairIndexObj(Quest.Toad.Db.IConnection _conn, string schema, string name)
      :this(_conn)
    {
      Schema = schema;
      Name = name;
    }

    /// <summary>
    /// copy correlation statistics between index objects
    /// </summary>
    /// <param name="_target"></param>
    public void CopyCorrelationClause(RepairIndexObj _target)
    {
      // Writes into the target's existing Correlation, which must not be null; the target keeps
      // its own Connection.
      _target.Correlation.KeyCard = Correlation.KeyCard;
      _target.Correlation.DefaultValues = Correlation.DefaultValues;
      _target.Correlation.Numcols = Correlation.Numcols;
      _target.Correlation.Count = Correlation.Count;
      _target.Correlation.CorrelationValue = Correlation.CorrelationValue;
      _target.Correlation.HistStats = Correlation.HistStats;
      _target.Correlation.HistNumCols = Correlation.HistNumCols;
      _target.Correlation.HistNumQuantiles = Correlation.HistNumQuantiles;
    }

    #region Properties

    public string TabCreator { get; set; }

    public string TabName { get; set; }

    public string IndexspaceName { get; set; }

    public List<RepairPart> Partitions
    {
      get
      {
        return m_parts;
      }
      set
      {
        m_parts = value;
      }
    }

    public bool HasPartitions
    {
      get
      {
        // A single partition does not count as partitioned: Count must be above 1.
        if (Partitions != null && Partitions.Count > 1)
          return true;
        return false;
      }
    }

    public RepairCorrelation Correlation { get; set; }

    #endregion

    #region helper methods

    public int PartsSelected()
    {
      // Starts at -1, so val ends at Count - 1 exactly when every part is selected. For example, 3
      // of 3 selected gives 2 and returns 1, while 2 of 3 gives 1 and returns 0. A null or empty
      // list returns -1.
      int val = -1;
      if (m_parts != null && m_parts.Count > 0)
      {
        foreach (RepairPart part in m_parts)
        {
          if (part.Selected == true)
            val++;
        }
        if (val == m_parts.Count - 1)
          val = 1;
        else
          val = 0;
      }
      return val;
    }

    #endregion
  }
}
