/*
 * Lists QMF SQL queries from Q.OBJECT_DIRECTORY as a node of the tree. Init must run first. It
 * registers the owner-filtered text under CommonSql.ListQMFQueries and builds the all-owners Sql,
 * which the constructor uses when the parsed location has no schema. Result rows carry NAME in
 * column 0 and the trimmed OWNER in column 1. Done turns RESTRICTED codes into yes/no text, and
 * CreateTrl builds one child location per row from those two columns.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Loading;

namespace Quest.Toad.DB2.Trl.QMFQueries
{
  [DB2InitStep(InitPriority.HIGHEST)]
  public sealed class QMFQueryListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlListSource, ITrlHelpTopic, ITrlTypeExtended, ITrlType, ITrlExtraColumnsAvailable
  {
      /// <summary>
      /// Built only in Init, so until Init runs a constructor without a schema assigns null to Sql.
      /// </summary>
      private static Sql sqlQMFQueriesListAll;

    #region Sql for ZOS
    /// <summary>
    /// Single-owner variant: its one ? is bound to the schema placed in Parameters, and rows are
    /// sorted by NAME within that owner.
    /// </summary>
    private static string sQmfQuerySql =
@"SELECT {{Count(Start)}} NAME, SYSIBM.RTRIM(OWNER) AS CREATOR, 
OBJECTLEVEL, 
RESTRICTED, 
MODEL, 
CREATED,
MODIFIED,  
LAST_USED 
{{Count(End)}} 
FROM Q.OBJECT_DIRECTORY
WHERE TYPE = 'QUERY' AND SUBTYPE = 'SQL' AND OWNER = ? 
{{Filter}}
{{Count(Start)}} ORDER BY NAME  {{Count(End)}}
FOR FETCH ONLY WITH UR";

    /// <summary>
    /// All-owners variant with no parameter; sorting by OWNER then NAME keeps each owner's queries
    /// together.
    /// </summary>
    private static string sQmfQueryAllSql =
@"SELECT {{Count(Start)}} NAME, SYSIBM.RTRIM(OWNER) AS CREATOR, 
OBJECTLEVEL, 
RESTRICTED, 
MODEL, 
CREATED,
MODIFIED,  
LAST_USED  
{{Count(End)}}
FROM Q.OBJECT_DIRECTORY 
WHERE TYPE = 'QUERY' AND SUBTYPE = 'SQL'  
{{Filter}} 
{{Count(Start)}} ORDER BY OWNER, NAME  {{Count(End)}} 
FOR FETCH ONLY WITH UR";
    #endregion

    public QMFQueryListTrl(string trl, TrlParser parser, IConnection conn)
      : base(trl, conn)
    {
      // With a schema, the owner SQL's single ? gets that schema and a description is set; without
      // one the all-owners Sql runs with no Parameters and no description is set here.
      if (Parser.Schema != null)
      {
        Parameters = new object[] { parser.Schema };
        Sql = CommonSql.ListQMFQueries;
        Description = Util.Global.GetString("QMF SQL Queries {0}", parser.Schema);
      }
      else
      {
        Sql = sqlQMFQueriesListAll;
      }
    }

    public QMFQueryListTrl(string trl, IConnection conn)
      : this(trl, new TrlParser(trl), conn)
    { }

    public static void Init()
    {
      // Both texts are registered only for connection type DB2ZOS at 8.1.
      CommonSql.ListQMFQueries.Add(sQmfQuerySql, "DB2ZOS", "8.1");
        sqlQMFQueriesListAll = new Sql(typeof(QMFQueryListTrl), "ListQMFQueriesAll", "List QMF SQL queries for all schemas", sQmfQueryAllSql, "DB2ZOS", "8.1");
    }

    protected override void Done(object sender, EventArgs args)
    {
        // RESTRICTED codes are mapped through TrlUtil.DictionaryYesNo before the base class
        // finishes its own completion work.
        TrlUtil.SetCellValues(FastTable, new Dictionary<string, IDictionary<string, string>>() { 
          {"RESTRICTED", TrlUtil.DictionaryYesNo}});
        base.Done(sender, args);
    }

    protected override ITrl CreateTrl(FastRow row)
    {
      QMFQueryTrl klass = null;
      // Without a schema the child location must carry the owner: location L with NAME 'Q1' and
      // CREATOR 'ADM' gives L/ADM/Q1, each part trimmed of trailing blanks and passed through
      // TrlParser.Encode, and ShowSchema is set; with a schema it is just L/Q1.
      if (Parser.Schema == null)
      {
        klass = new QMFQueryTrl(
          Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd(null)) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd(null)),
          Connection);
        klass.ShowSchema = true;
      }
      else
      {
        klass = new QMFQueryTrl(
          Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd(null)),
          Connection);
      }
      return klass;
    }

    protected override string FilterString
    {
      // Both the all-owners SQL and the owner SQL already have a WHERE clause, so the filter
      // text continues it with AND.
      get { return "AND"; }
    }

    #region ITrlWithSources

    public override string Name
    {
      get { return Util.Global.GetString("QMF SQL Queries"); }
    }

    public int ImageIndex
    {
      get { return 867; }
    }

    public int SelectedImageIndex
    {
      get { return ImageIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    public bool Sources
    {
      get { return true; }
    }

    public string Caption
    {
      get { return Name; }
    }

    public string DeeperTrlLocation
    {
      get { return null; }
    }

    public string HelpTopic
    {
      get { return "24"; }
    }

    public string HelpFile
    {
      get { return "TS90.chm"; }
    }

    #endregion

    public override Type FilterInfoType
    {
        get
        {
            // Only DB2ZOS connections get the QMF-specific filter info; every other type keeps the
            // base filter info.
            if (Connection.Type == "DB2ZOS")
                return typeof(Quest.Toad.DB2.Filter.QMFQueryFilterInfo);
            else
                return base.FilterInfoType;
      }
    }

    protected override Object EncapsulateData(Object data)
    {
      // Loaded data is wrapped in a FilterLiveCache tied to this list.
      return new FilterLiveCache(this, data);
    }

    public bool AvailableInSchema(string schema)
    {
      return true;
    }

    public bool SupportsAllSchemas
    {
      get { return true; }
    }

    public bool InSchema
    {
      get { return true; }
    }

    public string ParentDescription
    {
      get { return null; }
    }

    public string SubFolder
    {
      get { return null; }
    }

    public bool SupportsColumnCategories
    {
      get { return false; }
    }

    public List<TrlExtraColumn> ExtraColumnsAvailable
    {
      get
      {
        // The second argument of each entry lines up with the SELECT list: "2" to "7" follow
        // OBJECTLEVEL, RESTRICTED, MODEL, CREATED, MODIFIED and LAST_USED, after NAME at 0 and
        // CREATOR at 1.
        List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
        columns.Add(new SimpleExtraColumn(Util.Global.GetString("Object Level"), "2", false));
        columns.Add(new SimpleExtraColumn(Util.Global.GetString("Restricted"), "3", false));
        columns.Add(new SimpleExtraColumn(Util.Global.GetString("Model"), "4", false));
        columns.Add(new SimpleExtraColumn(Util.Global.GetString("Created"), "5", false));
        columns.Add(new SimpleExtraColumn(Util.Global.GetString("Modified"), "6", false));
        columns.Add(new SimpleExtraColumn(Util.Global.GetString("Last Used"), "7", false));
        return columns;
      }
    }

  }
}
