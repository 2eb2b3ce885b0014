/*
 * Represents one histogram template node. It builds the template's child nodes, supplies its drop
 * statement, source and description, and formats the query results those children show.
 * CreateTlrCollection adds a properties list, three usage lists that share one query and differ
 * only in the OBJECTTYPE code they bind, and, unless the template is a system object, a script
 * history node. Each child is a ShowListTrl whose QueryDone handler captions or hides columns and
 * turns single-letter histogram type codes into readable text. The static Sql objects are set only
 * by Init, which must run before any child is created.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.WLMAdmin.Histogram
{
    public sealed class HistogramTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        /// <summary>
        /// Bound as the first parameter of every usage query this node creates.
        /// </summary>
        private readonly string m_histogramID;
        static string sText = "TEXT";
        static string sDB2ObjectType = "Histogram Template";
        private static Sql sqlProperties;
        private static Sql sqlScript;
        private static Sql sqlUsage;
        

        #region ITrl Members

        public HistogramTrl(String trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 698;
            // Templates whose names start with SYSDEFAULT on a "DB2" connection are flagged as
            // system objects. That flag drops the script history child and replaces Source with a
            // notice.
            if (conn.Type == "DB2" && Parser.DatabaseObject != null && Parser.DatabaseObject.StartsWith("SYSDEFAULT"))
            {
                SystemObject = true;
            }
        }

        public HistogramTrl(String trl, IConnection conn, string histogramId)
            : this(trl, conn)
        {
            // Only this constructor sets the ID; nodes built with the two-argument constructor
            // pass a null TEMPLATEID, so their usage queries find the template by name.
            m_histogramID = histogramId;
        }
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection children = new TrlCollection();
            // Properties are added first, so they come before the usage lists among the children.
            ITrl propertiesTrl = CreatePropertiesTrl(Location + "/PROPERTIES", Connection, Description);
            children.Add(propertiesTrl);

            // One usage child per OBJECTTYPE code: "b" for service classes, "k" for work actions,
            // "w" for workloads. The code string is bound as the third query parameter, and any
            // other value gets no name and no column handler.
            ITrl useTrltrl = CreateUseTrl(Location + "/Usageb", Connection, Description, "b");
            children.Add(useTrltrl);

            ITrl useTrltrl2 = CreateUseTrl(Location + "/Usagek", Connection, Description, "k");
            children.Add(useTrltrl2);

            ITrl useTrltrl3 = CreateUseTrl(Location + "/Usagew", Connection, Description, "w");
            children.Add(useTrltrl3);
            // System templates get no script history child.
            if (!SystemObject)
            {
                ITrl scriptHistoryTrl = DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection);
                children.Add(scriptHistoryTrl);
            }

            return children;
        }
       
        public ITrl CreateUseTrl(string uri, IConnection conn, string description, string objectType)
        {
            // Usage lists reuse the grants view control and its child factory, and only the query
            // and column handling differ.
            ShowListTrl trl = new ShowListTrl(uri, conn, Quest.Toad.DB2.Dov.ObjectGrantsViewControl.CreateControl, Quest.Toad.DB2.Dov.ObjectGrantsViewControl.CreateChildTrl);
            trl.Sql = sqlUsage;
            trl.Description = description;
            trl.HelpFile = "TS90.chm";
            trl.HelpTopic = GetHelpTopic(conn);
            // Order must match the placeholders in sqlUsage: TEMPLATEID first, then TEMPLATENAME, then OBJECTTYPE.
            trl.Parameters = new object[] { m_histogramID, Parser.DatabaseObject, objectType}; 
            // Each code gets its own QueryDone handler, which keeps visible only the name columns
            // for that kind of object.
            if (objectType == "b")
            {
                trl.QueryDone += UsagebQueryDone;
                trl.Name = Global.GetString("Service Classes");
            }
            else if(objectType == "k")
            {
                trl.QueryDone += UsagekQueryDone;
                trl.Name = Global.GetString("Work Actions");
            }
            else if(objectType == "w")
            {
                trl.QueryDone += UsagewQueryDone;
                trl.Name = Global.GetString("Workloads");
            }
            return trl;
        }

        /// <summary>
        /// Static, so it needs no instance; the object name parsed from the given URI is bound as
        /// the single TEMPLATENAME parameter of sqlProperties.
        /// </summary>
        public static ITrl CreatePropertiesTrl(String uri, IConnection conn, String description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, Quest.Toad.DB2.Dov.ObjectInfoViewControl.CreateControl, null);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlProperties;
            trl.Name = GlobalString.Properties;
            trl.Description = description;
            trl.HelpFile = "TS90.chm";
            trl.HelpTopic = GetHelpTopic(conn);
            trl.Parameters = new object[] { parser.DatabaseObject  };
            trl.QueryDone += PropertiesQueryDone;
            return trl;
        }

        /// <summary>
        /// The description argument is not used; this delegates to the generic table data view with
        /// a fixed help file and topic.
        /// </summary>
        public static ITrl DataTrl(String uri, IConnection conn, String description)
        {
            return Quest.Toad.Dov.TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
        }
        /// <summary>
        /// Pairs sqlScript, whose TEXT column starts empty, with ScriptQueryDone, which fills that
        /// column from the row values.
        /// </summary>
        public static ITrl CreateScriptTrl(String uri, IConnection conn, String description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, Quest.Toad.DB2.Dov.ObjectScriptViewControl.CreateControlSqlScript, null);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlScript;
            trl.Name = GlobalString.Script;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1010";
            trl.Parameters = new object[] { parser.DatabaseObject };
            trl.QueryDone += ScriptQueryDone;
            return trl;
        }

		
        public static void UsagebQueryDone(object sender, EventArgs e)
        {
            // Each handler returns without change when no table can be taken from the sender.
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // Service-class usage: captions the service class columns and hides the work action
            // and workload columns.
            TrlUtil.SetColumnCaption(dt, "HISTOGRAMTYPE", Global.GetString("Histogram Type"));
            TrlUtil.SetColumnCaption(dt, "SERVICECLASSNAME", Global.GetString("Service Class Name"));
            TrlUtil.SetColumnCaption(dt, "PARENTSERVICECLASSNAME", Global.GetString("Parent Service Class Name"));
            TrlUtil.HideColumn(dt, "WORKACTIONNAME");
            TrlUtil.HideColumn(dt, "WORKACTIONSETNAME");
            TrlUtil.HideColumn(dt, "WORKLOADNAME");
            DescribeWorkloadPropertiesColumns(dt);            
        }

        public static void UsagekQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // Work-action usage: captions the work action columns and hides the service class and
            // workload columns.
            TrlUtil.SetColumnCaption(dt, "HISTOGRAMTYPE", Global.GetString("Histogram Type"));
            TrlUtil.SetColumnCaption(dt, "WORKACTIONNAME", Global.GetString("Work Action Name"));
            TrlUtil.SetColumnCaption(dt, "WORKACTIONSETNAME", Global.GetString("Work Action Set Name"));
            TrlUtil.HideColumn(dt, "SERVICECLASSNAME");
            TrlUtil.HideColumn(dt, "PARENTSERVICECLASSNAME");
            TrlUtil.HideColumn(dt, "WORKLOADNAME");
            DescribeWorkloadPropertiesColumns(dt);
        }

        public static void UsagewQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // Workload usage: captions the workload column and hides the work action and service
            // class columns.
            TrlUtil.SetColumnCaption(dt, "HISTOGRAMTYPE", Global.GetString("Histogram Type"));
            TrlUtil.SetColumnCaption(dt, "WORKLOADNAME", Global.GetString("Workload Name"));
            TrlUtil.HideColumn(dt, "WORKACTIONNAME");
            TrlUtil.HideColumn(dt, "WORKACTIONSETNAME");
            TrlUtil.HideColumn(dt, "SERVICECLASSNAME");
            TrlUtil.HideColumn(dt, "PARENTSERVICECLASSNAME");            
            DescribeWorkloadPropertiesColumns(dt);
        }
        
        /// <summary>
        /// Returns "1003" for any connection; the argument is not read.
        /// </summary>
        public static string GetHelpTopic(Quest.Toad.Db.IConnection connection)
        {
            string helpTopic = "1003";
            return helpTopic;
        }

        public static void PropertiesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }
            // Captions are keyed by the column names in the sqlProperties select list.
            TrlUtil.SetColumnCaption(dt, "TEMPLATENAME", Global.GetString("Name"));
            TrlUtil.SetColumnCaption(dt, "TEMPLATEID", Global.GetString("ID"));
            TrlUtil.SetColumnCaption(dt, "NUMBINS", Global.GetString("Num Bins"));
            TrlUtil.SetColumnCaption(dt, "BINUPPERVALUE", Global.GetString("High Bin Value"));
            TrlUtil.SetColumnCaption(dt, "CREATE_TIME", Global.GetString("Create Time"));
            TrlUtil.SetColumnCaption(dt, "AlTER_TIME", Global.GetString("Alter Time"));
            TrlUtil.SetColumnCaption(dt, "REMARKS", Global.GetString("Remarks"));


            DescribeWorkloadPropertiesColumns(dt);
        }

        /// <summary>
        /// For each row, a trimmed code C, E, I, L, Q or R is replaced by its description; for
        /// example "E" becomes "Activity execution time histogram". Any other code stays as
        /// returned, and a table without HISTOGRAMTYPE is left unchanged.
        /// </summary>
        private static void DescribeWorkloadPropertiesColumns(FastTable dt)
        {
            foreach (FastRow col in dt.Rows)
            {
                if (dt.Columns.Contains("HISTOGRAMTYPE"))
                {
                    switch (col["HISTOGRAMTYPE"].ToString().Trim())
                    {
                        case "C":
                            col["HISTOGRAMTYPE"] = Global.GetString("Activity estimated cost histogram");
                            break;
                        case "E":
                            col["HISTOGRAMTYPE"] = Global.GetString("Activity execution time histogram");
                            break;
                        case "I":
                            col["HISTOGRAMTYPE"] = Global.GetString("Activity interarrival time histogram");
                            break;
                        case "L":
                            col["HISTOGRAMTYPE"] = Global.GetString("Activity life time histogram");
                            break;
                        case "Q":
                            col["HISTOGRAMTYPE"] = Global.GetString("Activity queue time histogram");
                            break;
                        case "R":
                            col["HISTOGRAMTYPE"] = Global.GetString("Request execution time histogram");
                            break;
                    }
                }                

            }
        }
               
        public static void ScriptQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            // TEXT comes from the alias in sqlScript, which DB2 folds to upper case; without that
            // column there is nothing to fill.
            if (dt == null || !dt.Columns.Contains(sText))
            {
                return;
            }
            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow dr = dt.Rows[0];
                // Only a null or empty TEXT in the first row is replaced, so a value already
                // present is kept.
                if ((dr[sText].Equals(DBNull.Value) || dr[sText].ToString().Length == 0))
                {
                    dr[sText] = BuildScript(dt);
                }
            }
        }

        /// <summary>
        /// Reads only the first row. A template with BINUPPERVALUE 500000 yields "CREATE HISTOGRAM
        /// TEMPLATE", the name as returned by DB2TrlParser.DoubleQuote, a line break, "  HIGH BIN
        /// VALUE 500000" and the statement terminator. An empty table gives "Script not available."
        /// </summary>
        public static string BuildScript(FastTable dt)
        {
            StringBuilder sb = new StringBuilder();
            string sHistogramName = "";
            string sBinUpperValue = "";
            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow dr = dt.Rows[0];
                sHistogramName = DB2TrlParser.DoubleQuote(dr["TEMPLATENAME"].ToString().Trim());
                sBinUpperValue = dr["BINUPPERVALUE"].ToString().Trim();
                sb.Append(String.Format("CREATE {0} {1}\r\n  HIGH BIN VALUE {2}{3}", sDB2ObjectType.ToUpper(), sHistogramName, sBinUpperValue, DB2Settings.Instance.StatementTerminator));
            }
            else
            {
                sb.Append("Script not available.");
            }
            return sb.ToString();
        }

        public static void Init()
        {

            // Both single-template queries use the same last-bin join as the list, filtered by
            // TEMPLATENAME.
            sqlProperties = new Sql(
                typeof(HistogramTrl), "ShowHistogramProperties", "Show Histogram Properties",
                @"SELECT HT.TEMPLATENAME, HT.TEMPLATEID, HT.NUMBINS, HB.BINUPPERVALUE, HT.CREATE_TIME,
                              HT.ALTER_TIME, HT.REMARKS
                              FROM SYSCAT.HISTOGRAMTEMPLATES HT
                              INNER JOIN SYSCAT.HISTOGRAMTEMPLATEBINS HB 
                              ON HT.TEMPLATEID = HB.TEMPLATEID AND HT.NUMBINS - 1 = HB.BINID
                              WHERE HT.TEMPLATENAME = ?
                              ORDER BY HT.TEMPLATENAME
                              FOR READ ONLY WITH UR",
                "DB2", "9.5");

            sqlScript = new Sql(
            typeof(HistogramTrl), "ShowHistogramScript", "Show Histogram Script",
            @"SELECT HT.TEMPLATENAME,HB.BINUPPERVALUE, HT.REMARKS, HT.TEMPLATEID, HT.CREATE_TIME,
                              HT.ALTER_TIME, HT.NUMBINS, '' as Text
                              FROM SYSCAT.HISTOGRAMTEMPLATES HT
                              INNER JOIN SYSCAT.HISTOGRAMTEMPLATEBINS HB 
                              ON HT.TEMPLATEID = HB.TEMPLATEID AND HT.NUMBINS - 1 = HB.BINID
                              WHERE HT.TEMPLATENAME = ?
                              ORDER BY HT.TEMPLATENAME
                              FOR READ ONLY WITH UR",
            "DB2", "9.5");
            
            // Base usage query for DB2 9.5. The OR lets either the bound TEMPLATEID or the ID
            // looked up by TEMPLATENAME select the rows.
            sqlUsage = new Sql(typeof(HistogramTrl), "ShowHistogramUsage", "Show Histogram Usage",
                              @"SELECT HISTOGRAMTYPE, SERVICECLASSNAME, PARENTSERVICECLASSNAME, WORKACTIONNAME, WORKACTIONSETNAME
                      FROM SYSCAT.HISTOGRAMTEMPLATEUSE 
                      WHERE (TEMPLATEID = ? OR TEMPLATEID = (SELECT TEMPLATEID FROM SYSCAT.HISTOGRAMTEMPLATES WHERE TEMPLATENAME = ?)) and OBJECTTYPE = ?
                      FOR READ ONLY WITH UR",
                      "DB2", "9.5");
            // The DB2 9.7 variant adds WORKLOADNAME, which the workload usage list captions.
            sqlUsage.Add(@"SELECT HISTOGRAMTYPE, SERVICECLASSNAME, PARENTSERVICECLASSNAME, WORKACTIONNAME, WORKACTIONSETNAME, WORKLOADNAME 
                     FROM SYSCAT.HISTOGRAMTEMPLATEUSE 
                     WHERE (TEMPLATEID = ? OR TEMPLATEID = (SELECT TEMPLATEID FROM SYSCAT.HISTOGRAMTEMPLATES WHERE TEMPLATENAME = ?)) and OBJECTTYPE = ?
                     FOR READ ONLY WITH UR", "DB2", "9.7");
            
        }
        #endregion

        #region ITrlApplicableToContainer Members

        /// <summary>
        /// Rebuilt from Location on each read, for example "Histogram Template MYHIST". Assigned
        /// values are discarded.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser parser = new TrlParser(Location);
                return string.Format(sDB2ObjectType + " {0}", parser.DatabaseObject);
            }

            set
            {
            }
        }

        #endregion

        #region ITrlApplicableToContainer Members

        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        #endregion
        #region ITrlDrop Members

        /// <summary>
        /// The options argument is not read. The result is "DROP HISTOGRAM TEMPLATE " followed by
        /// the quoted, trimmed name from Location and the statement terminator.
        /// </summary>
        public string GetDropSql(object optons)
        {
            TrlParser parser = new TrlParser(Location);
            return "DROP " + sDB2ObjectType.ToUpper() + " " + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }

        #endregion

        #region ITrlSource Members

        public override string Source
        {
            get
            {
                // System templates show a notice comment in place of their source.
                if(SystemObject)
                {
                    return Global.GetString("-- WLM System Objects are not supported in this release");
                }
                return base.Source;
            }
        }

        #endregion

    }
}
