/*
 * Represents a DB2 view as a tree node. It builds the view's child tabs, registers the catalog
 * queries those tabs run, and produces the DROP statement. Init must run before tabs are created,
 * because the properties, grants and script queries are static fields assigned there; each is
 * registered with a DB2 text and a z/OS text. Each static factory parses the view's schema and
 * name from the child uri and passes them as parameters, object name first. The QueryDone handlers
 * set captions on results, and ViewScriptQueryDone rebuilds the view's source text with a
 * formatted SELECT. Dependency lookups are handed to new ViewDependencyTrl instances.
 */
using Quest.Toad.Dov;
namespace Quest.Toad.DB2.Trl.View
{
    using System;

    using ActiproSoftware.SyntaxEditor;

    using DevExpress.XtraEditors;

    using FastData;

    using Quest.Toad.DB2.Common;
    using Quest.Toad.DB2.DB;
    using Quest.Toad.DB2.Dov;
    using Quest.Toad.DB2.Trl.DropObjects;
    using Quest.Toad.DB2.Trl.Schema;
    using Quest.Toad.DB2.Trl.Table;
    using Quest.Toad.Db;
    using Quest.Toad.Formatting;
    using Quest.Toad.Incubator.Trl;
    using Quest.Toad.Trl;

    using DB2Settings = Quest.Toad.DB2.DB2Settings;

    public sealed class ViewTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption, ITrlSource, ITrlColumnList, ITrl, ICloneable, ITrlDependencies
    {
        /// <summary>
        /// Assigned in Init; until then the factories below pass null as their Sql.
        /// </summary>
        private static Sql sqlViewProperties;
        private static Sql sqlViewScript;
        private static Sql sqlViewGrants;

        /// <summary>
        /// Only stored, exposed through Type and copied by Clone.
        /// </summary>
        private string type;

        /// <summary>
        /// Views whose schema is in SchemaTrl.SystemSchemas are flagged as system objects.
        /// </summary>
        public ViewTrl(string trl, IConnection conn) : base(trl, conn)
        {
            this.ImageIndex = 115;

            if (SchemaTrl.SystemSchemas.Contains(this.Parser.Schema))
                this.SystemObject = true;
        }

        /// <summary>
        /// DB2 gets a Triggers tab and puts grants under /GRANTS. Any other connection type gets no
        /// Triggers tab and uses /PRIVILEGES instead.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            if (this.Connection.Type == Constants.DB2)
            {
                TrlCollection trls =
                    new TrlCollection(
                        new ITrl[]
                            {
                                CreateViewColumnsTrl(this.Location + "/COLUMNS", this.Connection, this.Description),
                                CreateViewDataTrl(this.Location + "/DATA", this.Connection, this.Description),
                                CreateViewPropertiesTrl(
                                    this.Location + "/PROPERTIES",
                                    this.Connection,
                                    this.Description),
                                CreateViewTriggersTrl(this.Location + "/TRIGGERS", this.Connection, this.Description),
                                new ViewDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
                                CreateViewGrantsTrl(this.Location + "/GRANTS", this.Connection, this.Description),
                                new DB2ScriptTrl(this.Location + "/SCRIPT", this.Connection)
                            });
                // The overview is inserted at index 2, after Columns and Data. It receives the
                // collection itself, so the collection must be built before the overview can be
                // created.
                trls.Insert(
                    2,
                    new ViewOverviewTrl(this.Location + "/OVERVIEW", this.Connection, trls));

                return trls;
            }
            else
            {
                TrlCollection trls =
                    new TrlCollection(
                        new ITrl[]
                            {
                                CreateViewColumnsTrl(this.Location + "/COLUMNS", this.Connection, this.Description),
                                CreateViewDataTrl(this.Location + "/DATA", this.Connection, this.Description),
                                CreateViewPropertiesTrl(
                                    this.Location + "/PROPERTIES",
                                    this.Connection,
                                    this.Description),
                                new ViewDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
                                CreateViewGrantsTrl(this.Location + "/PRIVILEGES", this.Connection, this.Description),
                                new DB2ScriptTrl(this.Location + "/SCRIPT", this.Connection)
                            });

                trls.Insert(
                    2,
                    new ViewOverviewTrl(this.Location + "/OVERVIEW", this.Connection, trls));

                return trls;
            }
        }

