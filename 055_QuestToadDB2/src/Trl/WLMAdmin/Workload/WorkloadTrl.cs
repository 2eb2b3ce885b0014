/*
 * Represents a single DB2 workload in the navigator and builds its Properties, Connection
 * Attributes and Grants child views. Init prepares shared queries against the syscat workload
 * catalog views, and must run before any child is created because the child factories assign these
 * statics. Each child is a ShowListTrl whose parameters come from the workload name parsed from a
 * location, plus the workload id for attributes and grants. Each child also gets a QueryDone
 * handler that captions the columns; for properties, the handler also replaces coded values with
 * readable text. Workloads named with the SYSDEFAULT prefix on a DB2 connection are treated as
 * system objects: they get no script-history child, and their Source becomes a notice.
 */
using System;
using System.Data;
using System.Text;

using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Util;
using Quest.Toad.SqlModeling;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Trl.WLMAdmin.Workload
{
    #region WorkloadTrl Class
    public sealed class WorkloadTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        /// <summary>
        /// Assigns all four static queries. Each is parameterised by workload name, and the
        /// attribute and grant queries are also parameterised by id.
        /// </summary>
        static public void Init ()
        {
            sqlProperties = new Sql(typeof(WorkloadTrl), "ShowWorkloadProperties", "Show Workload Properties",
                              @"SELECT  wl.workloadname, wl.evaluationorder, wl.enabled, wl.allowaccess, 
                              wl.serviceclassname, wl.parentserviceclassname,
                              wl.collectaggactdata, wl.collectactdata, wl.collectactpartition, wl.Create_time, wl.alter_Time,
                              wl.remarks
                              FROM syscat.workloads wl
                              WHERE wl.workloadname = ?
                              FOR READ ONLY WITH UR", "DB2", "9.5");


            // Returns the property columns plus an empty Text column. ScriptQueryDone fills that
            // column with BuildScript's output when it comes back null or empty.
            sqlScript = new Sql(typeof(WorkloadTrl), "ShowWorkloadScript", "Show Workload Script",
                              @"SELECT  wl.workloadname, wl.evaluationorder, wl.enabled, wl.allowaccess, 
                              wl.serviceclassname, wl.parentserviceclassname,
                              wl.collectaggactdata, wl.collectactdata, wl.collectactpartition, wl.Create_time, wl.alter_Time,
                              wl.remarks, '' as Text
                              FROM syscat.workloads wl
                              WHERE wl.workloadname = ?
                              FOR READ ONLY WITH UR", "DB2", "9.5");


            // Keyed by workload id, which only the three-argument constructor sets; without it the
            // workload is found by its name, the second parameter.
            sqlConnectionAttributes = new Sql(typeof(WorkloadTrl), "ShowWorkloadConnectionAttributes", "Show Workload Connection Attributes",
                              @"SELECT  wl.CONNATTRTYPE, wl.CONNATTRVALUE
                              FROM syscat.WORKLOADCONNATTR wl
                              WHERE (wl.workloadid = ? OR wl.workloadid = (SELECT workloadid FROM syscat.workloads WHERE workloadname = ?))
                              FOR READ ONLY WITH UR", "DB2", "9.5");

            // Like the attribute query, this matches either the id (first parameter) or the name
            // (second parameter), so the Parameters arrays must list them in that order.
            sqlGrants = new Sql(typeof(WorkloadTrl), "ShowWorkloadGrants", "Show Workload Grants",
                              @"SELECT  wl.grantor, wl.grantortype, wl.grantee, wl.granteetype, wl.usageauth
                              FROM syscat.workloadauth wl
                              WHERE (wl.workloadid = ? OR wl.workloadid = (SELECT workloadid FROM syscat.workloads WHERE workloadname = ?))
                              FOR READ ONLY WITH UR", "DB2", "9.5");

        }

        /// <summary>
        ///  Create the ITrls for the children of this node
        /// </summary>
        /// <returns></returns>
        protected internal override TrlCollection CreateTlrCollection()
        {
            // Children are added in a fixed order: Properties, Connection Attributes and Grants,
            // then script history for non-system workloads.
            TrlCollection children = new TrlCollection();

            children.Add
                (
                CreatePropertiesTrl(Location + "/PROPERTIES", Connection, Description)
                );

            //Connection Attributes
            children.Add(CreateConnAttributesTrl(Location + "/CONNATTRIBUTES", Connection, Description));

            //Grants
            children.Add(CreateGrantsTrl(Location + "/GRANTS", Connection, Description));

            // SystemObject is set by the constructor from the workload name.
            if (!SystemObject)
            {
                children.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            }

            return children;
        }

        public WorkloadTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 704;

            // Checks DatabaseObject for null before calling StartsWith. A name such as
            // "SYSDEFAULTX" marks the node as a system object, but only when the connection type
            // is exactly "DB2".
            if (Parser.DatabaseObject != null && conn.Type == "DB2" && Parser.DatabaseObject.StartsWith("SYSDEFAULT"))
                SystemObject = true;
        }

        /// <summary>
        /// The connection attributes and grants queries are bound to the id given here; a node
        /// built without it finds the workload by name.
        /// </summary>
        public WorkloadTrl(string trl, IConnection conn, string workloadId):this(trl,conn) {
            // Runs after the two-argument constructor has finished. Because the field is readonly,
            // a node built without an id keeps null for its whole life.
            m_workloadID = workloadId;
        }

        // Create a TRL for the Properties
        public static ITrl CreatePropertiesTrl
                 (
                 string uri, IConnection conn, string description)
        {
            ITrl TrlRet;
            // Parses the child uri, not this node's Location; its DatabaseObject becomes the
            // single query parameter.
            TrlParser parser = new TrlParser(uri);
            ShowListTrl propsTrl = new ShowListTrl(
                          uri,
                          conn,
                          new ShowTrlCallback(ObjectInfoViewControl.CreateControl),
                          null);
            propsTrl.Sql = sqlProperties;

            propsTrl.Name = GlobalString.Properties;
            propsTrl.Description = description;
            propsTrl.HelpFile = "Toad.chm";
            propsTrl.HelpTopic = "1003";
            propsTrl.Parameters = new Object[] { parser.DatabaseObject };
            // Captions and value translation are applied only when the query completes, through
            // the static handler.
            propsTrl.QueryDone +=
                new EventHandler(PropertiesQueryDone);
            TrlRet = propsTrl;

            return TrlRet;
        }

        /// <summary>
        /// Create a trl for the ConnAttributes
        /// The Connection Attributes section of the Workload node should
        /// be visible regardless of the workload type.
        /// </summary>
        public ITrl CreateConnAttributesTrl
                 (
                 string uri, IConnection conn, string description)
        {
            ITrl TrlRet;
            // Displays and creates children through the same grants view control as
            // CreateGrantsTrl.
            ShowListTrl connAttributesTrl = new ShowListTrl(
                          uri,
                          conn,
                          new ShowTrlCallback(ObjectGrantsViewControl.CreateControl),
                          new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));
            connAttributesTrl.Sql = sqlConnectionAttributes;

            connAttributesTrl.Name = Global.GetString("Connection Attributes");
            connAttributesTrl.Description = description;
            connAttributesTrl.HelpFile = "Toad.chm";
            connAttributesTrl.HelpTopic = "1003";
            // Bound when the child is created; a node built without an id passes null and the
            // query finds the workload by name.
            connAttributesTrl.Parameters = new Object[] { m_workloadID, Parser.DatabaseObject };
            connAttributesTrl.QueryDone +=
                new EventHandler(ConnectionAttrQueryDone);
            TrlRet = connAttributesTrl;

            return TrlRet;
        }

        /// <summary>
        /// Create a trl for the Grants
        /// </summary>
        public ITrl CreateGrantsTrl
                 (
                 string uri, IConnection conn, string description)
        {
            ITrl TrlRet;
            ShowListTrl grantsTrl = new ShowListTrl(
                          uri,
                          conn,
                          new ShowTrlCallback(ObjectGrantsViewControl.CreateControl),
                          new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));
            grantsTrl.Sql = sqlGrants;

            grantsTrl.Name = Global.GetString("Grants");
            grantsTrl.Description = description;
            grantsTrl.HelpFile = "Toad.chm";
            grantsTrl.HelpTopic = "1003";
            // Id first, then the name from this node's parser, matching the two placeholders in
            // sqlGrants.
            grantsTrl.Parameters = new Object[] { m_workloadID, Parser.DatabaseObject };
            grantsTrl.QueryDone +=
                new EventHandler(GrantsQueryDone);
            TrlRet = grantsTrl;

            return TrlRet;
        }

        /// <summary>
        /// Create a trl for the Data
        /// </summary>
        public static ITrl DataTrl
                 (
                 string uri, IConnection conn, string description)
        {
            ITrl TrlRet;
            // Delegates entirely to TableDataViewControl, with a fixed help file and topic.
            TrlRet = TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
            return TrlRet;
        }

        /// <summary>
        /// Create a TRL for the Create Code
        /// </summary>
        public static ITrl CreateScriptTrl
                 (
                 string uri, IConnection conn, string description)
        {
            ITrl TrlRet;
            // The workload name comes from the given uri.
            TrlParser parser = new TrlParser(uri);
            ShowListTrl scriptTrl = new ShowListTrl(
                          uri,
                          conn,
                          new ShowTrlCallback(ObjectScriptViewControl.CreateControlSqlScript),
                          null);
            // Uses the query whose empty Text column is later filled by ScriptQueryDone.
            scriptTrl.Sql = sqlScript;

            scriptTrl.Name = GlobalString.Script;
            scriptTrl.Description = description;
            scriptTrl.HelpFile = "Toad.chm";
            scriptTrl.HelpTopic = "1010";
            scriptTrl.Parameters = new Object[] { parser.DatabaseObject };
            scriptTrl.QueryDone +=
                new EventHandler(ScriptQueryDone);
            TrlRet = scriptTrl;
            return TrlRet;
        }

        /// <summary>
        /// Query for the Properties - Done
        /// </summary>
        public static void PropertiesQueryDone(object sender, EventArgs e)
        {
            // Fetches the result table from the sender; if there is none, nothing is captioned or
            // translated.
            FastTable dt = TrlUtil.GetDataTable(sender);

            if (dt == null)
                return;
            // Captions are keyed by upper-case column names, as DB2 returns unquoted column names.
            TrlUtil.SetColumnCaption(dt, "WORKLOADNAME", Global.GetString("Workload Name"));
            TrlUtil.SetColumnCaption(dt, "EVALUATIONORDER", Global.GetString("Evaluation Order"));
            TrlUtil.SetColumnCaption(dt, "ENABLED", Global.GetString("Enabled"));
            TrlUtil.SetColumnCaption(dt, "ALLOWACCESS", Global.GetString("Allow Access"));
            TrlUtil.SetColumnCaption(dt, "SERVICECLASSNAME", Global.GetString("Service Class Name"));
            TrlUtil.SetColumnCaption(dt, "PARENTSERVICECLASSNAME", Global.GetString("Parent Service Class Name"));
            TrlUtil.SetColumnCaption(dt, "COLLECTAGGACTDATA", Global.GetString("Collect Aggregate Activity Data"));
            TrlUtil.SetColumnCaption(dt, "COLLECTACTDATA", Global.GetString("Collect Activity Data"));
            TrlUtil.SetColumnCaption(dt, "COLLECTACTPARTITION", Global.GetString("Collect Activity Partition"));
            TrlUtil.SetColumnCaption(dt, "CREATE_TIME", Global.GetString("Create Time"));
            TrlUtil.SetColumnCaption(dt, "ALTER_TIME", Global.GetString("Alter Time"));
            TrlUtil.SetColumnCaption(dt, "REMARKS", Global.GetString("Remarks"));
            // Runs after captioning, so only cell values change here, not column names.
            DescribeWorkloadPropertiesColumns(dt);

        }

        /// <summary>
        /// Replace the coded values of the Properties with readable text
        /// </summary>
        private static void DescribeWorkloadPropertiesColumns(FastTable dt)
        {
            // Each coded column is checked on every row. Values are trimmed before matching, and a
            // code not listed is left as it is. For example, ENABLED "Y" becomes "True", while
            // ALLOWACCESS "Y" becomes "Yes".
            foreach (FastRow dr in dt.Rows)
            {
                if (dt.Columns.Contains("ENABLED"))
                {
                    switch (dr["ENABLED"].ToString().Trim())
                    {
                        case "Y":
                            dr["ENABLED"] = Global.GetString("True");
                            break;
                        case "N":
                            dr["ENABLED"] = Global.GetString("False");
                            break;
                    }
                }

                if (dt.Columns.Contains("ALLOWACCESS"))
                {
                    switch (dr["ALLOWACCESS"].ToString().Trim())
                    {
                        case "Y":
                            dr["ALLOWACCESS"] = Global.GetString("Yes");
                            break;
                        case "N":
                            dr["ALLOWACCESS"] = Global.GetString("No");
                            break;
                    }
                }

                if (dt.Columns.Contains("collectaggactdata"))
                {
                    switch (dr["collectaggactdata"].ToString().Trim())
                    {
                        case "B":
                            dr["collectaggactdata"] = Global.GetString("Collect Base Aggregate Activity Data");
                            break;
                        case "E":
                            dr["collectaggactdata"] = Global.GetString("Collect Extended Aggregate Activity Data");
                            break;
                        case "N":
                            dr["collectaggactdata"] = Global.GetString("None");
                            break;
                    }
                }

                if (dt.Columns.Contains("collectactdata"))
                {
                    switch (dr["collectactdata"].ToString().Trim())
                    {
                        // Covers the codes D, N, S, V, W and X; any other value stays unchanged.
                        case "D":
                            dr["collectactdata"] = Global.GetString("Activity Data With Details");
                            break;
                        case "N":
                            dr["collectactdata"] = Global.GetString("None");
                            break;
                        case "S":
                            dr["collectactdata"] = Global.GetString("Activity Data With Details and Section Environment");
                            break;
                        case "V":
                            dr["collectactdata"] = Global.GetString("Activity Data With Details and Values");
                            break;
                        case "W":
                            dr["collectactdata"] = Global.GetString("Activity Data Without Details");
                            break;
                        case "X":
                            dr["collectactdata"] = Global.GetString("Activity Data With Details, Section Environment and Values");
                            break;
                    }
                }

                if (dt.Columns.Contains("collectactpartition"))
                {
                    switch (dr["collectactpartition"].ToString().Trim())
                    {
                        // C and D are the only codes translated for this column.
                        case "C":
                            dr["collectactpartition"] = Global.GetString("Database Partition of the Coordinator of the Activity");
                            break;
                        case "D":
                            dr["collectactpartition"] = Global.GetString("All Database Partitions");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Query for the :ConnectionAttributes- Done
        /// </summary>
        public static void ConnectionAttrQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);

            if (dt == null)
                return;
            // Only captions change here; attribute values are shown as the query returns them.
            TrlUtil.SetColumnCaption(dt, "CONNATTRTYPE", Global.GetString("Type"));
            TrlUtil.SetColumnCaption(dt, "CONNATTRVALUE", Global.GetString("Value"));
        }

        /// <summary>
        /// Query for the Grants - Done
        /// </summary>
        public static void GrantsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);

            if (dt == null)
                return;
            TrlUtil.SetColumnCaption(dt, "GRANTOR", Global.GetString("Grantor"));
            TrlUtil.SetColumnCaption(dt, "GRANTORTYPE", Global.GetString("Grantor Type"));
            TrlUtil.SetColumnCaption(dt, "GRANTEE", Global.GetString("Grantee"));
            TrlUtil.SetColumnCaption(dt, "GRANTEETYPE", Global.GetString("Grantee Type"));
            TrlUtil.SetColumnCaption(dt, "USAGEAUTH", Global.GetString("Usage Authorization"));
        }

        /// <summary>
        /// Query for the Script - Done
        /// </summary>
        public static void ScriptQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            // Returns early when there is no table, or when the table lacks the TEXT column
            // produced by the script query.
            if (dt == null || dt.Columns.Contains(sText) == false)
                return;

            // Only the first row is considered.
            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow dr = (FastRow)dt.Rows[0];
                // A non-empty TEXT returned by the query is kept; only a null or empty value is
                // replaced by the generated script.
                if (dr[sText].Equals(DBNull.Value) || dr[sText].ToString().Length == 0)
                    dr[sText] = BuildScript(dt);
            }
        }

        /// <summary>
        /// Create a trl for the Create Code
        /// </summary>
        public static ITrl ScriptTrl
                 (
                 string uri, IConnection conn, string description)
        {
            ITrl TrlRet;
            // Unlike CreateScriptTrl, this returns a DB2ScriptTrl and does not use sqlScript or
            // ScriptQueryDone.
            TrlRet = new DB2ScriptTrl(uri, conn);
            return TrlRet;
        }

        /// <summary>
        /// Build a create statement for the workload
        /// </summary>
        public static string BuildScript(FastTable dt)
        {
            // Uses only the first row's trimmed WORKLOADNAME. For "WL1  " the result is "CREATE
            // WORKLOAD " plus the DoubleQuote form of "WL1" plus the configured terminator. An
            // empty table yields "Script not available." instead.
            StringBuilder sb = new StringBuilder();
            string workloadName="";
            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow dr = (FastRow)dt.Rows[0];
                workloadName = DB2TrlParser.DoubleQuote(dr["WORKLOADNAME"].ToString().Trim());
                  sb.Append("CREATE " + sDB2ObjectType.ToUpper() + " " + workloadName + DB2Settings.Instance.StatementTerminator);
            }
            else
            {
                sb.Append("Script not available.");
            }
            return sb.ToString();
        }


        protected override object EncapsulateData(object data)
        {
            // Wraps this node's fetched data in an AccessObjectCache bound to the node.
            return new AccessObjectCache(this, data);
        }

        /// <summary>
        /// The Object's Description
        /// </summary>
        public override string Description
        {
            get
            {
                // Recomputed from Location on every get, for example "Workload WL1". The setter
                // discards any assigned value.
                TrlParser parser = new TrlParser(Location);
                return string.Format(sDB2ObjectType + " {0}", parser.DatabaseObject);
            }

            set
            {
            }
        }

        public override bool InSchema
        {
            get
            {
                return false;
            }

        }

        public string GetDropSql(Object optons)
        {
            TrlParser parser = new TrlParser(Location);
            // Builds "DROP WORKLOAD", the quoted, trimmed name parsed from Location, and the
            // configured statement terminator.
            return "DROP " + sDB2ObjectType.ToUpper() + " " + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }

        public override string Source
        {
            get
            {
                // For system workloads this returns a fixed notice and skips base.Source.
                if (SystemObject)
                {
                    return Global.GetString("-- WLM System Objects are not supported in this release");
                }
                return base.Source;
            }
        }

        #region private vars

        static private Sql sqlProperties;
        static private Sql sqlScript;
        static private Sql sqlGrants;
        static private Sql sqlConnectionAttributes;
        /// <summary>
        /// Upper-case name of the Text alias in the script query, as DB2 returns it.
        /// </summary>
        static string sText = "TEXT";
        static string sDB2ObjectType = "Workload";
        /// <summary>
        /// Null unless the three-argument constructor supplied an id; in that case the attribute
        /// and grant queries fall back to matching by name.
        /// </summary>
        private readonly string m_workloadID;
        #endregion
    }
    #endregion WorkloadTrl Class
}
