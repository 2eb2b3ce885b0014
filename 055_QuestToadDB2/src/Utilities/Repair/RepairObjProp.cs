/*
 * Stores one object of the repair utility: its database, tablespace or index names, mode, version,
 * partitions, tables, indexes and locate actions, plus a RepairObjGeneralProp built for it. Each
 * constructor with parameters places the names according to the mode and then calls Init. Init
 * resets the loaded and selection flags and creates the general options, which copy Mode,
 * Connection and DatabaseVersion, so those must be set first. The helper methods sum up how many
 * tables, indexes and partitions are selected.
 */
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Utilities.Repair
{
  /// <summary>
  /// holds all data for objects in Repair utility
  /// </summary>
  [Serializable()]
  public sealed class RepairObjProp : DB2BaseUtilObject
  {
    RepairObjGeneralProp m_generalProps;
    List<RepairPart> m_parts;
    List<RepairTableObj> m_tables;
    List<RepairIndexObj> m_indexes;

    [Browsable(false)]
    public Repair.Mode Mode { get; private set; }
    #region CONSTRUCTORS

    /// <summary>
    /// Leaves GeneralProps and LocateActions null because Init is not called.
    /// </summary>
    public RepairObjProp()
    {
    }

    public RepairObjProp(string dbname, string tsnam, Repair.Mode mode, DatabaseVersion dbVersion) 
      : this()
    {
      // Index and table modes read the two names as schema and object name, tablespace mode reads
      // them as database and tablespace, and database mode uses only the first.
      switch (mode)
      {
        case Repair.Mode.Index:
        case Repair.Mode.Table:
          Schema = dbname;
          Name = tsnam;
          break;
        case Repair.Mode.Tablespace:
          Database = dbname;
          TablespaceName = tsnam;
          break;
        case Repair.Mode.Database:
          Database = dbname;
          break;
      }

      DatabaseVersion = dbVersion;
      Mode = mode;
      Init();
    }

    public RepairObjProp(string dbname, Repair.Mode mode)
      : this()
    {
      Database = dbname;
      Mode = mode;
      Init();
    }

    public RepairObjProp(string dbname, string tsname, string ixcreator, string ixname, string ixtype, Repair.Mode mode)
      : this()
    {
      Database = dbname;
      TablespaceName = tsname;
      // The index space takes the same value as the tablespace name.
      Indexspace = tsname;
      Schema = ixcreator;
      Name = ixname;
      IxType = ixtype;
      Mode = mode;
      Init();
    }

    private void Init()
    {
      TablesLoaded = false; IndexesLoaded = false; IsLOB = false; Selected = true;
      LocateActions = new List<RepairLocateActionProp>();
      // Runs after Mode is set because the general options copy it here and choose Index as object
      // type in index mode.
      m_generalProps = new RepairObjGeneralProp(this);
      m_generalProps.ObjectNode = this;
    }
    #endregion

    #region PROPERTIES

    public DatabaseVersion DatabaseVersion { get; set; }
    public RepairObjGeneralProp GeneralProps
    {
      get
      {
        return m_generalProps;
      }
      set
      {
        m_generalProps = value;
      }
    }

    public string TablespaceName { get; set; }

    public string Indexspace { get; set; }

    public string IxType { get; set; }

    public string DBID { get; set; }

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

    public List<RepairTableObj> Tables
    {
      get
      {
        return m_tables;
      }
      set
      {
        m_tables = value;
      }
    }

    public List<RepairIndexObj> Indexes
    {
      get
      {
        return m_indexes;
      }
      set
      {
        m_indexes = value;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public List<RepairLocateActionProp> LocateActions { get; set; }

    public bool TablesLoaded { get; set; }

    public bool IndexesLoaded { get; set; }

    public bool IsLOB { get; set; }

    public Boolean Keycard { get; set; }

    public int NumCols { get; set; }

    public int Count { get; set; }

    public RepairFrequencyEnum FrequencyValue { get; set; }

    #endregion

    #region HELPER METHODS

    /// <summary>
    /// Returns 1 when every table is selected and 0 otherwise; for example, 4 of 4 selected leaves
    /// val at 3, which equals Count - 1. Tables must not be null, and an empty list gives 1.
    /// </summary>
    public int TablesSelected()
    {
      int val = -1;
      foreach (RepairTableObj tab in m_tables)
      {
        if (tab.Selected == true)
          val++;
      }
      if (val == m_tables.Count - 1)
        val = 1;
      else
        val = 0;
      return val;
    }

    /// <summary>
    /// True when every table has the first table's Sample value, and also for a null or empty list.
    /// </summary>
    public bool AllTableSampleEqual()
    {
      bool val = true;
      if (m_tables != null && m_tables.Count > 0)
      {
        int number = m_tables[0].Sample;
        foreach (RepairTableObj tab in m_tables)
        {
          if (tab.Sample != number)
          {
            val = false;
            break;
          }
        }
      }
      return val;
    }

    /// <summary>
    /// Counts the same way as TablesSelected, over Indexes: 1 when all are selected, 0 otherwise.
    /// </summary>
    public int IndexesSelected()
    {
      int val = -1;
      foreach (RepairIndexObj ix in m_indexes)
      {
        if (ix.Selected == true)
          val++;
      }
      if (val == m_indexes.Count - 1)
        val = 1;
      else
        val = 0;
      return val;
    }


    /// <summary>
    /// find out whether current index is partitioned
    /// </summary>
    public bool HasPartitions
    {
      get
      {
        // Counts as partitioned only with more than one partition.
        if (Partitions != null && Partitions.Count > 1)
          return true;
        return false;
      }

    }

    /// <summary>
    /// return information whether subparts of current index are selected
    /// </summary>
    /// <returns></returns>
    internal int PartsSelected()
    {
      // Returns -1 with no partitions, 1 when all are selected, and 0 otherwise.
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

    /// <summary>
    /// determine whether all indexes and their subparts have been selected
    /// </summary>
    internal bool AllIndexesAndPartsSelected
    {
      get
      {
        // False unless every index is selected. After that, each partitioned index must also have
        // all its partitions selected, since PartsSelected returns 0 for a partial selection.
        if (IndexesSelected() > 0)
        {
          foreach (RepairIndexObj ix in m_indexes)
          {
            if (ix.HasPartitions == true && ix.PartsSelected() <= 0)
              return false;
          }
        }
        else
          return false;

        return true;
      }
    }

    #endregion
    }
}