        /// <summary>
        /// The parameter order (object name, then schema) matches "ViewName = ? and ViewSchema = ?"
        /// in the column, properties, trigger and grants queries; this is the reverse of the
        /// variable dependency queries.
        /// </summary>
        public static ITrl CreateViewColumnsTrl(string uri, IConnection conn, String description)
        {
            ShowListTrl showList = new ShowListTrl(
                uri, 
                conn, 
                TableColumnPrettyControl.CreateControl, 
                TableColumnPrettyControl.CreateColumnTrl);
            TrlParser parser = new TrlParser(uri);
            showList.Sql = CommonSql.DescribeTableColumns;
            showList.Name = GlobalString.Columns;
            showList.Description = description;
            showList.HelpFile = "Toad.chm";
            showList.HelpTopic = "1003";
            showList.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            // Views reuse the table column handler, so captions match the table Columns tab.
            showList.QueryDone += TableTrl.TableColumnsQueryDone;

            return showList;
        }

        public static ITrl CreateViewPropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl showList = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
            TrlParser parser = new TrlParser(uri);
            // Read at call time, so it picks up whatever Init last assigned.
            showList.Sql = sqlViewProperties;
            showList.Name = GlobalString.Properties;
            showList.Description = description;
            showList.HelpFile = "Toad.chm";
            showList.HelpTopic = "1003";
            showList.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            showList.QueryDone += ViewPropertiesQueryDone;

