/*
 * Represents a single DB2 workload-management threshold and builds the views, DROP statement and
 * fallback CREATE script shown for it. On a "DB2" connection, a name starting with SYSDEFAULT
 * marks the node as a system object; that removes the script history child and replaces Source
 * with a notice. The properties and script views are ShowListTrl nodes that run the static queries
 * prepared by Init. Each view binds the threshold name to the query's "?" and gets a QueryDone
 * handler that post-processes the result. PropertiesQueryDone relabels columns and turns catalog
 * codes into readable text, while ScriptQueryDone fills an empty script column from BuildScript.
 * Because those factories read static fields, Init must run before either view is created.
 */
using System;
using Quest.Toad.Db;
using System.Text;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.DB2.Dov;
using System.Collections.Generic;
using Quest.Toad.DB2.Settings;

namespace Quest.Toad.DB2.Trl.WLMAdmin.Threshold
{
    public sealed class ThresholdTrl : DB2ObjectTrl, Quest.Toad.Trl.ITrlDrop, Quest.Toad.Trl.ITrlSource
    {
        /// <summary>
        /// Set only by Init; both are null until then, and the factory methods would hand that null
        /// to the view.
        /// </summary>
        private static Sql sqlProperties;
        private static Sql sqlScript;
        /// <summary>
        /// The name of the script column that ScriptQueryDone fills. It matches the unquoted alias
        /// "Text" in sqlScript, which DB2 folds to upper case.
        /// </summary>
        private static string sText = "TEXT";
        /// <summary>
        /// Supplies the word used in Description, the CREATE script and the DROP statement.
        /// </summary>
        private static string sDB2ObjectType = "Threshold";

        public ThresholdTrl(String trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 701;

            // The null check must come first because StartsWith would throw on a null object name.
            if (Parser.DatabaseObject != null
                && conn.Type == "DB2"
                && Parser.DatabaseObject.StartsWith("SYSDEFAULT"))
            {
                SystemObject = true;
            }
        }


        protected internal override TrlCollection CreateTlrCollection()
        {
            var trls = new TrlCollection();

            // The properties view is always present; its description is this node's Description,
            // for example "Threshold MYTHR".
            trls.Add(CreatePropertiesTrl(Location + "/PROPERTIES", Connection, Description));

            // System objects get no script history child.
            if (!SystemObject)
            {
                trls.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            }

            return trls;
        }


        public static ITrl CreatePropertiesTrl(string uri, IConnection conn, string description)
        {
            // The parser pulls the object name out of the view's uri, and that name fills the
            // single "?" in the properties query.
            var t = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
            var parser = new TrlParser(uri);

            t.Sql = sqlProperties;
            t.Name = Quest.Toad.DB2.Common.GlobalString.Properties;
            t.Description = description;
            t.HelpFile = "Toad.chm";
            t.HelpTopic = "1003";
            t.Parameters = new object[] { parser.DatabaseObject };
            // The static handler runs after the query completes and rewrites the result table in
            // place.
            t.QueryDone += new EventHandler(PropertiesQueryDone);

            return t;
        }


        public static ITrl DataTrl(string uri, IConnection conn, string description)
        {
            return TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
        }


        public static ITrl CreateScriptTrl(string uri, IConnection conn, string description)
        {
            // Built the same way as the properties view, but with the script control, the script
            // query and the script post-processing handler.
            var t = new ShowListTrl(uri, conn, ObjectScriptViewControl.CreateControlSqlScript, null);
            var parser = new TrlParser(uri);

            t.Sql = sqlScript;
            t.Name = Quest.Toad.DB2.Common.GlobalString.Script;
            t.Description = description;
            t.HelpFile = "Toad.chm";
            t.HelpTopic = "1010";
            t.Parameters = new object[] { parser.DatabaseObject };
            t.QueryDone += new EventHandler(ScriptQueryDone);

            return t;
        }


