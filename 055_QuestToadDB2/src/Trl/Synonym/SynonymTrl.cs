/*
 * Represents one DB2 synonym as a locator object and builds the child locators and SQL used to
 * show it. The static Init assigns the three shared Sql queries, and the static factory methods
 * hand these to new ShowListTrl objects, so Init has to run before those factories are used. Each
 * factory parses the schema and object name out of its uri and binds them as query parameters. A
 * QueryDone handler then relabels or completes the result table. Instance members reuse these
 * factories to answer drop, source, column, dependency and base-object requests for the synonym at
 * Location.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;

using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Synonym {
  public sealed class SynonymTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlColumnList, ITrlDependencies, Quest.Toad.Trl.ITrlSynonym {
    /// <summary>
    /// Shared by every instance; the properties query also feeds Source and GetRealTrl, which read
    /// its first row.
    /// </summary>
    private static Sql sqlSynonymProperties;
    private static Sql sqlSynonymColumns;
    private static Sql sqlSynonymScript;

    /// <summary>Initializes a new class instance.</summary>
    /// <param name="trl">A trl string.</param>
    /// <param name="conn">A connection object.</param>
    public SynonymTrl(string trl, IConnection conn) : base(trl, conn) {
      ImageIndex = 109;
    }

    /// <summary>
    /// Builds the children shown under the synonym in this order: synonym list for the schema,
    /// columns, properties, dependencies, then script history. Each child locator is Location plus
    /// a fixed suffix.
    /// </summary>
    protected internal override Quest.Toad.Trl.TrlCollection CreateTlrCollection() {
      TrlParser parser = new Quest.Toad.Trl.TrlParser(this.Location);
      Quest.Toad.Trl.TrlCollection trlCollection = new Quest.Toad.Trl.TrlCollection();

      // Keeps the synonym's schema in the Schema slot and clears the object, so the list entry
      // addresses all synonyms of that schema rather than this one synonym.
      parser.Schema = this.Parser.Schema;
      parser.DatabaseObject = null;
      parser.Type = "SYNONYM";

      // list
      trlCollection.Add(new SynonymListTrl(parser.Trl, parser, Connection));
      // columns
      trlCollection.Add(CreateSynonymColumnsTrl(this.Location + "/COLUMNS", this.Connection, Description));
      // properties
      trlCollection.Add(CreateSynonymPropertiesTrl(this.Location + "/Properties", this.Connection, Description));
      // dependency
      trlCollection.Add(new SynonymDependencyTrl(this.Location + "/DEPENDENCY", this.Connection));
      // script history
      trlCollection.Add(DB2ScriptTrl.GetScriptHistoryTrl(this.Location, this.Connection));

      return trlCollection;
    }

    /// <summary>Creates a trl that returns a list of SYNONYM properties.</summary>
    /// <param name="uri">A Toad Resource Locator that identifies the requested
    /// Controller.</param>
    /// <param name="conn">A connection object.</param>
    /// <returns>An ITrl object.</returns>
    public static ITrl CreateSynonymPropertiesTrl(string uri, IConnection conn, string description) {
      // Goes through CreateShowTrl, which binds Schema then DatabaseObject, matching the creator =
      // ? and name = ? order of the properties SQL; no create callback is given.
      return CreateShowTrl(uri, conn, description, Global.GetString("Properties"), sqlSynonymProperties, "1003", new ShowTrlCallback(ObjectInfoViewControl.CreateControl), null, new EventHandler(SynonymPropertiesQueryDone));
    }
    public static ITrl CreateSynonymScriptTrl(string uri, Connection conn, string description) {
      ShowListTrl result = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectScriptViewControl.CreateControlSqlScript), null);

      TrlParser trlParser = new TrlParser(uri);

      result.Sql = sqlSynonymScript;
      result.Name = Global.GetString("Script");
      result.Description = description;
      result.HelpFile = "Toad.chm";
      result.HelpTopic = "1010";
      // Binds Schema then DatabaseObject because the script query is the same SQL text as the
      // properties query.
      result.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
      result.QueryDone += new EventHandler(SynonymScriptQueryDone);
      return result;
    }
    /// <summary>Creates a trl that returns a list of SYNONYM columns.</summary>
    /// <param name="uri">A Toad Resource Locator that identifies the requested
    /// Controller.</param>
    /// <param name="conn">A connection object.</param>
    /// <returns>An ITrl object.</returns>
    public static ITrl CreateSynonymColumnsTrl(string uri, IConnection conn, string description) {
      ShowListTrl result = new ShowListTrl(uri, conn, new ShowTrlCallback(TableColumnViewControl.CreateControl), new CreateTrlCallback(TableColumnViewControl.CreateAliasTrl));

      TrlParser trlParser = new TrlParser(uri);

      result.Sql = sqlSynonymColumns;
      result.Name = DB2.Common.GlobalString.Columns;
      result.Description = description;
      result.HelpFile = "Toad.chm";
      result.HelpTopic = "1003";
      // Order is object then schema here, because the columns SQL filters A.name = ? before
      // A.creator = ?; a uri with schema ADM and synonym S1 binds S1, ADM.
      result.Parameters = new object[] { trlParser.DatabaseObject, trlParser.Schema };
      result.QueryDone += new EventHandler(SynonymColumnsQueryDone);
      return result;
    }
    /// <summary>Creates a show trl.</summary>
    /// <param name="uri">A Toad Resource Locator that identifies the requested
    /// Controller.</param>
    /// <param name="conn">A connection object.</param>
    /// <param name="caption">An end-user friendly caption for the Trl.</param>
    /// <param name="sql">Sql text to use by default.</param>
    /// <param name="helpTopic">Help topic to use.</param>
    /// <param name="showCallback">The function to use to create the GUI for the trl.</param>
    /// <param name="createCallback">The function to use to create a new ITrl object.</param>
    /// <param name="queryDone">Event to attach the trl's QueryDone event.</param>
    /// <returns>A ShowTrl object.</returns>
    public static ShowTrl CreateShowTrl(string uri, IConnection conn, string description, string caption, Sql sql, string helpTopic, ShowTrlCallback showCallback, CreateTrlCallback createCallback, EventHandler queryDone) {
      ShowListTrl result = new ShowListTrl(uri, conn, showCallback, createCallback);

      result.Sql = sql;
      result.Name = caption;
      result.Description = description;
      result.HelpFile = "Toad.chm";
      result.HelpTopic = helpTopic;
      // A null queryDone leaves the trl with no handler attached.
      if(queryDone != null) {
        result.QueryDone += queryDone;
      }
      TrlParser trlParser = new TrlParser(uri);
      // Schema then object, so callers must pass SQL whose placeholders come in creator, name
      // order.
      result.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };

      return result;
    }
    public static void SynonymPropertiesQueryDone(object Sender, EventArgs e) {
      FastTable dt = TrlUtil.GetDataTable(Sender);
      // With no table there is nothing to relabel, so the handler returns without change.
      if (dt == null) {
        return;
      }

      TrlUtil.SetColumnCaption(dt, "NAME", "Name");
      TrlUtil.SetColumnCaption(dt, "CREATOR", "Creator");
      TrlUtil.SetColumnCaption(dt, "TBCREATOR", "Base Creator");
      TrlUtil.SetColumnCaption(dt, "TBNAME", "Base Name");
      TrlUtil.SetColumnCaption(dt, "TYPE", "Base Type");
    }
    public static void SynonymScriptQueryDone(object Sender, EventArgs e) {
      FastTable dt = TrlUtil.GetDataTable(Sender);
      if (dt == null) {
        return;
      }
      // Only the first row is examined; an empty table or one with no columns is left as it is.
      if (dt.Rows.Count > 0 && dt.Columns.Count > 0) {
        FastRow row = dt.Rows[0];
        if (row["TEXT"].Equals(DBNull.Value) || row["TEXT"].ToString().Length == 0) {
          // SYNONYM NOT found in the system catalog.
          row["TEXT"] = BuildSynonymScript(dt);
        }        
      }

    }

    public static void SynonymColumnsQueryDone(object sender, EventArgs e) {
      FastTable dt = TrlUtil.GetDataTable(sender);
      if (dt == null) {
        return;
      }

      TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
      TrlUtil.SetColumnCaption(dt, "COLNO", DB2Captions.Position);
      TrlUtil.SetColumnCaption(dt, "ALIASNAME", DB2Captions.TableName);
      TrlUtil.SetColumnCaption(dt, "CREATOR", DB2Captions.TableCreator);
      TrlUtil.SetColumnCaption(dt, "TBNAME", DB2Captions.BaseTableName);
      TrlUtil.SetColumnCaption(dt, "TBCREATOR", DB2Captions.BaseTableCreator);
      // Captions are set first, then the shared TableTrl column description runs on the same
      // table.
      TableTrl.DescribeTableColumns(dt);
    }

    public static string BuildSynonymScript(FastTable dt) {
      StringBuilder sb = new StringBuilder();
      string synonymName;
      string baseTableName;
      string connQualifier;

      // Only the first row is used. Example: NAME S1, CREATOR A'B, TBCREATOR T1, TBNAME EMP gives
      // SET CURRENT SQLID = 'A''B' plus the statement terminator and a newline, then CREATE
      // Synonym for S1 FOR T1.EMP. Each name goes through DoubleQuote, and the statement ends with
      // a semicolon.
      if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
      {
          FastRow row = dt.Rows[0];
          synonymName = DB2TrlParser.DoubleQuote(row["NAME"].ToString().Trim());
          baseTableName = DB2TrlParser.DoubleQuote(row["TBCREATOR"].ToString().Trim()) + "." + DB2TrlParser.DoubleQuote(row["TBNAME"].ToString().Trim());
          // Single quotes are doubled so the creator stays inside the SQL string literal.
          connQualifier = row["CREATOR"].ToString().Trim().Replace("'", "''");
          sb.Append("SET CURRENT SQLID = '" + connQualifier + "'" + DB2Settings.Instance.StatementTerminator + Environment.NewLine);
          sb.Append("CREATE Synonym " + synonymName + " FOR " + baseTableName + ";");
      }
      else
      {
          // An empty result yields this placeholder text instead of a statement.
          sb.Append("Script not available.");
      }
      return sb.ToString();
    }

    /// <summary>
    /// The left outer join keeps the synonym row even when no SYSTABLES row matches its base, and
    /// then TYPE is null. The CASE maps the T, V and A codes to words and any other code to null.
    /// Parameters are creator, then name.
    /// </summary>
    static readonly string strSynonymProperty =
        "SELECT\r\n" +
        "        sysibm.rtrim(a.name) as NAME, sysibm.rtrim(a.creator) as CREATOR,\r\n" +
        "        sysibm.rtrim(a.tbCreator) as TBCREATOR, sysibm.rtrim(a.tbname) as TBNAME,\r\n" +
        "        case sysibm.rtrim(b.type)\r\n" +
        "        when 'T' then 'Table'\r\n" +
        "        when 'V' then 'View'\r\n" +
        "        when 'A' then 'Alias'\r\n" +
        "        end as TYPE\r\n" +
        "        FROM sysibm.syssynonyms a LEFT OUTER JOIN sysibm.systables b\r\n" +
        "        ON a.tbcreator = b.creator\r\n" +
        "        AND a.tbname = b.name\r\n" +
        "        WHERE a.creator = ? and a.name = ?\r\n" +
        "        ORDER BY a.creator, a.name for fetch only with ur";

    /// <summary>
    /// Reuses the properties SQL, so BuildSynonymScript can read the NAME, CREATOR, TBCREATOR and
    /// TBNAME columns from the script result.
    /// </summary>
    static readonly string strSynonymScript = strSynonymProperty;

    /// <summary>Initializes SQL objects that are used by queries.</summary>
    public static void Init() {
      sqlSynonymProperties = new Sql(typeof(SynonymTrl), "ShowSynonymProperties", "Show Synonym Properties", strSynonymProperty, "DB2ZOS", "8.1");
      sqlSynonymScript = new Sql(typeof(SynonymTrl), "GetSynonymInfo", "Get Synonym Info", strSynonymScript, "DB2ZOS", "8.1");
      // Joins columns to the synonym through its base table name and creator, so the rows are the
      // base table's columns in COLNO order.
      sqlSynonymColumns = new Sql(typeof(SynonymTrl), "ShowSynonymColumns", "Show Synonym Columns", @"
        select C.NAME, C.COLNO, A.NAME as ALIASNAME, A.CREATOR, a.TBNAME, a.TBCREATOR
        from SYSIBM.SYSCOLUMNS C inner join SYSIBM.SYSSYNONYMS a
        on (c.TBNAME = a.TBNAME) and (c.TBCREATOR = a.TBCREATOR)        
        where
        A.name = ? and A.creator = ? 
        order by C.COLNO
          for fetch only with UR", "DB2ZOS", "8.0");
    }
    public override string Description {
      get {
        // Derived from the schema and object parsed from Location. The setter discards any
        // assigned value, so the description cannot be replaced.
        return Global.GetString("Synonym {0}.{1}", Parser.Schema, Parser.DatabaseObject);
      }
      set { /* do nothing */; }
    }
    public string GetDropSql(object optons) {
      string Sql;
      TrlParser parser = new TrlParser(this.Location);
      // A null schema becomes an empty string before quote escaping. The SQLID is set to the
      // schema ahead of the drop, and a blank line separates the two statements.
      Sql = "SET CURRENT SQLID = '" + (parser.Schema ?? string.Empty).Replace("'", "''") + "'" + DB2Settings.Instance.StatementTerminator;
      Sql += Environment.NewLine + Environment.NewLine;
      Sql += "DROP SYNONYM " + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
      return Sql;
    }

    public TrlCollection GetColumnTrls() {
      // The columns list is built exactly as in CreateTlrCollection; its child trls are returned.
      ITrlList trllist = CreateSynonymColumnsTrl(this.Location + "/COLUMNS", this.Connection, Description) as ITrlList;
      return trllist.GetTrls();
    }
    public override string Source {
      get {
        // Reads the properties trl's table, whose columns are the ones BuildSynonymScript expects.
        // The trim removes leading or trailing whitespace from the script.
        ShowListTrl trl = (ShowListTrl)CreateSynonymPropertiesTrl(this.Location + "/Properties", this.Connection, Description);

        return SynonymTrl.BuildSynonymScript(trl.FastTable).Trim();
      }
    }
    public TrlCollection GetDependUses() {
      // A fresh dependency trl is created on each call, for both directions.
      return new SynonymDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUses();
    }
    public TrlCollection GetDependUsedBy() {
      return new SynonymDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUsedBy();
    }

    /// <summary>Returns the Trl for the target of this synonym.</summary>
    /// <returns>An ITrl object or null.</returns>
    public ITrl GetRealTrl()
    {
      ShowTrl dataTrl = CreateSynonymPropertiesTrl(this.Location + "/Properties", this.Connection, Description) as ShowTrl;

      if (dataTrl.FastTable.Rows.Count > 0)
      {
        FastRow dataRow = dataTrl.FastTable.Rows[0];
        // Indexes 2, 3 and 4 follow the SELECT order of the properties query: TBCREATOR, TBNAME
        // and TYPE. Upper-casing turns 'View' into VIEW for the parser.
        string owner = dataRow[2].ToString().Trim();
        string name = dataRow[3].ToString().Trim();
        string type = dataRow[4].ToString().Trim().ToUpperInvariant();        

        // Starts from the connection's type trl and replaces type, schema and object, so the new
        // locator names the base object on the same connection.
        TrlParser realParser = new TrlParser(this.Connection.TypeTrl);
        realParser.Type = type;
        realParser.Schema = owner;
        realParser.DatabaseObject = name;

        return TrlScheme.CreateTrl(realParser.ToString(), this.Connection);
      }
      
      // With no properties row the synonym was not found, so there is no target to return.
      return null;
    }
  }
}
