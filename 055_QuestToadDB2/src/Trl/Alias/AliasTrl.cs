/*
 * Builds the tree node for a DB2 alias and the child views beneath it, and resolves an alias to
 * the node of the object it stands for. Init fills static Sql objects with catalog queries, one
 * text for DB2 and, where Add is called, one tagged DB2ZOS. Init must run before any child view is
 * built, because the factories copy those fields. The node's Location string, read through
 * TrlParser, supplies the schema, the object name and an optional type letter, which together pick
 * the child set, the properties query and the DROP wording. Query-done handlers rename result
 * columns, and GetRealTrl reads the properties row to build the base object's node, following
 * chains of aliases.
 */
using System;
using System.Windows.Forms;

using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Ast;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.ExtensionTools;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Table;
using Quest.FastData;


namespace Quest.Toad.DB2.Trl.Alias
{
  /// <summary>
  /// Tree node for a DB2 alias.
  /// </summary>
  public sealed class AliasTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlColumnList, ITrlDependencies, ITrlSynonym, ITrlDropOption
  {
    /// <summary>
    /// Catalog queries shared by every instance; each stays null until Init assigns it.
    /// </summary>
    private static Sql sqlAliasProperties;
    private static Sql sqlModAliasProperties;
    private static Sql sqlSeqAliasProperties;
    private static Sql sqlAliasScript;
    private static Sql sqlAliasColumns;
    private static Sql sqlAliasNoData;

    /// <summary>
    /// The location string is the node's path; the schema, object name and optional extra type
    /// letter are parsed from it whenever needed rather than stored.
    /// </summary>
    public AliasTrl(string trl, IConnection conn) : base(trl, conn)
    {
      this.ImageIndex = 109;
    }

    /// <summary>
    /// On z/OS all five children are built regardless of any type letter. Elsewhere the first extra
    /// element decides: "M" and "S" get only properties, dependency and script history, with no
    /// columns or data views. No extra element defaults to "T", and any other letter falls through
    /// to the full five children.
    /// </summary>
    protected internal override TrlCollection CreateTlrCollection()
    {
      if (Connection.IsZos())
      {
        return new TrlCollection(new ITrl[]
       {CreateAliasColumnsTrl(this.Location + "/COLUMNS", this.Connection, this.Description),
        CreateAliasDataTrl(this.Location + "/DATA", this.Connection),
        CreateAliasPropertiesTrl(this.Location + "/PROPERTIES", this.Connection, this.Description),
        new AliasDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
        DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)});
      }
      else
      {
        //Table type
        string selectedContent = "T";
        TrlParser parser = new TrlParser(this.Location);
        if (parser.Extra != null && parser.Extra.Length > 0)
        {
          // Only the first extra element is read; any further elements are ignored.
          selectedContent = parser.Extra[0];
        }

        switch (selectedContent)
        {
          case "M":
            return new TrlCollection(new ITrl[] {CreateAliasPropertiesTrl(this.Location + "/PROPERTIES", this.Connection,this.Description),                                              
                                                 new AliasDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
                                                 DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)});
          case "S":
            return new TrlCollection(new ITrl[] {CreateAliasPropertiesTrl(this.Location + "/PROPERTIES", this.Connection,this.Description),                                              
                                                 new AliasDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
                                                 DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)});
            
        }