        public static void PropertiesQueryDone(object sender, EventArgs e)
        {
            // Nothing is done when the sender yields no table.
            var dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            TrlUtil.SetColumnCaption(dt, "ThresholdName", Global.GetString("Name"));
            TrlUtil.SetColumnCaption(dt, "Origin", Global.GetString("Origin"));
            TrlUtil.SetColumnCaption(dt, "ThresholdPredicate", Global.GetString("Threshold Predicate"));
            TrlUtil.SetColumnCaption(dt, "Domain", Global.GetString("Domain"));
            // STATEMENTTEXT is selected only by the second query text that Init adds to
            // sqlProperties.
            TrlUtil.SetColumnCaption(dt, "STATEMENTTEXT", Global.GetString("SQL Statement"));
            TrlUtil.SetColumnCaption(dt, "Enforcement", Global.GetString("Enforcement"));
            TrlUtil.SetColumnCaption(dt, "Queuing", Global.GetString("Queuing"));
            TrlUtil.SetColumnCaption(dt, "MaxValue", Global.GetString("Max Value"));
            TrlUtil.SetColumnCaption(dt, "QueueSize", Global.GetString("Queue Size"));
            TrlUtil.SetColumnCaption(dt, "CollectActData", Global.GetString("Collect Activity Data"));
            TrlUtil.SetColumnCaption(dt, "CollectActPartition", Global.GetString("Collect Activity Partition"));
            TrlUtil.SetColumnCaption(dt, "Execution", Global.GetString("Execution"));
            TrlUtil.SetColumnCaption(dt, "Enabled", Global.GetString("Enabled"));
            TrlUtil.SetColumnCaption(dt, "Create_Time", Global.GetString("Create Time"));
            TrlUtil.SetColumnCaption(dt, "Alter_Time", Global.GetString("Alter Time"));
            TrlUtil.SetColumnCaption(dt, "Remarks", Global.GetString("Remarks"));

            // Code translation runs after the captions are set and works on every row of the
            // table.
            DescribeWorkloadPropertiesColumns(dt);
        }
        private static void DescribeWorkloadPropertiesColumns(FastTable dt)
        {
            // For each row, every coded column present in the table is trimmed and replaced by
            // descriptive text. A code not listed in a switch is left as the catalog returned it,
            // and the Contains check is repeated for each row.
            foreach (FastRow row in dt.Rows)
            {
                #region Collect Activity Data
                if (dt.Columns.Contains("CollectActData"))
                {
                    String s = row["CollectActData"].ToString().Trim();

                    switch (s)
                    {
                        case ("D"):
                            row["CollectActData"] = Global.GetString("Activity data with details");
                            break;
                        case ("N"):
                            row["CollectActData"] = Global.GetString("None");
                            break;
                        case ("S"):
                            row["CollectActData"] = Global.GetString("Activity data with details and section environment");
                            break;
                        case ("V"):
                            row["CollectActData"] = Global.GetString("Activity data with details and values");
                            break;
                        case ("W"):
                            row["CollectActData"] = Global.GetString("Activity data without details");
                            break;
                        case ("X"):
                            row["CollectActData"] = Global.GetString("Activity data with details, section environment, and values");
                            break;
                    }
                }
                #endregion
                #region Collect Activity Partition
                if (dt.Columns.Contains("CollectActPartition"))
                {
                    String s = row["CollectActPartition"].ToString().Trim();

                    switch (s)
                    {
                        case ("C"):
                            row["CollectActPartition"] = Global.GetString("Database partition of the coordinator of the activity");
                            break;
                        case ("D"):
                            row["CollectActPartition"] = Global.GetString("All database partitions");
                            break;
                    }
                }
                #endregion
                #region Domain
                // For example "SB" becomes "Service subclass" and "SQ" becomes "Statement text".
                if (dt.Columns.Contains("Domain"))
                {
                    String s = row["Domain"].ToString().Trim();

                    switch (s)
                    {
                        case ("DB"):
                            row["Domain"] = Global.GetString("Database");
                            break;
                        case ("SB"):
                            row["Domain"] = Global.GetString("Service subclass");
                            break;
                        case ("SP"):
                            row["Domain"] = Global.GetString("Service superclass");
                            break;
                        case ("WA"):
                            row["Domain"] = Global.GetString("Work action set");
                            break;
                        case ("WD"):
                            row["Domain"] = Global.GetString("Workload definition");
                            break;
                        case ("SQ"):
                            row["Domain"] = Global.GetString("Statement text");
                            break;
                    }
                }
                #endregion
                #region Enabled
                if (dt.Columns.Contains("Enabled"))
                {
                    String s = row["Enabled"].ToString().Trim();

                    switch (s)
                    {
                        case ("N"):
                            row["Enabled"] = Global.GetString("Disabled");
                            break;
                        case ("Y"):
                            row["Enabled"] = Global.GetString("Enabled");
                            break;
                    }
                }
                #endregion
                #region Enforcement
                if (dt.Columns.Contains("Enforcement"))
                {
                    String s = row["Enforcement"].ToString().Trim();

                    switch (s)
                    {
                        case ("D"):
                            row["Enforcement"] = Global.GetString("Database");
                            break;
                        case ("P"):
                            row["Enforcement"] = Global.GetString("Member");
                            break;
                        case ("W"):
                            row["Enforcement"] = Global.GetString("Workload occurrence");
                            break;
                    }
                }
                #endregion
                #region Execution
                if (dt.Columns.Contains("Execution"))
                {
                    String s = row["Execution"].ToString().Trim();

                    switch (s)
                    {
                        case ("C"):
                            row["Execution"] = Global.GetString("Execution continues");
                            break;
                        case ("F"):
                            row["Execution"] = Global.GetString("Application is forced off the system");
                            break;
                        case ("R"):
                            row["Execution"] = Global.GetString("Execution is remapped to a different service subclass");
                            break;
                        case ("S"):
                            row["Execution"] = Global.GetString("Execution stops");
                            break;
                    }
                }
                #endregion
                #region Origin
                if (dt.Columns.Contains("Origin"))
                {
                    String s = row["Origin"].ToString().Trim();

                    switch (s)
                    {
                        case ("U"):
                            row["Origin"] = Global.GetString("Threshold was created by a user");
                            break;
                        case ("W"):
                            row["Origin"] = Global.GetString("Threshold was created through a work action set");
                            break;
                    }
                }
                #endregion
                #region Queue Size
                if (dt.Columns.Contains("QueueSize"))
                {
                    String s = row["QueueSize"].ToString().Trim();

                    // Only the value "Y" is rewritten here; any other queue size keeps its catalog
                    // value.
                    if (s != null && s == "Y")
                    {
                        row["QueueSize"] = Global.GetString("-1");
                    }
                }
                #endregion
                #region Queuing
                if (dt.Columns.Contains("Queuing"))
                {
                    String s = row["Queuing"].ToString().Trim();

                    switch (s)
                    {
                        case ("N"):
                            row["Queuing"] = Global.GetString("The threshold is not queuing");
                            break;
                        case ("Y"):
                            row["Queuing"] = Global.GetString("The threshold is queuing");
                            break;
                    }
                }
                #endregion
            }
        }

