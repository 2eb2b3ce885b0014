/*
 * Models partitioning for a table. PartitionLUW holds one data partition's bound values,
 * tablespaces and owning table, and builds a STARTING FROM ... ENDING AT clause from them.
 * PartitionColumnLUW wraps one partitioning column: its name and null ordering pass through to
 * shared column properties, while its bound text stays on the wrapper. PartitionTSList is a plain
 * data row. Bound values move as comma-joined strings through Start and End, and as lists through
 * StartValues and EndValues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Table
{
  [DebuggerDisplay("PartitionColumnLUW {Name}")]
  public sealed class PartitionColumnLUW
  {
    /// <summary>
    /// Shared column settings: NullsFirst reads and writes them directly, so a change here is seen
    /// by every holder of the same object.
    /// </summary>
    private readonly LuwTableColumnProperties _columnProperties;

    public PartitionColumnLUW(LuwTableColumnProperties columnProperties)
    {
      // Rejecting null here means Name and NullsFirst never dereference null later.
      if (columnProperties == null)
        throw new ArgumentNullException("columnProperties");

      _columnProperties = columnProperties;
    }

    public string Name
    {
      get { return _columnProperties.Name; }
    }

    public bool NullsFirst
    {
      get { return _columnProperties.NullsFirst; }
      set { _columnProperties.NullsFirst = value; }
    }

    public string StartValue
    {
      get;
      set;
    }

    public string EndValue
    {
      get;
      set;
    }

    public bool Original
    {
      get;
      set;
    }
  }

  #region PartitionSQL

  /// <summary>
  /// A partition of a table.
  /// </summary>
  public sealed class PartitionLUW
  {
    private List<string> m_columns;
    private List<string> m_startvals;
    private List<string> m_endvals;

    [Browsable(false)]
    public PartitionLUW()
    {
      m_startvals = new List<string>();
      m_endvals = new List<string>();
      Tablespace = "";
      // Both lists are left null, which ValueClause reads as no bound. The Start and End setters
      // create the lists on first use.
      m_startvals = null;
      m_endvals = null;
      TableSchema = "";
      TableName = "";
    }

    [Browsable(false)]
    public PartitionLUW(int _index)
      : this()
    {
      Index = _index;
      // ID is one-based while Index keeps the value passed in: index 0 gives Index 0 and ID "1".
      // The increment changes only the local parameter.
      _index++;
      ID = _index.ToString();
    }

    [Browsable(false)]
    public PartStatusEnum Status { get; set; }

    public string ID
    { get; set; }

    public int Index
    { get; set; }

    [XmlArrayItem("ColumnName")]
    [Browsable(false)]
    public List<string> Columns
    {
      get
      {
        // The list is created lazily, so readers always get one, even after the setter was given
        // null.
        if (m_columns == null)
        {
          m_columns = new List<string>();
        }

        return m_columns;
      }
      set { m_columns = value; }
    }

    private void AddColumn(string _colName)
    {
      if (m_columns == null)
      {
        m_columns = new List<string>();
      }
      m_columns.Add(_colName);
    }

    public PartValueTypeEnum StartValueType { get; set; }

    public PartValueTypeEnum EndValueType { get; set; }

    public string Start
    {
      get
      {
        string ret = string.Empty;
        int ix = 0;
        // Gives an empty string if no start values were ever set, because the lists start out null.
        foreach (string col in m_startvals ?? new List<string>())
        {
          if (ix > 0)
          {
            ret += ",";
          }
          ret += col;
          ix++;
        }
        // Joining puts commas only between items, and the trim then drops trailing commas left by
        // empty last items: ["1", ""] gives "1," and then "1".
        return ret.TrimEnd(',');
      }
      set
      {
        char[] charCol = { ',' };
        string[] colVal;
        // Values are appended to any existing list instead of replacing it, so assigning "1,2"
        // twice leaves four entries. A null value throws when Split runs.
        colVal = value.Split(charCol);

        if (StartValues == null)
        {
          StartValues = new List<string>();
        }
        foreach (string val in colVal)
        {
          StartValues.Add(val);
        }
      }
    }

    public List<string> StartValues
    {
      get { return m_startvals; }
      set { m_startvals = value; }
    }

    public string End
    {
      get
      {
        string ret = string.Empty;

        int ix = 0;
        foreach (string col in m_endvals ?? new List<string>())
        {
          if (ix > 0)
          {
            ret += ",";
          }
          ret += col;
          ix++;
        }
        return ret.TrimEnd(',');
      }
      set
      {
        char[] charCol = { ',' };
        string[] colVal;
        colVal = value.Split(charCol);

        if (EndValues == null)
        {
          EndValues = new List<string>();
        }
        foreach (string val in colVal)
        {
          EndValues.Add(val);
        }
      }
    }

    public List<string> EndValues
    {
      get { return m_endvals; }
      set { m_endvals = value; }
    }

    // Relationship is Inclusive, Exclusive
    //
    public bool StartInclusive { get; set; }

    // Relationship is Inclusive, Exclusive
    //
    public bool EndInclusive { get; set; }

    /// <summary>
    /// Example: StartValues ["1"] with StartInclusive true, and EndValues ["10"] with EndInclusive
    /// false, give "STARTING FROM (1) INCLUSIVE ENDING AT (10) EXCLUSIVE". The ending part is added
    /// only inside the start branch, so end values without start values give an empty string.
    /// </summary>
    public string ValueClause
    {
      get
      {
        string strRet = string.Empty;

        // A null list means no start bound was given.
        if (m_startvals != null && !string.IsNullOrEmpty(Start))
        {
          strRet = "STARTING FROM (";
          strRet += Start;
          strRet += ")";
          if (StartInclusive)
          {
            strRet += " INCLUSIVE";
          }
          else
          {
            strRet += " EXCLUSIVE";
          }

          if (m_endvals != null && !string.IsNullOrEmpty(End))
          {
            strRet += " ENDING AT (";
            strRet += End;
            strRet += ")";

            if (EndInclusive)
            {
              strRet += " INCLUSIVE";
            }
            else
            {
              strRet += " EXCLUSIVE";
            }
          }
        }
        return strRet;
      }
    }

    // The name of the Tablespace of this Partition.
    public string Tablespace { get; set; }

    public string TablespaceLob { get; set; }

    public string TablespaceIndex { get; set; }

    public int Increment { get; set; }

    public PartDurationEnum Duration
    {
      get;
      set;
    }

    #region Table definition

    // The schema of the Table using this Partition.
    public string TableSchema
    {
      get;
      set;
    }

    // The name of the Table using this Partition.
    public string TableName
    {
      get;
      set;
    }
    #endregion // Table definition
  }

  #endregion // PartitionLUW

  /// <summary>
  /// A plain data row: a selection flag, name, type, group and nodes, plus LOB and Index flags,
  /// with no logic.
  /// </summary>
  internal class PartitionTSList
  {
    public bool Selected
    {
      get;
      set;
    }

    public string Name
    {
      get;
      set;
    }

    public string Type
    {
      get;
      set;
    }

    public string GroupName
    {
      get;
      set;
    }

    public string Nodes
    {
      get;
      set;
    }

    public bool LOB
    {
      get;
      set;
    }

    public bool Index
    {
      get;
      set;
    }
  }
}