        // Reached for "T" and for any letter not matched above, so an unknown letter behaves like
        // a table alias.
        return new TrlCollection(new ITrl[] {CreateAliasColumnsTrl(this.Location + "/COLUMNS", this.Connection,this.Description),
                                             CreateAliasDataTrl(this.Location + "/DATA", this.Connection),
                                             CreateAliasPropertiesTrl(this.Location + "/PROPERTIES", this.Connection,this.Description),
                                             new AliasDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
                                             DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)});
      }
    }

    /// <summary>
    /// The uri's extra letter swaps in the module or sequence query; otherwise the table-alias
    /// query stays. The parameter order, object then schema, matches the two placeholders in every
    /// properties query, which test the name first and the schema second.
    /// </summary>
    public static ITrl CreateAliasPropertiesTrl(string uri, IConnection conn, string description)
    {
      ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(DB2.Dov.ObjectInfoViewControl.CreateControl), null);
      TrlParser parser = new TrlParser(uri);

      // This is the default for table aliases and for paths without an extra letter; it is
      // overwritten below only for "M" or "S".
      trl.Sql = sqlAliasProperties;
      TrlParser p = new TrlParser(uri);

      if (p.Extra != null && p.Extra.Length > 0)
      {
        string tType = p.Extra[0];
        switch (tType)
        {
          case "M": trl.Sql = sqlModAliasProperties; break;
          case "S": trl.Sql = sqlSeqAliasProperties; break;
        }
      }

      trl.Name = GlobalString.Properties;
      trl.Description = description;
      trl.HelpFile = "Toad.chm";
      trl.HelpTopic = GetHelpTopic();
      trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };

      // After the query runs, the column captions are renamed to match whichever catalog variant
      // returned the rows.
      trl.QueryDone += new EventHandler(AliasPropertiesQueryDone);
      return trl;
    }




    /// <summary>
    /// Uses the same parameter order as the properties view. The create callback is
    /// TableColumnViewControl.CreateAliasTrl, so column entries are built by the alias-specific
    /// factory rather than the table one.
    /// </summary>
    private static ITrl CreateAliasColumnsTrl(string uri, IConnection conn, string description)
    {
      ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(TableColumnViewControl.CreateControl), new CreateTrlCallback(TableColumnViewControl.CreateAliasTrl));
      TrlParser parser = new TrlParser(uri);

      trl.Sql = sqlAliasColumns;
      trl.Name = GlobalString.Columns;
      trl.Description = description;
      trl.HelpFile = "Toad.chm";
      trl.HelpTopic = GetHelpTopic();
      trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };

      trl.QueryDone += new EventHandler(AliasColumnsQueryDone);
      return trl;
    }


    /// <summary>
    /// Delegates to the table data view with help topic "1002", unlike the "1003" that GetHelpTopic
    /// gives the properties and columns views.
    /// </summary>
    private static ITrl CreateAliasDataTrl(string uri, IConnection conn)
    {
      return TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002"); // table data help topic
    }


    private static string GetHelpTopic()
    {
      return "1003";
    }


    /// <summary>
    /// The DB2 column query returns COLNAME, while the z/OS variant returns NAME, so the presence
    /// of COLNAME tells which result arrived and which caption set applies. A null table means
    /// there is nothing to caption, and the handler returns. Both branches end by passing the same
    /// table to TableTrl.DescribeTableColumns.
    /// </summary>
    private static void AliasColumnsQueryDone(object sender, EventArgs e)
    {
      FastTable ft = TrlUtil.GetDataTable(sender);
      if (ft == null)
      {
        return;
      }

      if (ft.Columns.Contains("COLNAME"))
      {
        TrlUtil.SetColumnCaption(ft, "COLNAME", DB2Captions.Name);
        TrlUtil.SetColumnCaption(ft, "COLNO", DB2Captions.Position);
        TrlUtil.SetColumnCaption(ft, "TABNAME", DB2Captions.TableName);
        TrlUtil.SetColumnCaption(ft, "TABSCHEMA", DB2Captions.TableSchema);
        TrlUtil.SetColumnCaption(ft, "BASE_TABNAME", DB2Captions.BaseObjectName);
        TrlUtil.SetColumnCaption(ft, "BASE_TABSCHEMA", DB2Captions.BaseObjectSchema);
      }
      else
      {
        TrlUtil.SetColumnCaption(ft, "NAME", DB2Captions.Name);
        TrlUtil.SetColumnCaption(ft, "COLNO", DB2Captions.Position);
        // On z/OS the alias name comes back as ALIASNAME, renamed in the query, and gets the
        // table-name caption.
        TrlUtil.SetColumnCaption(ft, "ALIASNAME", DB2Captions.TableName);
        TrlUtil.SetColumnCaption(ft, "CREATOR", DB2Captions.TableCreator);
        TrlUtil.SetColumnCaption(ft, "TBNAME", DB2Captions.BaseTableName);
        TrlUtil.SetColumnCaption(ft, "TBCREATOR", DB2Captions.BaseTableCreator);
      }
      TableTrl.DescribeTableColumns(ft);
    }

    /// <summary>
    /// The DB2 table, module and sequence property queries each return their name column as
    /// tabname, so all three take the first caption set. Only the z/OS result, which has NAME,
    /// CREATOR and LOCATION, takes the second set.
    /// </summary>
    private static void AliasPropertiesQueryDone(object sender, EventArgs e)
    {
      FastTable ft = TrlUtil.GetDataTable(sender);
      if (ft == null)
      {
        return;
      }

      if (ft.Columns.Contains("TABNAME"))
      {
        TrlUtil.SetColumnCaption(ft, "TABNAME", DB2Captions.Name);
        TrlUtil.SetColumnCaption(ft, "TABSCHEMA", DB2Captions.Schema);
        TrlUtil.SetColumnCaption(ft, "DEFINER", DB2Captions.Definer);
        TrlUtil.SetColumnCaption(ft, "BASE_TABNAME", DB2Captions.BaseObjectName);
        TrlUtil.SetColumnCaption(ft, "BASE_TABSCHEMA", DB2Captions.BaseObjectSchema);
        TrlUtil.SetColumnCaption(ft, "TYPE", DB2Captions.BaseObjectType);
        TrlUtil.SetColumnCaption(ft, "CREATE_TIME", DB2Captions.Created);
        // The module and sequence queries return the constant 'N/A' as STATUS, so this caption
        // fits their rows as well.
        TrlUtil.SetColumnCaption(ft, "STATUS", DB2Captions.Status);
        TrlUtil.SetColumnCaption(ft, "REMARKS", DB2Captions.Remarks);
      }
      else
      {
        TrlUtil.SetColumnCaption(ft, "NAME", DB2Captions.Name);
        TrlUtil.SetColumnCaption(ft, "CREATOR", DB2Captions.Creator);
        TrlUtil.SetColumnCaption(ft, "TBNAME", DB2Captions.BaseObjectName);
        TrlUtil.SetColumnCaption(ft, "TBCREATOR", DB2Captions.BaseObjectCreator);
        TrlUtil.SetColumnCaption(ft, "LOCATION", DB2Captions.Location);
        TrlUtil.SetColumnCaption(ft, "TYPE", DB2Captions.BaseObjectType);
        TrlUtil.SetColumnCaption(ft, "CREATEDTS", DB2Captions.Created);
        TrlUtil.SetColumnCaption(ft, "REMARKS", DB2Captions.Remarks);
      }
      TableTrl.DescribeTableColumns(ft);
    }


    /// <summary>
    /// Must run before any node builds child views; until then the factories assign null Sql. The
    /// module and sequence queries carry only a DB2 text tagged 9.7, with no DB2ZOS variant.
    /// </summary>
    public static void Init()
    {
      // Joins the alias row in syscat.tables to the columns of its base object through
      // base_tabname and base_tabschema, so the rows listed are the base object's columns, ordered
      // by position.
      sqlAliasColumns = new Sql(typeof(AliasTrl), "ShowAliasColumns", "Show Alias Columns", @"
          select C.COLNAME, C.COLNO, a.tabname, a.tabschema, a.base_tabname, a.base_tabschema 
            from syscat.columns C inner join syscat.tables a
            on (c.tabname = a.base_tabname) and (c.tabschema = a.base_tabschema) 
          where
          a.tabname = ? and a.tabschema = ? and a.type = 'A' 
          order by C.COLNO
            for fetch only with UR", "DB2", "8.1");

      // The z/OS form joins SYSCOLUMNS to the alias row on TBNAME and TBCREATOR and filters by
      // alias name and creator.
      sqlAliasColumns.Add(@"
        select C.NAME, C.COLNO, A.NAME as ALIASNAME, A.CREATOR, a.TBNAME, a.TBCREATOR
        from SYSIBM.SYSCOLUMNS C inner join SYSIBM.SYSTABLES a
        on (c.TBNAME = a.TBNAME) and (c.TBCREATOR = a.TBCREATOR)        
        where
        A.name = ? and A.creator = ?  and a.type = 'A' 
        order by C.COLNO
          for fetch only with UR", "DB2ZOS", "8.0");

      // The left outer join to the base object's own catalog row keeps the alias row even when the
      // base is gone; its type then reads '-Invalid-'. Column order matters here, because
      // GetRealTrl reads the base name at index 3, the base schema at 4 and the type at 5.
      sqlAliasProperties = new Sql(typeof(AliasTrl), "ShowAliasProperties", "Show Alias Properties", @"
select a.tabname, a.tabschema, a.definer, 
       a.base_tabname, a.base_tabschema, 
       case
	        when (t.type is null) then
	          '-Invalid-'
		      else t.type
	     end as type, 
       a.create_time, a.status, a.remarks 
  from syscat.tables a 
  left outer join syscat.tables t on a.base_tabschema = t.tabschema 
   and a.base_tabname = t.tabname 
 where a.tabname = ? and a.tabschema = ? and a.type = 'A' 
 order by a.tabname, a.tabschema 
   for fetch only with UR", "DB2", "8.1");

      // The z/OS column order is Name, Creator, Location, TbName, TbCreator, type, so index 2 is
      // Location, which GetRealTrl treats as a remote marker. Creator values are right-trimmed,
      // and the filter compares the trimmed creator with the schema parameter.
      sqlAliasProperties.Add(@"
select a.Name, SYSIBM.RTRIM(a.Creator) as Creator,
       SYSIBM.RTRIM(a.Location) as Location,  
       a.TbName, SYSIBM.RTRIM(a.TbCreator) as TbCreator, 
       case
	        when (t.type is null) then
	          '-Invalid-'
		      else t.type
	     end as type,
       a.CreatedTS, a.Remarks 		  
  from Sysibm.SysTables a
  left outer join SysIbm.SysTables t on a.TbCreator = t.Creator 
   and a.TbName = t.Name 		   
 where a.Name = ? and SYSIBM.RTRIM(a.Creator) = ? and a.type = 'A'
 order by a.Name, a.Creator 
   for fetch only with UR", "DB2ZOS", "8.1");

      // Reads module alias properties from syscat.modules and renames the columns to the
      // table-alias names, so AliasPropertiesQueryDone and GetRealTrl index the result the same
      // way. Module type codes become words, and a missing base gives '-Invalid-'.
      sqlModAliasProperties = new Sql(typeof(AliasTrl), "ShowModAliasProperties", "Show Module Alias Properties", @"select m.modulename as tabname, m.moduleschema as tabschema, m.owner as definer, m.base_modulename as base_tabname, m.base_moduleschema as base_tabschema, case when mt.moduletype is null then '-Invalid-'      when mt.moduletype = 'A' then 'Module alias'      when mt.moduletype = 'M' then 'Module'      when mt.moduletype = 'P' then 'PL SQL package'      else mt.moduletype end as type, m.create_time, 'N/A' as STATUS, m.remarks from syscat.modules m left outer join syscat.modules mt on m.base_moduleschema = mt.moduleschema and m.base_modulename = mt.modulename where m.modulename = ? and m.moduleschema = ? and m.moduletype = 'A'  order by tabname, tabschema  for fetch only with UR", "DB2", "9.7");
      // Has the same shape for sequence aliases, read from syscat.sequences, with sequence type
      // codes turned into words.
      sqlSeqAliasProperties = new Sql(typeof(AliasTrl), "ShowSeqAliasProperties", "Show Sequence Alias Properties", @"select s.seqname as tabname, s.seqschema as tabschema, s.definer as definer, s.base_seqname as base_tabname, s.base_seqschema as base_tabschema, case when st.seqtype is null then '-Invalid-'      when st.seqtype = 'A' then 'Sequence alias'      when st.seqtype = 'I' then 'Identity sequence'      when st.seqtype = 'S' then 'Sequence'      else st.seqtype end as type, s.create_time, 'N/A' as STATUS, s.remarks from syscat.sequences s left outer join syscat.sequences st on s.base_seqschema = st.seqschema and s.base_seqname = st.seqname where s.seqname = ? and s.seqschema = ? and s.seqtype = 'A' order by tabname, tabschema  for fetch only with UR", "DB2", "9.7");


      sqlAliasScript = new Sql(typeof(AliasTrl), "ShowAliasScript", "Show Alias Script", @"
select a.tabname, a.tabschema, a.definer,  
       a.base_tabname, a.base_tabschema, remarks, '' as Text 
       from syscat.tables a 
 where a.tabname = ? and a.tabschema = ? and a.type = 'A'  
   for fetch only with UR", "DB2", "8.1");

      sqlAliasScript.Add(@"
select a.Name, SYSIBM.RTRIM(a.Creator) as Creator, SYSIBM.RTRIM(a.Creator),
       a.TbName, SYSIBM.RTRIM(a.TbCreator) as TbCreator, a.Remarks, '' as Text 
  from Sysibm.SysTables a 
  where a.Name = ? and a.Creator = ? and a.type = 'A' 
    for fetch only with UR", "DB2ZOS", "8.1");

      sqlAliasNoData = new Sql(typeof(AliasTrl), "ShowAliasNoData", "Show Alias No Data", @"
    select 'BASE OBJECT NOT FOUND' AS NO_BASE_OBJECT, 
       case
	        when (t.type is null) then
	          '-Invalid-'
		      else t.type
	     end as type
  from syscat.tables a 
  left outer join syscat.tables t on a.base_tabschema = t.tabschema 
   and a.base_tabname = t.tabname 
 where a.tabname = ? and a.tabschema = ? and a.type = 'A' 
 order by a.tabname, a.tabschema 
   for fetch only with UR", "DB2", "8.1");

      sqlAliasNoData.Add(@"
    select 'BASE OBJECT NOT FOUND' AS NO_BASE_OBJECT,  
       case
	        when (t.type is null) then
	          '-Invalid-'
		      else t.type
	     end as type		  
  from Sysibm.SysTables a
  left outer join SysIbm.SysTables t on a.TbCreator = t.Creator 
   and a.TbName = t.Name 		   
 where a.Name = ? and SYSIBM.RTRIM(a.Creator) = ? and a.type = 'A'
 order by a.Name, a.Creator 
   for fetch only with UR", "DB2ZOS", "8.1");
    }

    /// <summary>
    /// Always derived from Location, and the setter discards any assigned value. Example: schema
    /// "S1" and object "X" give GlobalString.Alias followed by " S1.X".
    /// </summary>
    public override string Description
    {
      get
      {
        TrlParser parser = new TrlParser(this.Location);
        return string.Format(GlobalString.Alias + " {0}.{1}", parser.Schema, parser.DatabaseObject);
      }
      set
      {
      }
    }

    /// <summary>
    /// Builds the statement from Location. Example: schema "SYSPUBLIC", object "A1" and extra "S"
    /// give DROP PUBLIC ALIAS, then the two parts passed through DB2TrlParser.DoubleQuote and
    /// joined by a dot, then " FOR SEQUENCE" and the configured statement terminator.
    /// </summary>
    public string GetDropSql(object optons)
    {
      string schema = "";
      string publicKeyWord = "";
      string extraKeyword = "";
      string aliasType = "";

      TrlParser parser = new TrlParser(this.Location);

      // The schema is trimmed before the comparison, so a padded value such as "SYSPUBLIC  " still
      // adds the PUBLIC keyword.
      schema = parser.Schema.Trim();
      if (schema == "SYSPUBLIC")
      {
        publicKeyWord = "PUBLIC ";
      }

      // No extra letter, or any letter other than "M" or "S", leaves the plain table-alias form
      // with no FOR clause.
      if (parser.Extra != null && parser.Extra.Length > 0)
      {
        aliasType = parser.Extra[0];

        switch (aliasType)
        {
          case "M": extraKeyword = " FOR MODULE"; break;
          case "S": extraKeyword = " FOR SEQUENCE"; break;
        }
      }


      return "DROP " + publicKeyWord + "ALIAS " + DB2TrlParser.DoubleQuote(schema) + "." + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + extraKeyword + Quest.Toad.DB2.DB2Settings.Instance.StatementTerminator;
    }

    /// <summary>
    /// Builds a fresh columns view on each call and returns its entries; nothing is cached on this
    /// node.
    /// </summary>
    public TrlCollection GetColumnTrls()
    {
      ITrlList t = CreateAliasColumnsTrl(this.Location + "/COLUMNS", this.Connection, this.Description) as ITrlList;
      return t.GetTrls();
    }

    /// <summary>
    /// Both dependency methods build a new AliasDependencyTrl at the same child path used in the
    /// tree and delegate the lookup to it.
    /// </summary>
    public TrlCollection GetDependUses()
    {
      return new AliasDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUses();
    }

    public TrlCollection GetDependUsedBy()
    {
      return new AliasDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUsedBy();
    }

    //returns the tabletrl of the base object of the alias.
    public ITrl GetRealTrl()
    {
      // Reads the first properties row for this alias and turns its base name, schema and type
      // into a path under the connection's type root, then asks TrlScheme for that node. Returns
      // null when the properties result has no rows.
      string prmbaseCreator = string.Empty;
      string prmbaseTable = string.Empty;
      string prmbaseType = string.Empty;
      string prmdefiner = string.Empty;


      ShowTrl t = CreateAliasPropertiesTrl(this.Location + "/PROPERTIES", this.Connection, this.Description) as ShowTrl;

      if (t.FastTable.Rows.Count > 0)
      {
        FastRow aliasRow = t.FastTable.Rows[0];

        // On z/OS, index 2 is LOCATION. Any non-empty location replaces the base type with "Remote
        // Alias", so such a base is never followed as a chained alias.
        if (this.Connection.Type == "DB2ZOS")
        {
          prmbaseCreator = aliasRow[4].ToString().Trim();
          prmbaseTable = aliasRow[3].ToString().Trim();
          prmbaseType = aliasRow[5].ToString().Trim().ToUpperInvariant();
          prmdefiner = aliasRow[2].ToString().Trim().ToUpperInvariant();
          if (!string.IsNullOrEmpty(prmdefiner))
            prmbaseType = "Remote Alias";
        }
        else
        {
          prmbaseCreator = aliasRow[4].ToString().Trim();
          prmbaseTable = aliasRow[3].ToString().Trim();
          prmbaseType = aliasRow[5].ToString().Trim().ToUpperInvariant();
        }

        // Maps type names to the keys used in paths: typed and hierarchy tables become TABLE,
        // typed views become VIEW, "MATERIALIZED QUERY TABLE" becomes MQTABLE and "NICK NAME"
        // becomes NICKNAME. Any other value, including "-INVALID-" from a missing base, passes
        // through unchanged.
        if (prmbaseType == "TYPED TABLE" || prmbaseType.ToUpperInvariant().Equals("HIERARCHY TABLE"))
          prmbaseType = "TABLE";
        else if (prmbaseType == "TYPED VIEW")
          prmbaseType = "VIEW";
        else if (prmbaseType == "MATERIALIZED QUERY TABLE")
          prmbaseType = "MQTABLE";
        //Nickname
        else if (prmbaseType == "NICK NAME")
          prmbaseType = "NICKNAME";

        // Starts from the connection's type-level path and overwrites the type, schema and object,
        // so parser.ToString() yields the base object's own path.
        TrlParser parser = new TrlParser(Connection.TypeTrl);
        parser.Type = prmbaseType;
        parser.Schema = prmbaseCreator;
        parser.DatabaseObject = prmbaseTable;

        // A base that is itself an alias is followed through GetAliasBaseTrl instead of being
        // built as an alias node directly.
        if (prmbaseType == "ALIAS")
        {
          return GetAliasBaseTrl(prmbaseCreator, prmbaseTable);
        }
        else
          return TrlScheme.CreateTrl(parser.ToString(), this.Connection);
      }
      return null;
    }

    /// <summary>
    /// Repeats GetRealTrl's lookup for the alias named by the arguments and calls itself while the
    /// base type reads ALIAS, so a chain from alias A through alias B to table T returns T's node.
    /// Unlike GetRealTrl, it does not map type names, so a base's raw type goes into the path.
    /// Returns null when the lookup finds no row.
    /// </summary>
    private ITrl GetAliasBaseTrl(string prmbaseCreator, string prmbaseTable)
    {

      TrlParser baseParser = new TrlParser(Connection.TypeTrl);
      baseParser.Type = "ALIAS";
      baseParser.Schema = prmbaseCreator;
      baseParser.DatabaseObject = prmbaseTable;


      string aliasbaseCreator = string.Empty;
      string aliasbaseTable = string.Empty;
      string aliasbaseType = string.Empty;
      string aliasdefiner = string.Empty;



      // This path has no extra letter, so the table-alias properties query is used for each step
      // of the chain.
      ShowTrl t = CreateAliasPropertiesTrl(baseParser.ToString() + "/PROPERTIES", this.Connection, this.Description) as ShowTrl;

      if (t.FastTable.Rows.Count > 0)
      {
        FastRow aliasRow = t.FastTable.Rows[0];

        if (this.Connection.Type == "DB2ZOS")
        {
          aliasbaseCreator = aliasRow[4].ToString().Trim();
          aliasbaseTable = aliasRow[3].ToString().Trim();
          aliasbaseType = aliasRow[5].ToString().Trim().ToUpperInvariant();
          aliasdefiner = aliasRow[2].ToString().Trim().ToUpperInvariant();
          if (!string.IsNullOrEmpty(aliasdefiner))
            aliasbaseType = "Remote Alias";
        }
        else
        {
          aliasbaseCreator = aliasRow[4].ToString().Trim();
          aliasbaseTable = aliasRow[3].ToString().Trim();
          aliasbaseType = aliasRow[5].ToString().Trim().ToUpperInvariant();
        }

        if (aliasbaseType == "ALIAS")
        {
          return GetAliasBaseTrl(aliasbaseCreator, aliasbaseTable);
        }
        else
        {
          TrlParser aliaslastParser = new TrlParser(Connection.TypeTrl);
          aliaslastParser.Type = aliasbaseType;
          aliaslastParser.Schema = aliasbaseCreator;
          aliaslastParser.DatabaseObject = aliasbaseTable;

          return TrlScheme.CreateTrl(aliaslastParser.ToString(), this.Connection);
        }

      }
      return null;
    }

    /// <summary>
    /// Both drop-option properties yield null, because GenerateSqlDropOptions simply forwards
    /// DropOptions.
    /// </summary>
    public object DropOptions
    {
      get
      {
        return null;
      }
    }

    public object GenerateSqlDropOptions
    {
      get
      {
        return DropOptions;
      }
    }
  }
}