        public static void ScriptQueryDone(object sender, EventArgs e)
        {
            var dt = TrlUtil.GetDataTable(sender);
            // The handler leaves the table untouched unless it has the TEXT column.
            if (dt == null || !dt.Columns.Contains(sText)) return;

            // Only the first row is considered, since the query selects one threshold by name.
            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow row = (FastRow)dt.Rows[0];

                // A script already present in the column is kept; only a null or empty value is
                // replaced by the built text.
                if (row[sText].Equals(DBNull.Value) || row[sText].ToString().Length == 0)
                {
                    row[sText] = BuildScript(dt);
                }
            }
        }

        public static ITrl ScriptTrl(string uri, IConnection conn, string description)
        {
            return new DB2ScriptTrl(uri, conn);
        }

        /// <summary>
        /// Uses only the first row. For example, name MYTHR with MAXVALUE 100 yields CREATE
        /// THRESHOLD, the name as returned by DoubleQuote, "    HIGH BIN VALUE 100", then the
        /// configured statement terminator. An empty table yields "Script not available.".
        /// </summary>
        public static string BuildScript(FastTable dt)
        {
            var script = new StringBuilder();

            String thresholdName = "";
            String highBinValue = "";

            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow row = (FastRow)dt.Rows[0];

                thresholdName = DB2TrlParser.DoubleQuote(row["THRESHOLDNAME"].ToString().Trim());
                highBinValue = row["MAXVALUE"].ToString().Trim();

                script.Append(
                    "CREATE " + sDB2ObjectType.ToUpper()
                    + " " + thresholdName
                    + "    HIGH BIN VALUE " + highBinValue
                    + Quest.Toad.DB2.DB2Settings.Instance.StatementTerminator);
            }
            else
            {
                script.Append("Script not available.");
            }

