/*
 * Shows a DB2 work action set as a browsable node whose child lists are its properties, work
 * actions, work classes and script history, and builds CREATE and DROP statements for it. Init
 * must run once before any list is created, because every list factory copies one of the static
 * Sql fields it fills into the ShowListTrl it returns. Each list passes the object name parsed
 * from its location, plus optional set IDs for the child lists, as query parameters. A QueryDone
 * handler on each list then sets column captions and turns catalog code letters into localized
 * text. On a DB2 connection, a set whose name starts with SYSDEFAULT is flagged as a system
 * object, which drops the script history child and replaces the source with a notice.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.FastData;


namespace Quest.Toad.DB2.Trl.WLMAdmin.WorkActionSet
{
    /// <summary>
    /// Implements ITrlDrop through GetDropSql and ITrlSource through the Source override; the child
    /// lists come from CreateTlrCollection.
    /// </summary>
    public sealed class WorkActionSetTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        /// <summary>
        /// Only the four-argument constructor sets these IDs. With the two-argument one they stay
        /// null, and the work-class and work-action lists then find the set by its name, their
        /// second query parameter.
        /// </summary>
        private readonly string m_WorkClassSetID, m_WorkActionSetID;
        /// <summary>
        /// These four queries are static and shared by every instance, and only Init assigns them;
        /// a list created before Init runs gets a null Sql.
        /// </summary>
        private static Sql sqlProperties;
        private static Sql sqlScript;
        private static Sql sqlWorkClasses;
		private static Sql sqlWorkActions;
		/// <summary>
		/// Column name that the script query's unquoted alias "Text" produces, since DB2 folds
		/// unquoted identifiers to upper case; ScriptQueryDone reads and writes the script through
		/// it.
		/// </summary>
		private static string sText="TEXT";
		/// <summary>
		/// Used as typed in Description and upper-cased to "WORK ACTION SET" in the CREATE and DROP
		/// statements.
		/// </summary>
		private static string sDB2ObjectType = "Work Action Set";

        #region Constructors
        public WorkActionSetTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 702;

            // Both checks are needed: the type test limits the flag to DB2 connections, and the
            // null test keeps StartsWith off a null name. The match is case-sensitive, so
            // "SYSDEFAULTX" is flagged and "sysdefaultx" is not.
            if(conn.Type == "DB2" && this.Parser.DatabaseObject != null && this.Parser.DatabaseObject.StartsWith("SYSDEFAULT"))
			    SystemObject = true;
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the image and system flag are set
        /// before the IDs are stored.
        /// </summary>
        public WorkActionSetTrl(string trl, IConnection conn, string workClassSetId, string workActionSetId)
            : this(trl, conn)
        {
            m_WorkClassSetID = workClassSetId;
            m_WorkActionSetID = workActionSetId;
        }
        #endregion
        #region TrlCollection Support
        /// <summary>
        /// Builds the child nodes in display order: properties, work actions, work classes, then
        /// script history. Each child gets this node's Description text and a location made by
        /// appending a fixed segment to this one.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection col = new TrlCollection();

            col.Add(CreatePropertiesTrl(this.Location + "/PROPERTIES", this.Connection, this.Description));
            col.Add(CreateWorkActionsTrl(this.Location + "/WORKACTIONS", this.Connection, this.Description));
            col.Add(CreateWorkClassesTrl(this.Location + "/WORKCLASSES", this.Connection, this.Description));
            // System sets get no script history node, which matches Source returning only a notice
            // for them.
            if (!SystemObject)
                col.Add(DB2ScriptTrl.GetScriptHistoryTrl(this.Location, this.Connection));

            return col;
        }

        #region Properties
        /// <summary>
        /// Static, so it can be called without an instance; the name parsed from the given uri, not
        /// from any instance, becomes the single query parameter matched against the right-trimmed
        /// ACTIONSETNAME.
        /// </summary>
        public static ITrl CreatePropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectInfoViewControl.CreateControl), null);
            TrlParser p = new TrlParser(uri);

            trl.Sql = sqlProperties;
            trl.Name = GlobalString.Properties;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            trl.Parameters = new object[] { p.DatabaseObject };
            // PropertiesQueryDone runs after the query returns and rewrites captions and code
            // values in the result table.
            trl.QueryDone += new EventHandler(PropertiesQueryDone);

            return trl;
        }

        /// <summary>
        /// The description argument is not used; the data view is built from the uri and connection
        /// alone.
        /// </summary>
        public static ITrl DataTrl(string uri, IConnection conn, string description)
        {
            return TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002"); ;
        }
        #region Script
        /// <summary>
        /// The script query returns an empty Text column on purpose, and ScriptQueryDone fills it
        /// with the generated CREATE statement once rows arrive.
        /// </summary>
        public static ITrl CreateScriptTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectScriptViewControl.CreateControlSqlScript), null);
            TrlParser p = new TrlParser(uri);

            trl.Sql = sqlScript;
            trl.Name = GlobalString.Script;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1010";
            trl.Parameters = new object[] { p.DatabaseObject };
            trl.QueryDone += new EventHandler(ScriptQueryDone);

            return trl;
        }
        #endregion

        /// <summary>
        /// Captions are set before the values are rewritten; both steps change the same table that
        /// the sender holds.
        /// </summary>
        public static void PropertiesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);

            // A sender without a table gets no changes, so a failed or empty query leaves nothing
            // to relabel.
            if (dt == null) return;

            TrlUtil.SetColumnCaption(dt, "NAME", Global.GetString(@"Name"));
            TrlUtil.SetColumnCaption(dt, "WORKCLASSSETNAME", Global.GetString(@"Work Class Set Name"));
            TrlUtil.SetColumnCaption(dt, "ENABLED", Global.GetString(@"Enabled"));
            TrlUtil.SetColumnCaption(dt, "OBJECTTYPE", Global.GetString(@"Object Type"));
            TrlUtil.SetColumnCaption(dt, "OBJECTNAME", Global.GetString(@"Object Name"));
            TrlUtil.SetColumnCaption(dt, "CREATE_TIME", Global.GetString(@"Create Time"));
            TrlUtil.SetColumnCaption(dt, "ALTER_TIME", Global.GetString(@"Alter Time"));
            TrlUtil.SetColumnCaption(dt, "REMARKS", Global.GetString(@"Remarks"));

            DescribePropertiesColumns(dt);
        }

        private static int NotDBNullInt32(object obj)
        {
            return obj == DBNull.Value ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// Range units may arrive as the letters C or T or, from the 10.0 query's attribute
        /// subquery, as the words CARDINALITY or TIMERONCOST, so each pair maps to one label. Any
        /// other value, including DBNull (whose ToString is empty), becomes the "NA" label.
        /// </summary>
        private static void DescribeWorkClassesColumns(FastTable dt)
        {
            foreach (FastRow row in dt.Rows)
            {
                // The column check runs once per row; a table with no rows is left untouched, and
                // a table without the column is skipped for every row.
                if (dt.Columns.Contains("RANGEUNITS"))
                {
                    switch (row["RANGEUNITS"].ToString().ToUpper().Trim())
                    {
                        case "C":
                        case "CARDINALITY":
                            row["RANGEUNITS"] = Global.GetString("Cardinality");
                            break;
                        case "T":
                        case "TIMERONCOST":
                            row["RANGEUNITS"] = Global.GetString("Timeron");
                            break;
                        default:
                            row["RANGEUNITS"] = Global.GetString("NA");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the properties and work class mappings, neither switch here has a default case,
        /// so an ENABLED or ACTIONTYPE value that is not listed keeps its raw catalog text.
        /// </summary>
        private static void DescribeWorkActionsColumns(FastTable dt)
        {
            foreach (FastRow row in dt.Rows)
            {
                if (dt.Columns.Contains("ENABLED"))
                {
                    // Values are upper-cased and trimmed before matching, so " y" and "Y" both
                    // become the localized "True".
                    switch (row["ENABLED"].ToString().ToUpper().Trim())
                    {
                        case "Y":
                            row["ENABLED"] = Global.GetString("True");
                            break;
                        case "N":
                            row["ENABLED"] = Global.GetString("False");
                            break;
                    }
                }

                if (dt.Columns.Contains("ACTIONTYPE"))
                {
                    // Each catalog letter maps to one localized description; for example a row
                    // with ACTIONTYPE "P" shows "Prevent Execution", while an unlisted letter such
                    // as "Q" is shown as "Q".
                    switch (row["ACTIONTYPE"].ToString().ToUpper().Trim())
                    {
                        case "B":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Basic Aggregate Activity Data");
                            break;
                        case "C":
                            row["ACTIONTYPE"] = Global.GetString(@"Count Activity");
                            break;
                        case "D":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data with Details on Coordinator Database Partition");
                            break;
                        case "X":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data with Details on All Database Partitions");
                            break;
                        case "E":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Aggregate Activity Data Extended");
                            break;
                        case "F":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data With Details, Section and Values on Coordinator Database Partition");
                            break;
                        case "H":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data With Details, Section and Values on All Database Partitions");
                            break;
                        case "M":
                            row["ACTIONTYPE"] = Global.GetString(@"Map Activity Without Nested");
                            break;
                        case "P":
                            row["ACTIONTYPE"] = Global.GetString(@"Prevent Execution");
                            break;
                        case "G":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data With Details and Section on Coordinator Database Partition");
                            break;
                        case "S":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data With Details and Section on All Database Partitions");
                            break;
                        case "T":
                            row["ACTIONTYPE"] = Global.GetString(@"When");
                            break;
                        case "U":
                            row["ACTIONTYPE"] = Global.GetString(@"Map Activity With Nested");
                            break;
                        case "V":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data With Details and Values on Coordinator Database Partition");
                            break;
                        case "Y":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data With Details and Values on All Database Partitions");
                            break;
                        case "W":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data Without Details on Coordinator Database Partition");
                            break;
                        case "Z":
                            row["ACTIONTYPE"] = Global.GetString(@"Collect Activity Data Without Details on All Database Partitions");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// ENABLED is rewritten as in the work action list. OBJECTTYPE maps B to Service Superclass
        /// and W to Workload, and every other value, including empty or DBNull, shows as Database.
        /// </summary>
        private static void DescribePropertiesColumns(FastTable dt)
        {
            foreach (FastRow row in dt.Rows)
            {
                if (dt.Columns.Contains("ENABLED"))
                {
                    switch (row["ENABLED"].ToString().ToUpper().Trim())
                    {
                        case "Y":
                            row["ENABLED"] = Global.GetString("True");
                            break;
                        case "N":
                            row["ENABLED"] = Global.GetString("False");
                            break;
                    }
                }

                if (dt.Columns.Contains("OBJECTTYPE"))
                {
                    switch (row["OBJECTTYPE"].ToString().ToUpper().Trim())
                    {
                        case "B":
                            row["OBJECTTYPE"] = Global.GetString("Service Superclass");
                            break;
                        case "W":
                            row["OBJECTTYPE"] = Global.GetString("Workload");
                            break;
                        default:
                            row["OBJECTTYPE"] = Global.GetString("Database");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first row is filled, and only when its TEXT value is DBNull or empty, so a
        /// script already present in the result is kept as is.
        /// </summary>
        public static void ScriptQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);

            // A result without the TEXT column, such as one from the properties query, is left
            // alone even if this handler is attached to it.
            if (dt == null || !dt.Columns.Contains(sText))
                return;

            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow row = dt.Rows[0];

                if (row[sText].Equals(DBNull.Value) || row[sText].ToString().Length == 0)
                    row[sText] = BuildScript(dt);
            }
        }
        #endregion Properties


        #region Script Support
        public static ITrl ScriptTrl(string uri, IConnection conn, string description)
        {
            return new DB2ScriptTrl(uri, conn);
        }

        /// <summary>
        /// Reads only NAME from the first row: a NAME of "WAS1 " is trimmed to "WAS1", passed
        /// through DoubleQuote, and emitted as CREATE WORK ACTION SET, then the quoted name, then
        /// the configured statement terminator.
        /// </summary>
        public static string BuildScript(FastTable dt)
        {
            StringBuilder s = new StringBuilder();
            string name = "";

            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow row = dt.Rows[0];

                name = DB2TrlParser.DoubleQuote(row["NAME"].ToString().Trim());

                s.Append("CREATE " + sDB2ObjectType.ToUpper() + " " + name + DB2Settings.Instance.StatementTerminator);
            }
            else
            {
                s.Append("Script not available.");
            }
            return s.ToString();
        }
        #endregion

        #endregion TrlCollection Support

        #region Sub-Trl Support
        /// <summary>
        /// An instance method, unlike the properties factory, because it reads the stored work
        /// class set ID and this node's parsed name.
        /// </summary>
        public ITrl CreateWorkClassesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectGrantsViewControl.CreateControl), new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));

            trl.Sql = sqlWorkClasses;
            trl.Name = Global.GetString("Work Classes");
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            // Results go to WorkClassesQueryDone, which sets captions and rewrites the range
            // units.
            trl.HelpTopic = "1003";
            // Work classes are selected by work class set ID, or by this set's name without one.
            trl.Parameters = new object[] { m_WorkClassSetID, Parser.DatabaseObject };
            trl.QueryDone += new EventHandler(WorkClassesQueryDone);

            return trl;
        }


        /// <summary>
        /// As with work classes, the query matches ACTIONSETID against the stored work action set
        /// ID or against the ID of the set with this node's name. When the ID is null its
        /// comparison is unknown in SQL, so only the name branch can select rows.
        /// </summary>
        public ITrl CreateWorkActionsTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectGrantsViewControl.CreateControl), new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));

            trl.Sql = sqlWorkActions;
            trl.Name = Global.GetString("Work Actions");
            trl.Description = description;
            // This list uses a different help file and topic from the other lists built here.
            trl.HelpFile = "TS90.chm";
            trl.HelpTopic = "151";
            trl.Parameters = new object[] { m_WorkActionSetID, Parser.DatabaseObject };
            trl.QueryDone += new EventHandler(WorkActionsQueryDone);

            return trl;
        }
        #endregion Sub-Trl Support

        #region Query Done Event Handlers
        /// <summary>
        /// Captions are set for columns that only some query versions return, such as DataTag and
        /// RoutineSchema, which only the 10.0 text selects, and InitialSqlDataPriority, which only
        /// the 9.7 text selects.
        /// </summary>
        public static void WorkClassesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);

            if (dt == null) return;

            TrlUtil.SetColumnCaption(dt, "WorkClassName", Global.GetString(@"Work Class Name"));
            TrlUtil.SetColumnCaption(dt, "WorkType", Global.GetString(@"Work Type"));
            TrlUtil.SetColumnCaption(dt, "RangeUnits", Global.GetString(@"Range Units"));
            TrlUtil.SetColumnCaption(dt, "FromValue", Global.GetString(@"From Value"));
            TrlUtil.SetColumnCaption(dt, "ToValue", Global.GetString(@"To Value"));
            TrlUtil.SetColumnCaption(dt, "DataTag", Global.GetString(@"Data Tag"));
            TrlUtil.SetColumnCaption(dt, "RoutineSchema", Global.GetString(@"Routine Schema"));
            TrlUtil.SetColumnCaption(dt, "InitialSqlDataPriority", Global.GetString(@"Initial Sql Data Priority"));
            TrlUtil.SetColumnCaption(dt, "EvaluationOrder", Global.GetString(@"Evaluation Order"));
            TrlUtil.SetColumnCaption(dt, "Create_Time", Global.GetString(@"Create Time"));
            TrlUtil.SetColumnCaption(dt, "Alter_Time", Global.GetString(@"Alter Time"));

            DescribeWorkClassesColumns(dt);
        }

        /// <summary>
        /// Sets captions for the five selected columns, then rewrites ENABLED and ACTIONTYPE codes
        /// into localized text.
        /// </summary>
        public static void WorkActionsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);

            if (dt == null) return;

            TrlUtil.SetColumnCaption(dt, "ActionName", Global.GetString(@"Action Name"));
            TrlUtil.SetColumnCaption(dt, "Enabled", Global.GetString(@"Enabled"));
            TrlUtil.SetColumnCaption(dt, "ActionType", Global.GetString(@"Action Type"));
            TrlUtil.SetColumnCaption(dt, "Create_Time", Global.GetString(@"Create Time"));
            TrlUtil.SetColumnCaption(dt, "Alter_time", Global.GetString(@"Alter Time"));

            DescribeWorkActionsColumns(dt);
        }
        #endregion Query Done Event Handlers


        #region Init
        /// <summary>
        /// Must run before any factory here is used, because it assigns all four static Sql fields.
        /// Calling it again replaces the shared objects, and lists created earlier keep the ones
        /// they copied.
        /// </summary>
        public static void Init()
        {
            #region SQL for Properties
            // Filters on the right-trimmed ACTIONSETNAME, so a padded catalog name still matches
            // the name parsed from the location; the "9.5" tag is stored with the text.
            sqlProperties = new Sql(typeof(WorkActionSetTrl), "ShowWorkActionSetProperties", "Show WorkActionSet Properties",
            "SELECT SYSIBM.RTRIM(W.ACTIONSETNAME) AS NAME, SYSIBM.RTRIM(W.WORKCLASSSETNAME) AS WORKCLASSSETNAME, W.ENABLED, \r\n" +
            "                              W.OBJECTTYPE, SYSIBM.RTRIM(W.OBJECTNAME) AS OBJECTNAME, W.CREATE_TIME, W.ALTER_TIME, W.REMARKS\r\n" +
            "                              FROM SYSCAT.WORKACTIONSETS W\r\n" +
            "                              WHERE SYSIBM.RTRIM(W.ACTIONSETNAME) = ?\r\n" +
            "                              FOR READ ONLY WITH UR", "DB2", "9.5");


            #endregion

            #region SQL for Script
            // Same columns as the properties query plus an empty Text column, which gives
            // ScriptQueryDone a place to write the generated statement.
            sqlScript = new Sql(typeof(WorkActionSetTrl), "ShowWorkActionSetScript", "Show WorkActionSet Script",
            "SELECT SYSIBM.RTRIM(W.ACTIONSETNAME) AS NAME, SYSIBM.RTRIM(W.WORKCLASSSETNAME) AS WORKCLASSSETNAME, W.ENABLED, \r\n" +
            "                              W.OBJECTTYPE, SYSIBM.RTRIM(W.OBJECTNAME) AS OBJECTNAME, W.CREATE_TIME, W.ALTER_TIME, W.REMARKS, '' as Text\r\n" +
            "                              FROM SYSCAT.WORKACTIONSETS W\r\n" +
            "                              WHERE SYSIBM.RTRIM(W.ACTIONSETNAME) = ?\r\n" +
            "                              FOR READ ONLY WITH UR", "DB2", "9.5");


            #endregion
            #region SQL for Work Classes and Work Actions
            // Turns the numeric work type 1 to 7 into names in SQL, returning null for any other
            // number. The two parameters are the work class set ID and the action set name.
            sqlWorkClasses = new Sql(typeof(WorkActionSetTrl), "ShowWorkClassesSetScript", "Show Work Classess Script",
           "select workclassname,\r\n" +
           "case worktype\r\n" +
           "  when 1 then 'ALL'\r\n" +
           "  when 2 then 'READ'\r\n" +
           "  when 3 then 'WRITE'\r\n" +
           "  when 4 then 'CALL'\r\n" +
           "  when 5 then 'DML'\r\n" +
           "  when 6 then 'DDL'\r\n" +
           "  when 7 then 'LOAD'\r\n" +
           "end as worktype, \r\n" +
           "rangeunits, fromvalue, tovalue, \r\n" +
           "                           evaluationorder, create_time, alter_time \r\n" +
           "                           from syscat.workclasses  \r\n" +
           "                           where (WORKCLASSSETID = ? OR WORKCLASSSETID = (SELECT WORKCLASSSETID FROM SYSCAT.WORKACTIONSETS WHERE ACTIONSETNAME = ?)) \r\n" +
           "                           for fetch only with UR", "DB2", "9.5");

            // Adds a text tagged 9.7 that matches the 9.5 one except for the extra
            // initialsqldatapriority column.
            sqlWorkClasses.Add("select workclassname,\r\n" +
           "case worktype\r\n" +
           "  when 1 then 'ALL'\r\n" +
           "  when 2 then 'READ'\r\n" +
           "  when 3 then 'WRITE'\r\n" +
           "  when 4 then 'CALL'\r\n" +
           "  when 5 then 'DML'\r\n" +
           "  when 6 then 'DDL'\r\n" +
           "  when 7 then 'LOAD'\r\n" +
           "end as worktype, \r\n" +
           "rangeunits, fromvalue, tovalue, \r\n" +
           "                           initialsqldatapriority, evaluationorder, create_time, alter_time \r\n" +
           "                           from syscat.workclasses  \r\n" +
           "                           where (WORKCLASSSETID = ? OR WORKCLASSSETID = (SELECT WORKCLASSSETID FROM SYSCAT.WORKACTIONSETS WHERE ACTIONSETNAME = ?)) \r\n" +
           "                           for fetch only with UR", "DB2", "9.7");

            // The 10.0 text reads work type, range units, range bounds, data tag and routine
            // schema from SYSCAT.WORKCLASSATTRIBUTES through one scalar subquery per column, each
            // matched on the work class ID and attribute TYPE. Range units therefore hold the
            // attribute type word rather than a letter.
            sqlWorkClasses.Add("select wc.workclassname,\r\n" +
           "  (select \r\n" +
           "     case value1 \r\n" +
           "       when 1 then 'ALL'\r\n" +
           "       when 2 then 'READ'\r\n" +
           "       when 3 then 'WRITE'\r\n" +
           "       when 4 then 'CALL'\r\n" +
           "       when 5 then 'DML'\r\n" +
           "       when 6 then 'DDL'\r\n" +
           "       when 7 then 'LOAD'\r\n" +
           "     end\r\n" +
           "   from SYSCAT.WORKCLASSATTRIBUTES where type = 'WORK TYPE' and workclassid = wc.WORKCLASSID) as WorkType,\r\n" +
           "  (select type from SYSCAT.WORKCLASSATTRIBUTES where (type = 'TIMERONCOST' or type = 'CARDINALITY') and workclassid = wc.WORKCLASSID) as RangeUnits,\r\n" +
           "  (select value1 from SYSCAT.WORKCLASSATTRIBUTES where (type = 'TIMERONCOST' or type = 'CARDINALITY') and workclassid = wc.WORKCLASSID) as FromValue,\r\n" +
           "  (select value2 from SYSCAT.WORKCLASSATTRIBUTES where (type = 'TIMERONCOST' or type = 'CARDINALITY') and workclassid = wc.WORKCLASSID) as ToValue,\r\n" +
           "  (select value1 from SYSCAT.WORKCLASSATTRIBUTES where type = 'DATA TAG' and workclassid = wc.WORKCLASSID) as DataTag,\r\n" +
           "  (select value3 from SYSCAT.WORKCLASSATTRIBUTES where type = 'ROUTINE SCHEMA' and workclassid = wc.WORKCLASSID) as RoutineSchema,\r\n" +
           "  wc.evaluationorder, wc.create_time, wc.alter_time\r\n" +
           "from SYSCAT.WORKCLASSES wc  \r\n" +
           "                           where (wc.WORKCLASSSETID = ? OR wc.WORKCLASSSETID = (SELECT WORKCLASSSETID FROM SYSCAT.WORKACTIONSETS WHERE ACTIONSETNAME = ?)) \r\n" +
           "                           for fetch only with UR", "DB2", "10.0");


            // A single text tagged 9.5; ENABLED and ACTIONTYPE come back as raw codes that
            // WorkActionsQueryDone rewrites.
            sqlWorkActions = new Sql(typeof(WorkActionSetTrl), "ShowWorkActionsSetScript", "Show Work Actions Script",
           "select ACTIONNAME, ENABLED, ACTIONTYPE, CREATE_TIME, ALTER_TIME \r\n" +
           "                            from SYSCAT.WORKACTIONS \r\n" +
           "                            WHERE (ACTIONSETID = ? OR ACTIONSETID = (SELECT ACTIONSETID FROM SYSCAT.WORKACTIONSETS WHERE ACTIONSETNAME = ?)) \r\n" +
           "                            FOR FETCH ONLY WITH UR", "DB2", "9.5");
            #endregion

            

        }
        #endregion Init
        #region Trl Overrides
        /// <summary>
        /// Recomputed from Location on every read, so a set whose object name is "WAS1" reads as
        /// "Work Action Set WAS1". The setter drops any value assigned, including those from the
        /// list factories.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser p = new TrlParser(this.Location);

                return string.Format(sDB2ObjectType + " {0}", p.DatabaseObject);
            }
            set { }
        }

        /// <summary>
        /// Always false, so the node is not treated as belonging to a schema.
        /// </summary>
        public override bool InSchema
        {
            get { return false; }
        }
        #endregion
        #region ITrlDrop Members
        /// <summary>
        /// The options argument is ignored. The object name is trimmed, quoted and placed after
        /// DROP WORK ACTION SET with the configured terminator. A null parsed name makes Trim throw
        /// a NullReferenceException.
        /// </summary>
        public string GetDropSql(object optons)
        {
            TrlParser p = new TrlParser(this.Location);

            return "DROP " + sDB2ObjectType.ToUpper() + " " + DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }
        #endregion
        #region ITrlSource Members
        /// <summary>
        /// System objects get a localized notice in place of the base source text; every other set
        /// returns the base implementation unchanged.
        /// </summary>
        public override string Source
        {
            get
            {
                if (SystemObject)
                    return Global.GetString("-- WLM System Objects are not supported in this release");
                else
                    return base.Source;
            }
        }
        #endregion
    }
}