            return showList;
        }

        public static ITrl CreateViewTriggersTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl showList = new ShowListTrl(
                uri,
                conn,
                TableTriggerViewControl.CreateControl,
                TableTriggerViewControl.CreateTriggerTrl);
            TrlParser parser = new TrlParser(uri);
            showList.Sql = CommonSql.DescribeTableTriggers;
            showList.Name = GlobalString.Triggers;
            showList.Description = description;
            showList.HelpFile = "Toad.chm";
            showList.HelpTopic = "1003";
            showList.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            showList.QueryDone += TableTrl.TableTriggersQueryDone;
            return showList;
        }

        /// <summary>
        /// The data tab is built entirely by TableDataViewControl, with help topic "1002" instead
        /// of "1003".
        /// </summary>
        public static ITrl CreateViewDataTrl(string uri, IConnection conn, string description)
        {
            return TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
        }

        public static ITrl CreateViewGrantsTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl showList = new ShowListTrl(
                uri, 
                conn, 
                TableGrantsViewControl.CreateControl, 
                TableGrantsViewControl.CreateChildTrl);
            TrlParser parser = new TrlParser(uri);
            showList.Sql = sqlViewGrants;
            showList.Name = GlobalString.Grants;
            showList.Description = description;
            showList.HelpFile = "Toad.chm";
            showList.HelpTopic = "1003";
            showList.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            showList.QueryDone += ViewGrantsQueryDone;
            return showList;
        }

        /// <summary>
        /// Returns an empty string for any connection type other than DB2 and DB2ZOS.
        /// </summary>
        public static String GetHelpTopic(IConnection connection)
        {
            if (connection.Type == Constants.DB2)
                return "Views\\Views.htm";
            if (connection.Type == Constants.DB2ZOS)
                return "Views\\zOS_Views.htm";
            return "";
        }

        /// <summary>
        /// Both property queries alias their columns to the same names, so one caption list serves
        /// DB2 and z/OS results.
        /// </summary>
        public static void ViewPropertiesQueryDone(object sender, EventArgs e)
        {
            var dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
                return;

            TrlUtil.SetColumnCaption(dt, "VIEWNAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(dt, "VIEWSCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(dt, "DEFINER", DB2Captions.Definer);
            TrlUtil.SetColumnCaption(dt, "VIEWCHECK", DB2Captions.CheckOption);
            TrlUtil.SetColumnCaption(dt, "READONLY", DB2Captions.ReadOnly);
            TrlUtil.SetColumnCaption(dt, "VALID", DB2Captions.Valid);
            TrlUtil.SetColumnCaption(dt, "QUALIFIER", DB2Captions.Qualifier);
            TrlUtil.SetColumnCaption(dt, "FUNC_PATH", DB2Captions.FunctionPath);
            TrlUtil.SetColumnCaption(dt, "CREATE_TIME", DB2Captions.Created);
            TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);

            // The table is then passed to the table column describer.
            TableTrl.DescribeTableColumns(dt);
        }

        public static void ViewGrantsQueryDone(object sender, EventArgs e)
        {
            TableTrl.TablePrivilegesQueryDone(sender, e);
        }

        /// <summary>
        /// Joins the TEXT of all rows in row order (the z/OS query orders by Seqno) and swaps in a
        /// formatted copy of the SELECT part. Nothing changes if the text is empty, or if the
        /// SELECT part is not found after the first character (IndexOf returns -1 or 0).
        /// </summary>
        public static void ViewScriptQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
                return;

            string script = string.Empty;
            foreach (FastRow fr in dt.Rows)
            {
                script = script + fr["TEXT"].ToString();
            }

            // script starts as string.Empty and only grows, so only the length test matters here.
            if (script != null && script.Length > 0)
            { 
                string sText = DBView.GetViewSelectStatement(script);   
                // IndexOf finds the first occurrence. For "CREATE VIEW V AS SELECT A FROM T" with
                // the SELECT part "SELECT A FROM T", idx is 17.
                int idx = script.IndexOf(sText);

                if (idx > 0)
                {
                    int sTextLn = sText.Length;

                    // Format the SELECT statement of the view
                    String formattedText = SqlFormatter.FormatText(((Connection)((ITrl)sender).Connection).Parser, sText);

                    // Then remove the tag lines and discard any trailing whitespace.
                    formattedText = SqlFormatter.RemoveTagLines(formattedText).TrimEnd();

                    // Prefix, newline, formatted SELECT, newline, then whatever followed the
                    // SELECT. In the example above the suffix is empty because idx + sTextLn
                    // equals the script length.
                    String strScript = script.Substring(0, idx) + "\n" + formattedText + "\n" + script.Substring(idx + sTextLn);

                    // Every row gets the whole rebuilt script, not just its own segment.
                    foreach (FastRow fr in dt.Rows)
                    {
                        fr["TEXT"] = strScript;       // Script Text
                    }
                }
            }
        }

        public String Type { get { return type; } set { type = value; } }

        /// <summary>
        /// Each Add call attaches the z/OS text to the registration created just before it, so the
        /// order of these statements matters.
        /// </summary>
        public static void Init()
        {
            sqlViewProperties = new Sql(typeof(ViewTrl), "ViewProperties", "View Properties",
                "select ViewName, ViewSchema, v.Definer,  (case (ViewCheck) when 'N' then 'No check option' when 'L' then 'Local check option' when 'C' then 'Cascaded check option' end) as ViewCheck,  (case (ReadOnly) when 'Y' then 'Yes' when 'N' then 'No' end) as ReadOnly,  (case (Valid) when 'Y' then 'Yes' when 'X' then 'Invalid' end) as Valid,  Qualifier, Func_Path,  Create_Time,  Remarks from syscat.Views v, syscat.Tables t where ViewName = ? and ViewSchema = ? and ViewName = TabName and ViewSchema = TabSchema  for fetch only with UR",
                Constants.DB2, "8.1");
            sqlViewProperties.Add(
                "select v.Name as ViewName, sysibm.rtrim(v.Creator) as ViewSchema,  t.CreatedBy as Definer,  (case (Check) when 'N' then 'No check option' when 'Y' then 'Local check option' when 'C' then 'Cascaded check option' end) as ViewCheck,  'Yes' as ReadOnly,  (case (Status) when 'R' then 'Invalid' else 'Yes' end) as Valid,  '' as Qualifier, PathSchemas as Func_Path,  CreatedTS as Create_Time,  Remarks from sysibm.sysviews v, sysibm.systables t where v.Name = ? and v.Creator = ? and v.Name = t.Name and v.Creator = t.Creator  for fetch only with UR",
                Constants.DB2ZOS, "8.1");

            // The CTE binds name and schema once for both halves. The ColAuth half adds grantees
            // with only column grants, with every flag 'N'. The z/OS text has no Control column.
            sqlViewGrants = new Sql(typeof(ViewTrl), "ShowViewGrants", "Show View Grants",
               "With Parameters (Name, Schema) as (Select cast(? as varchar(128)), cast(? as varchar(128)) from SYSIBM.SYSDUMMY1) select Grantee, GranteeType as Type, Grantor, SelectAuth as Select, InsertAuth as Insert, UpdateAuth as Update, DeleteAuth as Delete, ControlAuth as Control  from Syscat.TabAuth where (TabName, TabSchema) in (Select * from Parameters) Union Select Grantee, GranteeType as Type, Grantor, 'N' as Select, 'N' as Insert, 'N' as Update, 'N' as Delete, 'N' as Control From syscat.ColAuth where (TabName, TabSchema) in (Select * from Parameters) Order BY Grantee, Type, Grantor For fetch only with UR",
                Constants.DB2, "8.1");
            sqlViewGrants.Add(
                "Select SYSIBM.RTRIM(Grantee) as Grantee, GranteeType as Type, SYSIBM.RTRIM(Grantor) as Grantor, SelectAuth as Select, InsertAuth as Insert, Case UpdateCols When '*' Then ' ' Else UpdateAuth End as Update, DeleteAuth as Delete From Sysibm.SysTabAuth where TTName = ? and TCreator = ? Order by Grantee, Grantor For fetch only with UR",
                Constants.DB2ZOS, "8.1");

            // Only the z/OS text orders by Seqno, so the concatenation in ViewScriptQueryDone
            // keeps its text segments in order.
            sqlViewScript = new Sql(typeof(ViewTrl), "ViewScript", "View Script",
                "select Text  from Syscat.Views  where ViewName = ? and ViewSchema = ? for fetch only with UR",
                Constants.DB2, "8.1");
            sqlViewScript.Add(
                "select Text  from SysIbm.SysViews  where Name = ? and Creator = ?  order by Seqno asc  for fetch only with UR",
                Constants.DB2ZOS, "8.1");
        }

        /// <summary>
        /// Wraps loaded data in an AccessObjectCache tied to this node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        /// <summary>
        /// Always derived from Location; assigned values are discarded.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser parser = new TrlParser(this.Location);
                return string.Format(GlobalString.Views + " {0}.{1}", parser.Schema, parser.DatabaseObject);
            }
            set { }
        }

        /// <summary>
        /// VIEW HIERARCHY is emitted only when the options are a TableDropOption with Hierarchy set
        /// and the connection is not z/OS. Schema and name are trimmed before quoting, and the
        /// configured statement terminator is appended.
        /// </summary>
        public string GetDropSql(object options)
        {
            TrlParser parser = new TrlParser(this.Location);
            TableDropOption tableDropOption = options as TableDropOption;

            if (tableDropOption != null && tableDropOption.Hierarchy && this.Connection.Type != Constants.DB2ZOS)
                return "DROP " + "VIEW HIERARCHY " + DB2TrlParser.DoubleQuote(parser.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
            else
                return "DROP " + "VIEW " + DB2TrlParser.DoubleQuote(parser.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;

        }

        /// <summary>
        /// z/OS gets no drop options, so GetDropSql there always takes the plain DROP VIEW branch.
        /// </summary>
        public object DropOptions => Connection.Type != Constants.DB2ZOS ? new TableDropOption() : null;

        object ITrlDropOption.GenerateSqlDropOptions => DropOptions;

        /// <summary>
        /// Builds a new columns node on each call and returns its children.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            var columnsTrl = CreateViewColumnsTrl(this.Location + "/COLUMNS", this.Connection, this.Description) as ITrlList;
            return columnsTrl.GetTrls();
        }

        /// <summary>
        /// A new instance is built from the location and connection, so SystemObject and ImageIndex
        /// are set again by the constructor; only the type field is copied across.
        /// </summary>
        public object Clone()
        {
            ViewTrl viewTrl = new ViewTrl(this.Location, this.Connection);
            viewTrl.Type = this.type;
            return viewTrl;
        }

        /// <summary>
        /// Each call builds a new dependency node rather than reusing the one in the tab
        /// collection.
        /// </summary>
        public TrlCollection GetDependUses() => new ViewDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();

        public TrlCollection GetDependUsedBy() => new ViewDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();

    }
}