            return script.ToString();
        }

        public static void Init()
        {

            // The first text is tagged "DB2" and "9.5". It joins service classes, work actions and
            // workloads into one derived table on DOMAINID and filters by the bound threshold
            // name.
            sqlProperties = new Sql(typeof(ThresholdTrl),
               "ShowThresholdProperties", "Show Threshold Properties",
               @"SELECT T.THRESHOLDNAME, t.COLLECTACTDATA, T.COLLECTACTPARTITION, T.DOMAIN, T.ENABLED,
          T.ENFORCEMENT, T.EXECUTION, T.MAXVALUE, T.ORIGIN, T.QUEUESIZE, T.QUEUING, 
          T.THRESHOLDPREDICATE, T.CREATE_TIME, T.ALTER_TIME, T.REMARKS
          FROM SYSCAT.THRESHOLDS T 
          LEFT JOIN (
          SELECT SERVICECLASSNAME DN, PARENTSERVICECLASSNAME PN, SERVICECLASSID ID  FROM SYSCAT.SERVICECLASSES
          UNION ALL
          SELECT ACTIONNAME DN, CAST(NULL as char(1)) AS PN, ACTIONID ID FROM SYSCAT.WORKACTIONS
          UNION ALL
          SELECT WORKLOADNAME DN, CAST(NULL as char(1)) AS PN, WORKLOADID ID  FROM SYSCAT.WORKLOADS) D
          ON T.DOMAINID = D.ID
          WHERE T.THRESHOLDNAME = ?
          FOR READ ONLY WITH UR",
              "DB2",
              "9.5");

            // A second text tagged "10.0" is added to the same Sql object. It joins each catalog
            // separately and also selects the statement text as STATEMENTTEXT; the block comment
            // inside it is SQL and is not executed.
            sqlProperties.Add(
               @"SELECT T.THRESHOLDNAME, t.COLLECTACTDATA, T.COLLECTACTPARTITION, T.DOMAIN, ST.TEXT AS STATEMENTTEXT, T.ENABLED,
          T.ENFORCEMENT, T.EXECUTION, T.MAXVALUE, T.ORIGIN, T.QUEUESIZE, T.QUEUING, 
          T.THRESHOLDPREDICATE, T.CREATE_TIME, T.ALTER_TIME, T.REMARKS
/*, T.CHECKINTERVAL, T.VIOLATIONRECORDLOGGED, 
  RMSC.SERVICECLASSNAME AS REMAPSERVICECLASSNAME,  
  SC.SERVICECLASSNAME, SC.PARENTSERVICECLASSNAME, WA.ACTIONNAME, WL.WORKLOADNAME*/
  FROM SYSCAT.THRESHOLDS T 
  LEFT JOIN SYSCAT.SERVICECLASSES RMSC ON RMSC.SERVICECLASSID = T.REMAPSCID
  LEFT JOIN SYSCAT.SERVICECLASSES SC ON SC.SERVICECLASSID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKACTIONS WA ON WA.ACTIONID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKLOADS WL ON WL.WORKLOADID = T.DOMAINID
  LEFT JOIN SYSCAT.STATEMENTTEXTS ST ON ST.TEXTID = T.DOMAINID
          WHERE T.THRESHOLDNAME = ?
          FOR READ ONLY WITH UR", "DB2",
          "10.0");

            // The script query returns the domain name and parent name plus an empty Text column,
            // which ScriptQueryDone later fills.
            sqlScript = new Sql(typeof(ThresholdTrl),
                "ShowThresholdScript", "Show Threshold Script",
                @"SELECT T.THRESHOLDNAME, t.COLLECTACTDATA, T.COLLECTACTPARTITION, T.DOMAIN, T.ENABLED,
          T.ENFORCEMENT, T.EXECUTION, T.MAXVALUE, T.ORIGIN, T.QUEUESIZE, T.QUEUING, T.REMARKS,
          T.THRESHOLDPREDICATE, T.CREATE_TIME, T.ALTER_TIME, D.DN, D.PN, '' as Text
          FROM SYSCAT.THRESHOLDS T 
          LEFT JOIN (
          SELECT SERVICECLASSNAME DN, PARENTSERVICECLASSNAME PN, SERVICECLASSID ID  FROM SYSCAT.SERVICECLASSES
          UNION ALL
          SELECT ACTIONNAME DN, CAST(NULL as char(1)) AS PN, ACTIONID ID FROM SYSCAT.WORKACTIONS
          UNION ALL
          SELECT WORKLOADNAME DN, CAST(NULL as char(1)) AS PN, WORKLOADID ID  FROM SYSCAT.WORKLOADS) D
          ON T.DOMAINID = D.ID
          WHERE T.THRESHOLDNAME = ?
          FOR READ ONLY WITH UR",
                "DB2",
                "9.5");
        }


        /// <summary>
        /// Computed from Location on every read, for example "Threshold MYTHR"; the setter discards
        /// whatever is assigned.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser t = new TrlParser(Location);

                return string.Format(sDB2ObjectType + " {0}", t.DatabaseObject);
            }
            set
            {
            }
        }

        public override bool InSchema
        {
            get { return false; }
        }

        /// <summary>
        /// The name is parsed from Location and trimmed before quoting, giving DROP THRESHOLD, the
        /// quoted name and the terminator.
        /// </summary>
        public string GetDropSql(object optons)
        {
            var t = new TrlParser(Location);

            return "DROP " + sDB2ObjectType.ToUpper() + " " + DB2TrlParser.DoubleQuote(t.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }

        /// <summary>
        /// A system object gets the notice text in place of the base source.
        /// </summary>
        public override string Source
        {
            get
            {
                if (SystemObject)
                {
                    return Global.GetString("-- WLM System Objects are not supported in this release");
                }
                else
                    return base.Source;
            }
        }
    }
}
