/*
 * Holds the reorg options for one DB2 LUW table or index and shows them in a property grid. The
 * index and temporary-tablespace choices come from catalog queries, wrapped in SqlTrl lists. The
 * two Sql definitions behind those lists are static and shared by every instance. The static
 * loaders LoadTablePartitions and LoadMdcAndColOrgStatus query the catalog in batches for a whole
 * list of objects and set TablePartitioned, DataPartitions, MDC and ColumnOrganizedTable.
 * PropertyFilter reads MDC, ColumnOrganizedTable and ActionID to decide which grid entries appear,
 * so the loaders and ActionID need to be set before the grid is shown.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Utilities.Base;
using DorleRia.Schema.Common.Pl;

// Class to contain database objects
namespace Quest.Toad.DB2.Utilities.Reorg
{
  public sealed class ReorgObjPropLUW : Quest.Toad.DB2.Utilities.Base.DB2BaseUtilObject
  {
    /// <summary>
    /// Kept in step with Index: the Index setter copies the chosen item's Name here, and IndexName
    /// writes it directly.
    /// </summary>
    private string m_indexName = null;
    /// <summary>
    /// Kept in step with Tablespace in the same way through the Tablespace setter and
    /// TablespaceName.
    /// </summary>
    private string m_tsName = null;
    /// <summary>
    /// Read and written through TablePartitioned, whose setter also creates the partition list.
    /// </summary>
    private bool m_tablePartitioned = false;

    /// <summary>
    /// Index list trl
    /// </summary>
    private ITrl m_trlIndex;
    /// <summary>
    /// Index list trl
    /// </summary>
    private SqlTrl m_IxListTrl;

    /// <summary>
    /// Index list Sql
    /// </summary>
    private static Sql m_IxListSQL;

    /// <summary>
    /// Tablespace list trl
    /// </summary>
    private ITrl m_trlTS;
    /// <summary>
    /// Tablespace list trl
    /// </summary>
    private SqlTrl m_TSListTrl;

    /// <summary>
    /// Tablespace list Sql
    /// </summary>
    private static Sql m_TSListSQL;

    /// <summary>
    /// Data Partition List
    /// </summary>
    private List<ReorgDataPartition> m_llDataPartitions = null;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="objSchema">Owner of Table</param>
    /// <param name="objName">Table in which to work on</param>
    public ReorgObjPropLUW(string objSchema, string objName) : base(objSchema, objName)
    {
      // Starts empty, so PropertyFilter hides Index until a caller sets one of the two action IDs
      // it accepts.
      ActionID = string.Empty;
      
      InitSQL();
    }

    private void InitSQL()
    {
      // Both Sql definitions are built on the first construction and then reused by all later
      // instances. The two ? markers are filled from the SqlTrl Parameters array (schema, then
      // table name) set in IndexList.
      if (m_IxListSQL == null)
      {
        m_IxListSQL =
      new Sql
      (
          typeof(SqlTrl),
          "ListTableIndex",
          "ListTableIndex",
          @"SELECT SYSIBM.RTRIM(INDSCHEMA) || '.' || SYSIBM.RTRIM(INDNAME) FROM SYSCAT.INDEXES WHERE TABSCHEMA = ? AND TABNAME = ? ORDER BY INDSCHEMA, INDNAME FOR FETCH ONLY WITH UR",
          "DB2",
          "8.1"
      );
      }

      if (m_TSListSQL == null)
      {
        // Lists only tablespaces with DATATYPE 'T' and takes no parameters, so the same Sql serves
        // every table.
        m_TSListSQL =
      new Sql
      (
          typeof(SqlTrl),
          "ListTempTS",
          "ListTempTS",
          "SELECT TBSPACE FROM SYSCAT.TABLESPACES WHERE DATATYPE = 'T' ORDER BY TBSPACE FOR FETCH ONLY WITH UR",
          "DB2",
          "8.1"
      );
      }
    }

    // Make available to external class
    #region Properties
    [Browsable(false)]
    [PropertyChange(true)]
    public string ActionID { get; set; }

    [Browsable(false)]
    public string IndexName
    { 
      get 
      {
        return m_indexName; 
      } 
      set 
      {
        m_indexName = value;
      }
    }

    [Browsable(false)]
    public List<DB2BaseUtilObject> Indexes { get; set; }

    [GlobalizedCategory(" General")]
    [GlobalizedName("Index to use during reorg")]
    [TrlEditorAttribute("IndexList", TrlDisplayType.List)]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [PropertyOrder(1)]
    public ITrl Index
    {
      get { return m_trlIndex; }
      // Assigning null is ignored, so the previous choice and m_indexName both stay in place.
      set
      {
        if (value != null)
        {
          m_indexName = value.Name;
          m_trlIndex = value;
        }
      }
    }

    [GlobalizedCategory(" General")]
    [GlobalizedName("Temporary tablespace")]
    [TrlEditorAttribute("TablespaceList", TrlDisplayType.List)]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [PropertyOrder(2)]
    public ITrl Tablespace
    {
      get { return m_trlTS; }
      set
      {
        // As with Index, a null value leaves m_trlTS and m_tsName unchanged.
        if (value != null)
        {
          m_tsName = value.Name;
          m_trlTS = value;
        }
      }
    }

    /// <summary>
    /// Shown in the grid only when MDC is true (see PropertyFilter).
    /// </summary>
    [GlobalizedCategory(" MDC Table Options")]
    [GlobalizedName("Reclaim extents only")]
    [PropertyChange(true)]
    public bool ReclaimExtents { get; set; }

    [Browsable(false)]
    public UtilAccessEnum TableAccess { get; set; }

    [Browsable(false)]
    public SqlTrl IndexList
    {
      get
      {
        // Create Type Trl and append prefix
        ITrl oType = this.Connection.TypeTrl;
        string strLocation = oType.Location;
        string strPrefix = strLocation + "REORG/INDEX";

        // The first access builds the SqlTrl. Later accesses overwrite the same Parameters array
        // and invalidate the cache, so the list is fetched again for the current Schema and Name.
        if (m_IxListTrl == null)
        {
          m_IxListTrl = new SqlTrl(strPrefix, Connection);
          // Parameters are captured before the null-to-empty step below, so a null Schema or Name
          // is passed as null on this first call.
          m_IxListTrl.Parameters = new object[] { Schema, Name };
          if (m_IxListTrl.Sql == null)
          {
            m_IxListTrl.Sql = m_IxListSQL;
          }
          // Replaces nulls with empty strings for the description and for later refreshes.
          if (Schema == null)
            Schema = "";
          if (Name == null)
            Name = "";
          m_IxListTrl.Description = Global.GetString("Indexes {0}", Schema, Name);
        }
        else
        {
          // Reuses the two-element array created on first access; index 0 is schema and index 1 is
          // table name, matching the query's marker order.
          m_IxListTrl.Parameters[0] = this.Schema;
          m_IxListTrl.Parameters[1] = Name;
          m_IxListTrl.InvalidateCache();
        }

        return m_IxListTrl;
      }
    }

    [Browsable(false)]
    public string TablespaceName
    { 
      get 
      {
        return m_tsName; 
      } 
      set 
      {
        m_tsName = value;
      }
    }

    [Browsable(false)]
    public SqlTrl TablespaceList
    {
      get
      {
        // Create Type Trl and append prefix
        ITrl oType = this.Connection.TypeTrl;
        string strLocation = oType.Location;
        string strPrefix = strLocation + "REORG/TABLESPACE";
        TrlParser pr = new TrlParser(strPrefix);

        if (m_TSListTrl == null)
        {
          m_TSListTrl = new SqlTrl(strPrefix, Connection);

          if (m_TSListTrl.Sql == null)
          {
            m_TSListTrl.Sql = m_TSListSQL;
          }
          m_TSListTrl.Description = Global.GetString("Tablespaces");
        }
        else
        {
            // Invalidates on every later read, so each access to this property re-queries the
            // tablespace list.
            m_TSListTrl.InvalidateCache();
        }

        return m_TSListTrl;
      }
    }
    
    [Browsable(false)]
    public string TableSchema { get; set; }
    [Browsable(false)]
    public string TableName { get; set; }
    [Browsable(false)]
    public bool TablePartitioned
    {
      get => m_tablePartitioned;
      set
      {
        m_tablePartitioned = value;
        // The list is created once, the first time the flag becomes true. Setting the flag back to
        // false keeps the list and its contents.
        if(m_tablePartitioned && m_llDataPartitions == null)
        {
          m_llDataPartitions = new List<ReorgDataPartition>();
        }
      }
    }
    [Browsable(false)]
    public bool MDC { get; set; }

    [Browsable(false)]
    public bool ColumnOrganizedTable { get; set; }

    /// <summary>
    /// Null until TablePartitioned has been set to true.
    /// </summary>
    [Browsable(false)]
    public List<ReorgDataPartition> DataPartitions
    {
      get { return m_llDataPartitions; }
    }

    [Browsable(false)]
    public bool AnyDataPartSelected
    {
      get
      {
        // False both when the list is null and when it is empty.
        if (m_llDataPartitions != null)
          return m_llDataPartitions.Exists(Part => Part.Selected);
        else
          return false;
      }
    }

    [Browsable(false)]
    public void SelectDataParts(bool _selected)
    {
      // Does nothing when no partition list exists.
      if (m_llDataPartitions != null)
      {
        foreach (ReorgDataPartition Part in m_llDataPartitions)
          Part.Selected = _selected;
      }
    }

    #endregion Properties

    protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
    {
        return PropertyFilter(oProp.Name);
    }

    /// <summary>
    /// Returns true when the property should appear. For example, ActionID "ReorgTable82LUW" on a
    /// row-organized table shows Index, while a column-organized table hides both Index and
    /// Tablespace. Any other property name is always shown.
    /// </summary>
    private bool PropertyFilter(string name)
    {
      switch (name)
      {
        case "ReclaimExtents":
          return MDC;

        case "Index":
          return (ActionID == "ReorgTable82LUW" ||
            ActionID == "ReorgTablespaceTableLUW") && !ColumnOrganizedTable;

        case "Tablespace":
          return !ColumnOrganizedTable;
      }
      return true;
    }

    #region LoadTablePartitions
    /// <summary>
    /// Description: Queries in batches to load all the table partition flags on the list of ReorgObjPropLUW objects
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="objects"></param>
    public static void LoadTablePartitions(IConnection connection, IList<ReorgObjPropLUW> objects)
    {
      // An empty or null list returns before the connection is touched.
      if (objects ==null || objects.Count == 0)
        return;

      // Below V9 the objects keep their current partition flags.
      if (connection.Version.CompareTo(Constants.Versions.V9) < 0)
        return;

      const int MaxNamesInOneTrip = 500;
      // Index objects are matched by their table's schema and name, other objects by their own.
      // Names are grouped into at most 500 per WHERE fragment, one query per fragment.
      var tablesOrdered = CNSTextHelper.GenerateGroupedSchemaNameClause(objects, (obj) => obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableSchema : obj.Schema, (obj) => obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableName : obj.Name,
        MaxNamesInOneTrip);

      // Despite its name, this flag is true from V9.7 onward. It selects the DATAPARTITIONS query,
      // which returns one row per partition. The other query returns one row per table with an
      // empty partition name.
      bool oldStyleQuery = connection.Version.CompareTo(Constants.Versions.V97) >= 0;
      Dictionary<Quest.Toad.DB2.Common.Key<string, string>, List<string>> partTableList = new Dictionary<Quest.Toad.DB2.Common.Key<string, string>, List<string>>();
      foreach (string nextWhere in tablesOrdered)
      {
        string strQuery;
        if (oldStyleQuery)
        {
          strQuery =
    @"
SELECT sysibm.rtrim(TABSCHEMA)AS TABSCHEMA, sysibm.rtrim(TABNAME) AS TABNAME, DATAPARTITIONNAME
FROM SYSCAT.DATAPARTITIONS 
WHERE (TABSCHEMA, TABNAME) IN 
(
  SELECT TABSCHEMA, TABNAME
  FROM SYSCAT.TABLES
  WHERE TYPE = 'T' AND TBSPACE IS NULL
    AND
    (
        {0}
    )
  )
ORDER BY TABSCHEMA, TABNAME, DATAPARTITIONID
FOR FETCH ONLY WITH UR";
        }
        else
        {
          strQuery =
    @"
SELECT sysibm.rtrim(TABSCHEMA) AS TABSCHEMA, sysibm.rtrim(TABNAME) AS TABNAME, '' AS DATAPARTITIONNAME
FROM SYSCAT.TABLES
WHERE TYPE = 'T' AND TBSPACE IS NULL
    AND
    (
        {0}
    )
FOR FETCH ONLY WITH UR";
        }

        // The inner Format fills the batch fragment with the column names; the outer one places
        // that fragment into the query's {0}.
        strQuery = string.Format(strQuery, string.Format(nextWhere, "TABSCHEMA", "TABNAME"));
        var result = connection.ExecuteQuery(strQuery);

        foreach (var tableRow in result.Rows)
        {
          Quest.Toad.DB2.Common.Key<string, string> newKey = new Quest.Toad.DB2.Common.Key<string, string>(tableRow["TABSCHEMA"].ToString(), tableRow["TABNAME"].ToString());

          // Groups partition names by table, so one key collects all rows of a partitioned table
          // in DATAPARTITIONID order.
          if (!partTableList.TryGetValue(newKey, out var partList))
          {
            partList = new List<string>();
            partTableList.Add(newKey, partList);
          }

          partList.Add(tableRow["DATAPARTITIONNAME"].ToString());
        }
      }

      foreach (ReorgObjPropLUW obj in objects)
      {
        Quest.Toad.DB2.Common.Key<string, string> partitionedTableKey = new Quest.Toad.DB2.Common.Key<string, string>(obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableSchema : obj.Schema,
          obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableName : obj.Name);
        // Objects whose table returned no rows are not touched, so an earlier true flag is never
        // reset here.
        if (partTableList.TryGetValue(partitionedTableKey, out var foundPart))
        {
          obj.TablePartitioned = true;
          // Partition entries are only added when partition names were queried, and each starts
          // selected. Before V9.7 the list exists but stays empty.
          if (oldStyleQuery)
          {
            foreach (string d in foundPart)
            {
              ReorgDataPartition newPart = new ReorgDataPartition(d);
              newPart.Selected = true;
              obj.DataPartitions.Add(newPart);
            }
          }
        }
      }

    }
    #endregion LoadTablePartitions

    #region LoadMdcAndColOrgStatus

    /// <summary>
    /// Description: Queries in batches to load the MDC and column-organized flags on the list of ReorgObjPropLUW objects
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="objects"></param>
    public static void LoadMdcAndColOrgStatus(IConnection connection, IList<ReorgObjPropLUW> objects)
    {
      if (objects == null || objects.Count == 0)
        return;

      // Below V9.7 the MDC and column-organized flags are left as they are.
      if (connection.Version.CompareTo(Constants.Versions.V97) < 0)
        return;

      string strQuery;
      // Before V10.5 the query has no TABLEORG column, so only MDC tables can be found.
      if (connection.Version.CompareTo(Constants.Versions.V105) < 0)
      {
        strQuery =
  @"SELECT sysibm.rtrim(TABSCHEMA)AS TABSCHEMA, sysibm.rtrim(TABNAME) AS TABNAME, CLUSTERED
FROM SYSCAT.TABLES
WHERE CLUSTERED = 'Y'
  AND ( {0} )
FOR FETCH ONLY WITH UR";
      }
      else
      {
        // V10.5
        strQuery =
  @"SELECT sysibm.rtrim(TABSCHEMA)AS TABSCHEMA, sysibm.rtrim(TABNAME) AS TABNAME, CLUSTERED, TABLEORG
FROM SYSCAT.TABLES
WHERE (CLUSTERED = 'Y' OR TABLEORG = 'C')
  AND ( {0} )
FOR FETCH ONLY WITH UR";

      }

      HashSet<Quest.Toad.DB2.Common.Key<string, string>> mdcTables = new HashSet<Quest.Toad.DB2.Common.Key<string, string>>();
      HashSet<Quest.Toad.DB2.Common.Key<string, string>> columnOrganized = new HashSet<Quest.Toad.DB2.Common.Key<string, string>>();
      const int MaxNamesInOneTrip = 500;
      var tablesOrdered = CNSTextHelper.GenerateGroupedSchemaNameClause(objects, (obj) => obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableSchema : obj.Schema, (obj) => obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableName : obj.Name,
  MaxNamesInOneTrip);
      foreach (string nextWhere in tablesOrdered)
      {
        string batchQuery = string.Format(strQuery, string.Format(nextWhere, "TABSCHEMA", "TABNAME"));

        var result = connection.ExecuteQuery(batchQuery);

        foreach (var tableRow in result.Rows)
        {
          Quest.Toad.DB2.Common.Key<string, string> newKey = new Quest.Toad.DB2.Common.Key<string, string>(tableRow["TABSCHEMA"].ToString(), tableRow["TABNAME"].ToString());
          // A CLUSTERED value of 'Y' marks the table as MDC.
          if (tableRow["CLUSTERED"].ToString() == "Y")
          {
            mdcTables.Add(newKey);
          }

          // Guards the TABLEORG lookup, because that column exists only in the V10.5 query.
          if (connection.Version.CompareTo(Constants.Versions.V105) >= 0)
          {
            if (tableRow["TABLEORG"].ToString() == "C")
            {
              columnOrganized.Add(newKey);
            }
          }
        }
      }


      foreach (ReorgObjPropLUW obj in objects)
      {
        Quest.Toad.DB2.Common.Key<string, string> tableKey = new Quest.Toad.DB2.Common.Key<string, string>(obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableSchema : obj.Schema,
  obj.ObjectType == DB2ObjTypeEnum.Index ? obj.TableName : obj.Name);

        // Flags are only ever set to true here. A table missing from the results keeps whatever
        // value it already had.
        if (mdcTables.Contains(tableKey))
        {
          obj.MDC = true;
        }

        if (columnOrganized.Contains(tableKey))
        {
          obj.ColumnOrganizedTable = true;
        }
      }

    }

    #endregion LoadMdcAndColOrgStatus

    /// <summary>
    /// Created unselected; LoadTablePartitions marks each one it adds as selected, and
    /// SelectDataParts toggles them all.
    /// </summary>
    public class ReorgDataPartition
    {
      public ReorgDataPartition(string _name)
      {
        PartName = _name;
        Selected = false;
      }

      public bool Selected { get; set; }
      public String PartName { get; set; }
    }
  }
}
