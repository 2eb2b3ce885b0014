/*
 * Shows one DB2 service class, identified by the name and optional parent taken from its location.
 * A name starting with SYSDEFAULT on a "DB2" connection marks it as a system object, which hides
 * the script-history child and replaces its source with a notice. The properties and script child
 * views run static queries registered by Init and pass name and parent as the two parameters. When
 * those queries finish, handlers relabel the columns and translate catalog codes into text, or
 * build a CREATE statement when the source column is empty. GetDropSql asks a DB2Scripter factory
 * for DROP text over a connection it borrows and always releases.
 */
using System;
using System.Data;
using ActiproSoftware.SyntaxEditor;
using IBM.Data.DB2;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.ScriptHistory;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2;
using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.Trl.WLMAdmin.ServiceClass
{
	public sealed class ServiceClassTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
	{
		/// <summary>
		/// Parent class name from the first extra location segment. It is null for a top-level
		/// class, or when the constructor returned early. It is used as the second query parameter.
		/// </summary>
		private readonly string sParentServiceClass;
        /// <summary>
        /// Both queries are null until Init runs; the properties and script views copy them when
        /// they are created.
        /// </summary>
        private static Sql sqlProperties;
        private static Sql sqlScript;

        /// <summary>
        /// The LEFT JOIN keeps classes with no histogram template row, leaving TEMPLATENAME and
        /// HISTOGRAMTYPE null. If several template rows match, the class appears once per row.
        /// COALESCE maps a NULL parent on both sides to the same backquote marker, so a NULL
        /// parameter matches a top-level class.
        /// </summary>
        private const string sIBM_DB2_Show_ServiceClassProperties_V9_5 =
            "SELECT * FROM(\r\n" +
            "                              SELECT S.SERVICECLASSNAME, S.PARENTSERVICECLASSNAME, S.ENABLED, \r\n" +
            "                              (CASE WHEN S.AGENTPRIORITY = -32768 THEN 'DEFAULT' ELSE char(S.AGENTPRIORITY) END) AS AGENTPRIOR_STR,\r\n" +
            "                              S.PREFETCHPRIORITY, S.OUTBOUNDCORRELATOR, S.COLLECTAGGACTDATA, S.COLLECTAGGREQDATA, S.COLLECTACTDATA, S.COLLECTACTPARTITION, \r\n" +
            "                              S.CREATE_TIME, S.ALTER_TIME, HT.TEMPLATENAME, HT.HISTOGRAMTYPE, S.REMARKS\r\n" +
            "                              FROM SYSCAT.SERVICECLASSES S \r\n" +
            "                              LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'b' AND S.SERVICECLASSID = HT.OBJECTID) AS S\r\n" +
            "                              WHERE S.SERVICECLASSNAME = ? and COALESCE(S.PARENTSERVICECLASSNAME, CAST('`' AS VARCHAR(128))) = COALESCE(?, CAST('`' AS VARCHAR(128)))\r\n" +
            "                              FOR READ ONLY WITH UR";

        /// <summary>
        /// Same selection as the properties query, plus an empty Text column. DB2 folds the
        /// unquoted alias to TEXT, and ScriptQueryDone later fills that column with generated DDL.
        /// </summary>
        private const string sIBM_DB2_Show_ServiceClass_Source_V9_5 =
            "SELECT * FROM(\r\n" +
            "                          SELECT S.SERVICECLASSNAME, S.PARENTSERVICECLASSNAME, S.ENABLED, \r\n" +
            "                          (CASE WHEN S.AGENTPRIORITY = -32768 THEN 'DEFAULT' ELSE char(S.AGENTPRIORITY) END) AS AGENTPRIOR_STR,\r\n" +
            "                          S.PREFETCHPRIORITY, S.OUTBOUNDCORRELATOR, S.COLLECTAGGACTDATA, S.COLLECTAGGREQDATA, S.COLLECTACTDATA, S.COLLECTACTPARTITION, \r\n" +
            "                          S.CREATE_TIME, S.ALTER_TIME, HT.TEMPLATENAME, HT.HISTOGRAMTYPE, S.REMARKS, '' as Text\r\n" +
            "                          FROM SYSCAT.SERVICECLASSES S \r\n" +
            "                          LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'b' AND S.SERVICECLASSID = HT.OBJECTID) AS S\r\n" +
            "                          WHERE S.SERVICECLASSNAME = ? and COALESCE(S.PARENTSERVICECLASSNAME, '`') = COALESCE(?, '`')\r\n" +
            "                          FOR READ ONLY WITH UR";

        /// <summary>
        /// If the location has no database object, construction stops after setting the image,
        /// leaving the parent null and SystemObject unchanged.
        /// </summary>
        public ServiceClassTrl(string trl, IConnection conn) : base(trl, conn)
		{
			ImageIndex = 699;
			if (Parser.DatabaseObject == null)
			{
				return;
			}
            sParentServiceClass = Parser.Extra != null ? Parser.Extra[0] : null;
            // Only connections of type "DB2" apply the SYSDEFAULT name-prefix test for system
            // objects.
            if (conn.Type == "DB2" && Parser.DatabaseObject.StartsWith("SYSDEFAULT"))
            {
                SystemObject = true;
            }
		}

        /// <summary>
        /// A properties node is always added; script history is added only for non-system classes.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
		{
			TrlCollection col = new TrlCollection();
			col.Add(CreatePropertiesTrl(Location + "/PROPERTIES", Connection, Description));
            if (!SystemObject)
            {
                col.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            }

			return col;
		}

        /// <summary>
        /// The two parameters fill the query's placeholders in order: class name first, then
        /// parent.
        /// </summary>
        public ITrl CreatePropertiesTrl(string uri, IConnection conn, string description)
		{
            ShowListTrl trl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlProperties;
            trl.Name = GlobalString.Properties;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            // An empty or null parent becomes DBNull, so the COALESCE marker matches top-level
            // classes.
            trl.Parameters = new object[] { parser.DatabaseObject, !string.IsNullOrEmpty(sParentServiceClass) ? sParentServiceClass : (object)System.DBNull.Value };
			// Column captions and code translation happen only after the query completes, through
			// PropertiesQueryDone.
			trl.QueryDone += new EventHandler(PropertiesQueryDone);
            return trl;
		}

        /// <summary>
        /// Returns a table-data view bound to topic 1002 of Toad.chm; the description argument is
        /// not passed on.
        /// </summary>
        public static ITrl DataTrl(string uri, IConnection conn, string description)
		{
            return TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
		}

        /// <summary>
        /// Builds the script view over sqlScript; ScriptQueryDone fills in the DDL text after the
        /// query.
        /// </summary>
        public ITrl CreateScriptTrl(string uri, IConnection conn, string description)
		{
            ShowListTrl trl = new ShowListTrl(uri, conn, ObjectScriptViewControl.CreateControlSqlScript, null);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlScript;
            trl.Name = GlobalString.Script;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1010";
            // Unlike the properties view, the parent is passed as stored, so it may be null rather
            // than DBNull.
            trl.Parameters = new object[] { parser.DatabaseObject, sParentServiceClass };
            trl.QueryDone += ScriptQueryDone;
            return trl;
		}

        /// <summary>
        /// Does nothing if the sender yields no table. Otherwise it renames columns to readable
        /// captions first and then rewrites coded values.
        /// </summary>
        public static void PropertiesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }
            TrlUtil.SetColumnCaption(dt, "SERVICECLASSNAME", Global.GetString("Name"));
            TrlUtil.SetColumnCaption(dt, "PARENTSERVICECLASSNAME", Global.GetString("Parent Service Class Name"));
            TrlUtil.SetColumnCaption(dt, "ENABLED", Global.GetString("Enabled"));
            TrlUtil.SetColumnCaption(dt, "AGENTPRIOR_STR", Global.GetString("Agent Priority"));
            TrlUtil.SetColumnCaption(dt, "PREFETCHPRIORITY", Global.GetString("Prefetch Priority"));
            TrlUtil.SetColumnCaption(dt, "OUTBOUNDCORRELATOR", Global.GetString("Outbound Correlator"));
            TrlUtil.SetColumnCaption(dt, "COLLECTAGGACTDATA", Global.GetString("Collect Aggregate Activity Data"));
            TrlUtil.SetColumnCaption(dt, "COLLECTAGGREQDATA", Global.GetString("Collect Aggregate Request Data"));
            TrlUtil.SetColumnCaption(dt, "COLLECTACTDATA", Global.GetString("Collect Activity Data"));
            TrlUtil.SetColumnCaption(dt, "COLLECTACTPARTITION", Global.GetString("Collect Activity Partition"));
            TrlUtil.SetColumnCaption(dt, "CREATE_TIME", Global.GetString("Create Time"));
            TrlUtil.SetColumnCaption(dt, "ALTER_TIME", Global.GetString("Alter Time"));
            TrlUtil.SetColumnCaption(dt, "TEMPLATENAME", Global.GetString("Template Name"));
            TrlUtil.SetColumnCaption(dt, "HISTOGRAMTYPE", Global.GetString("Histogram Type"));
            TrlUtil.SetColumnCaption(dt, "REMARKS", Global.GetString("Remarks"));

            DescribeWorkloadPropertiesColumns(dt);
        }

        /// <summary>
        /// Each column is checked for presence on every row, so a result set missing a column is
        /// skipped for it. Codes not listed, including the empty string a DB NULL turns into, are
        /// left unchanged.
        /// </summary>
        private static void DescribeWorkloadPropertiesColumns(FastTable dt)
        {
            foreach(FastRow r in dt.Rows)
            {
                if (dt.Columns.Contains("ENABLED"))
                {
                    string sValue = r["ENABLED"].ToString().Trim();
                    switch(sValue)
                    {
                        case "N":
                            r["ENABLED"] = Global.GetString("Disabled");
                            break;
                        case "Y":
                            r["ENABLED"] = Global.GetString("Enabled");
                            break;
                    }
                }

                if (dt.Columns.Contains("PREFETCHPRIORITY"))
                {
                    string sValue = r["PREFETCHPRIORITY"].ToString().Trim();
                    switch (sValue)
                    {
                        case "H":
                            r["PREFETCHPRIORITY"] = Global.GetString("High");
                            break;
                        case "L":
                            r["PREFETCHPRIORITY"] = Global.GetString("Low");
                            break;
                        case "M":
                            r["PREFETCHPRIORITY"] = Global.GetString("Medium");
                            break;
                    }
                }

                if (dt.Columns.Contains("COLLECTAGGACTDATA"))
                {
                    string sValue = r["COLLECTAGGACTDATA"].ToString().Trim();
                    switch (sValue)
                    {
                        case "B":
                            r["COLLECTAGGACTDATA"] = Global.GetString("Collect base aggregate activity data");
                            break;
                        case "E":
                            r["COLLECTAGGACTDATA"] = Global.GetString("Collect extended aggregate activity data");
                            break;
                        case "N":
                            r["COLLECTAGGACTDATA"] = Global.GetString("None");
                            break;
                    }
                }

                if (dt.Columns.Contains("COLLECTAGGREQDATA"))
                {
                    string sValue = r["COLLECTAGGREQDATA"].ToString().Trim();
                    switch (sValue)
                    {
                        case "B":
                            r["COLLECTAGGREQDATA"] = Global.GetString("Collect base aggregate request data");
                            break;
                        case "N":
                            r["COLLECTAGGREQDATA"] = Global.GetString("None");
                            break;
                    }
                }

                if (dt.Columns.Contains("COLLECTACTDATA"))
                {
                    string sValue = r["COLLECTACTDATA"].ToString().Trim();
                    switch (sValue)
                    {
                        case "D":
                            r["COLLECTACTDATA"] = Global.GetString("Activity data with details");
                            break;
                        case "N":
                            r["COLLECTACTDATA"] = Global.GetString("None");
                            break;
                        case "S":
                            r["COLLECTACTDATA"] = Global.GetString("Activity data with details and section environment");
                            break;
                        case "V":
                            r["COLLECTACTDATA"] = Global.GetString("Activity data with details and values");
                            break;
                        case "W":
                            r["COLLECTACTDATA"] = Global.GetString("Activity data without details");
                            break;
                        case "X":
                            r["COLLECTACTDATA"] = Global.GetString("Activity data with details, section environment, and values");
                            break;
                    }
                }

                if (dt.Columns.Contains("COLLECTACTPARTITION"))
                {
                    string sValue = r["COLLECTACTPARTITION"].ToString().Trim();
                    switch (sValue)
                    {
                        case "C":
                            r["COLLECTACTPARTITION"] = Global.GetString("Database partition of the coordinator of the activity");
                            break;
                        case "D":
                            r["COLLECTACTPARTITION"] = Global.GetString("All database partitions");
                            break;
                    }
                }

                // Translated only if a result set contains this column.
                if (dt.Columns.Contains("COLLECTREQMETRICS"))
                {
                    string sValue = r["COLLECTREQMETRICS"].ToString().Trim();
                    switch (sValue)
                    {
                        case "B":
                            r["COLLECTREQMETRICS"] = Global.GetString("Collect base request metrics");
                            break;
                        case "E":
                            r["COLLECTREQMETRICS"] = Global.GetString("Collect extended request metrics");
                            break;
                        case "N":
                            r["COLLECTREQMETRICS"] = Global.GetString("None");
                            break;
                    }
                }

                // A class with no histogram template has NULL here from the LEFT JOIN; it becomes
                // an empty string, matches no case and stays as it is.
                if (dt.Columns.Contains("HISTOGRAMTYPE"))
                {
                    string sValue = r["HISTOGRAMTYPE"].ToString().Trim();
                    switch (sValue)
                    {
                        case "C":
                            r["HISTOGRAMTYPE"] = Global.GetString("Activity estimated cost histogram");
                            break;
                        case "E":
                            r["HISTOGRAMTYPE"] = Global.GetString("Activity execution time histogram");
                            break;
                        case "I":
                            r["HISTOGRAMTYPE"] = Global.GetString("Activity interarrival time histogram");
                            break;
                        case "L":
                            r["HISTOGRAMTYPE"] = Global.GetString("Activity life time histogram");
                            break;
                        case "Q":
                            r["HISTOGRAMTYPE"] = Global.GetString("Activity queue time histogram");
                            break;
                        case "R":
                            r["HISTOGRAMTYPE"] = Global.GetString("Request execution time histogram");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first row is considered, and it is filled only when its TEXT is null or empty.
        /// A table without a TEXT column is left alone.
        /// </summary>
        public static void ScriptQueryDone(Object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null || !dt.Columns.Contains(sText))
            {
                return;
            }
            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow drow = dt.Rows[0];
                // The query returns '' for TEXT, so on a normal fetch this branch runs and
                // generated DDL replaces the empty value.
                if (drow[sText].Equals(DBNull.Value) || drow[sText].ToString().Length == 0)
                {
                    drow[sText] = BuildScript(dt);
                }
            }
        }

        public static ITrl ScriptTrl(string uri, IConnection conn, string description)
        {
            return new DB2ScriptTrl(uri, conn);
        }

        /// <summary>
        /// For SERVICECLASSNAME SC1, parent P and ENABLED 'N', this yields "CREATE SERVICE CLASS",
        /// the quoted SC1, " UNDER" plus the quoted P, " DISABLE", then the configured statement
        /// terminator. A NULL parent turns into an empty string, so no UNDER clause is written.
        /// </summary>
        public static string BuildScript(FastTable dt)
        {
            System.Text.StringBuilder sbScript = new System.Text.StringBuilder();
            string sTemplateName = string.Empty;
            string sBinValueNumber = string.Empty;
            if (dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                FastRow drow = dt.Rows[0];
                string sParent = drow["PARENTSERVICECLASSNAME"].ToString().Trim();
                sbScript.Append("CREATE " + sDB2ObjectType.ToUpper() + " " + DB2TrlParser.DoubleQuote(drow["SERVICECLASSNAME"].ToString().Trim()));
                if (sParent.Length > 0)
                {
                    sbScript.Append(" UNDER " + DB2TrlParser.DoubleQuote(sParent));
                }
                // Reads the raw catalog code, since this handler does not translate columns; any
                // value other than "N" produces ENABLE.
                sbScript.Append(drow["ENABLED"].ToString().Trim() == "N" ? " DISABLE" : " ENABLE");
                sbScript.Append(DB2Settings.Instance.StatementTerminator);
            }
            else
            {
                // Used when the query returned no rows or no columns.
                sbScript.Append("Script not available.");
            }
            return sbScript.ToString();
        }

        /// <summary>
        /// Registers both queries for the "DB2" type at version 9.5. It must run before
        /// CreatePropertiesTrl or CreateScriptTrl, or those views get a null query.
        /// </summary>
        public static void Init()
        {
            sqlProperties = new Sql(typeof(ServiceClassTrl),
                                    "ShowServiceClassProperties", "Show ServiceClass Properties",
                                    sIBM_DB2_Show_ServiceClassProperties_V9_5, "DB2", "9.5");

            sqlScript = new Sql(typeof(ServiceClassTrl),
                                "ShowServiceClassScript", "Show ServiceClass Script",
                                sIBM_DB2_Show_ServiceClass_Source_V9_5, "DB2", "9.5");
        }

        #region Overriden Properties
        /// <summary>
        /// Upper-cased to "SERVICE CLASS" for the CREATE keyword in BuildScript, and used as-is in
        /// Description.
        /// </summary>
        static string sDB2ObjectType = "Service Class";

        /// <summary>
        /// Re-parses Location on each read, e.g. "Service Class SC1" for object SC1.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser p = new TrlParser(Location);
                string sDescription = string.Format(sDB2ObjectType + " {0}", p.DatabaseObject);
                return sDescription;
            }
            // Assignments are discarded, so the description always comes from the location.
            set { }
        }

        public override bool InSchema
        {
            get { return false; }
        }


        #region ITrlDrop Members
        /// <summary>
        /// Takes a connection outside any transaction, rolls it back before use, and releases it in
        /// finally even if scripting throws. The cast requires an IBM DB2 provider connection and
        /// throws InvalidCastException otherwise.
        /// </summary>
        public string GetDropSql(object optons)
        {
            string sql = string.Empty;

            DB2Scripter.Factory factory = new DB2Scripter.Factory();
            IDbConnection conn = Connection.DbWithoutTransaction();
            Connection.RollbackConnection(conn);
            DB2Connection db2Connection = (DB2Connection)conn;
            try
            {
                factory.SetConnection(db2Connection, true);
                DDLScriptAdapter.setFactorySettingsForAlter(factory, Connection);

                // The scripter identifier for this class is derived from this node.
                NodeId id = CNSScripterAdapter.GetCnsIdentifier(this);
                sql = factory.ScriptDrop(id);
            }
            finally
            {
                Connection.Release(conn);
            }

            return sql;
        }
        #endregion
        #region ITrlSource Members

        /// <summary>
        /// System classes get a fixed notice instead of generated source.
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
                {
                    return base.Source;
                }
            }
        }
        #endregion

        /// <summary>
        /// Column name that ScriptQueryDone looks for and fills; it matches the upper-cased Text
        /// alias in the script query.
        /// </summary>
        private static string sText = "TEXT";
        #endregion

    }
}
