/*
 * Holds the RUNSTATS settings for one DB2 LUW table and loads its columns, indexes and stored
 * statistics profile from the SYSCAT catalog views. The distribution properties shown in the
 * property grid are gated by PropertyFilter, which reads DistStats and DistDefault to decide
 * whether the dependent values appear. LoadColumns and LoadIndexes fill their lists once per
 * instance and keep them across calls. LoadStatsProfile is static and runs in batches over many
 * objects, setting ProfileText and ProfileLoaded on each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;
using System.ComponentModel;
using Quest.Toad.DB2.Common;
using Quest.FastData;

namespace Quest.Toad.DB2.Utilities.Runstats
{
  public sealed class RunstatsObjPropLUW : DB2BaseUtilObject
  {
    /// <summary>
    /// Filled only by LoadColumns; its count also serves as that method's already-loaded marker.
    /// </summary>
    private readonly List<RunstatsColPropLUW> _columns = new List<RunstatsColPropLUW>();
    private readonly List<DB2BaseUtilObject> _indexes = new List<DB2BaseUtilObject>();

    #region Constructor

    public RunstatsObjPropLUW()
    {
      // Both constructors start with no profile so nothing is applied until the caller chooses
      // one.
      this.Profile = RunstatsProfileEnum.None;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RunstatsObjPropLUW"/> class.
    /// </summary>
    /// <param name="objSchema">Schema name.</param>
    /// <param name="objName">Object name.</param>
    [Browsable(false)]
    public RunstatsObjPropLUW(string objSchema, string objName)
      : base(objSchema, objName)
    {
      this.Profile = RunstatsProfileEnum.None;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the table columns.
    /// </summary>
    [Browsable(false)]
    public IList<RunstatsColPropLUW> Columns
    {
      get { return _columns; }
    }

    /// <summary>
    /// Gets the table indexes.
    /// </summary>
    [Browsable(false)]
    public List<DB2BaseUtilObject> Indexes
    {
      get { return _indexes; }
    }

    [Browsable(false)]
    public bool Sampling { get; set; }

    /// <summary>
    /// Gets or sets the profile.
    /// </summary>
    /// <value>The profile.</value>
    [Browsable(false)]
    public RunstatsProfileEnum Profile { get; set; }
    [Browsable(false)]
    public string ProfileText { get; private set; }
    [Browsable(false)]
    public bool HasProfile
    {
      // True only after LoadStatsProfile has found a non-empty STATISTICS_PROFILE for this table.
      get { return !string.IsNullOrEmpty(this.ProfileText); }
    }
    [Browsable(false)]
    public bool ProfileLoaded { get; private set; }
    [Browsable(false)]
    public bool IndexesLoaded { get; private set; }

    [GlobalizedCategory(" Basic Statistics"), GlobalizedName("Collect column statistics")]
    public ColStatsEnum ColumnStats { get; set; }

    /// <summary>
    /// DistStats and DistDefault carry PropertyChange(true) and are exactly the two values
    /// PropertyFilter reads to show or hide the fields after them.
    /// </summary>
    [GlobalizedCategory(" Distribution Statistics"), GlobalizedName("Collect distribution statistics")]
    [PropertyChange(true), PropertyOrder(1)]
    public bool DistStats { get; set; }

    [GlobalizedCategory(" Distribution Statistics"), GlobalizedName("Use database configuration values")]
    [PropertyChange(true), PropertyOrder(2)]
    public bool DistDefault { get; set; }

    [GlobalizedCategory(" Distribution Statistics"), GlobalizedName("Frequency value")]
    [PropertyOrder(3)]
    public short Frequency { get; set; }

    [GlobalizedCategory(" Distribution Statistics"), GlobalizedName("Quantile value")]
    [PropertyOrder(4)]
    public short Quantile { get; set; }

    #endregion

    #region Property Filters

    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      return this.PropertyFilter(oProp.Name);
    }

    private bool PropertyFilter(string name)
    {
      // Example: DistStats true and DistDefault false passes all three names; setting DistDefault
      // true then drops Frequency and Quantile; DistStats false drops DistDefault as well.
      switch (name)
      {
        case "DistDefault":
          return this.DistStats;

        case "Frequency":
        case "Quantile":
          return this.DistStats && !this.DistDefault;

        default:
          return true;
      }
    }

    #endregion

    #region Load Methods

    /// <summary>
    /// Loads the columns.
    /// </summary>
    public void LoadColumns()
    {
      // Columns already loaded.
      if (this.Columns.Count > 0)
        return;

      // Because the guard above tests the list count rather than a flag, a table whose query
      // returns no rows is queried again on every call.
      var table = this.Connection.ExecuteQuery(@"
SELECT SYSIBM.RTRIM(C.COLNAME) AS COLNAME
FROM SYSCAT.COLUMNS C
WHERE C.TABSCHEMA = ? AND C.TABNAME = ?
FOR FETCH ONLY WITH UR", this.Schema, this.Name);

      foreach (var row in table.Cast<FastRow>())
      {
        // The name is trimmed both by RTRIM in SQL and by TrimEnd here.
        string name = row[0].ToString().TrimEnd();

        // Every column starts selected, with no distribution and zero frequency and quantile.
        var col = new RunstatsColPropLUW(this.Schema, this.Name);
        col.ColName = name;
        col.LikeStatistics = false;
        col.Frequency = 0;
        col.Quantile = 0;
        this.Columns.Add(col);
        col.Selected = true;
        col.Distribution = false;
      }
    }

    public void LoadIndexes()
    {
      // Indexes already loaded.
      if (this.IndexesLoaded)
        return;

      // Unlike columns, completion is marked by IndexesLoaded, so a table with no indexes is not
      // queried twice.
      FastTable table = this.Connection.ExecuteQuery(@"
SELECT SYSIBM.RTRIM(INDSCHEMA) AS INDSCHEMA, SYSIBM.RTRIM(INDNAME) AS INDNAME
FROM SYSCAT.INDEXES
WHERE TABSCHEMA = ? AND TABNAME = ? 
ORDER BY INDSCHEMA, INDNAME
FOR FETCH ONLY WITH UR", this.Schema, this.Name);

      foreach (var row in table.Cast<FastRow>())
      {
        string schema = row[0].ToString();
        string name = row[1].ToString();

        var stats = new DB2BaseUtilObject(schema, name);
        // Indexes start unselected, the opposite of columns.
        stats.Selected = false;
        this.Indexes.Add(stats);
      }

      this.IndexesLoaded = true;
    }

    public static void LoadStatsProfile(Db.IConnection connection, IList<RunstatsObjPropLUW> objects)
    {
      if (null == objects || objects.Count == 0)
        return;

      // Below V9 the method returns without touching any object, so ProfileLoaded stays false and
      // ProfileText stays unset.
      if (connection.Version.CompareTo(Constants.Versions.V9) < 0)
        return;

      // The schema/name pairs are turned into one or more predicate templates; each is run as its
      // own query after being formatted with the column names TABSCHEMA and TABNAME.
      var predicates = DorleRia.Schema.Common.Pl.CNSTextHelper.GenerateGroupedSchemaNameClause(objects, o => o.Schema, o => o.Name, 500);

      // Results from all batches are merged here by schema and name; a pair returned twice keeps
      // its last value.
      var index = new Dictionary<Key<string, string>, string>();

      foreach (string predicate in predicates)
      {
        string sql = @"
SELECT sysibm.rtrim(TABSCHEMA)AS TABSCHEMA, sysibm.rtrim(TABNAME) AS TABNAME, STATISTICS_PROFILE
FROM SYSCAT.TABLES
WHERE {0}
FOR FETCH ONLY WITH UR";
        sql = string.Format(sql, string.Format(predicate, "TABSCHEMA", "TABNAME"));

        var table = connection.ExecuteQuery(sql);

        foreach (FastRow row in table.Rows)
        {
          var key = new Key<string, string>(row["TABSCHEMA"].ToString(), row["TABNAME"].ToString());
          index[key] = row["STATISTICS_PROFILE"].ToString();
        }
      }

      foreach (var o in objects)
      {
        var key = new Key<string, string>(o.Schema, o.Name);

        string value;
        // A table with no matching row leaves value null, so its ProfileText is null and
        // HasProfile false, yet ProfileLoaded is still set true.
        index.TryGetValue(key, out value);
        o.ProfileText = value;
        o.ProfileLoaded = true;
      }
    }

    #endregion
  }
}
