//===============================================================================
//
// DB2Explain.cs
//
// Description: This class handles functionality to support
// generating and gathering explain plan documentation for an SQL string,
// uses Xml as the basis to hold and return for display the explain plans
//
//===============================================================================
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using IBM.Data.DB2;

using Quest.Toad.Notification;
using static Quest.Toad.Notification.OutputEventArgs;
using Quest.Toad.Db;
using Quest.Toad.Util;

using Quest.FastData;
using System.Text.RegularExpressions;

namespace Quest.Toad.DB2
{
    /// <summary>
    /// This class exercises the abstractions for passing back and forth
    /// to the DB2 4.x Toad UI plugin architecture the Xml explain
    /// plan document.
    /// This implements some of the glue required to tie up DB2 level
    /// abstractions to the Toad UI plugin architecture
    /// </summary>

    public sealed class DB2Explain
    {
        /// <summary>
        /// Relative paths, appended directly to Global.ApplicationDirectory, of the
        /// column-definition and metadata XML files for each connection type; z/OS connections use
        /// the ZOS pair and LUW connections ("DB2") use the DB2 pair.
        /// </summary>
        private const string DB2ZOS_COLDEFS = "Plugins\\DB2\\ZOScoldefs.xml";
        private const string DB2_COLDEFS = "Plugins\\DB2\\DB2coldefs.xml";
        private const string DB2ZOS_METADATA = "Plugins\\DB2\\ZOSExplainMetaData.xml";
        private const string DB2_METADATA = "Plugins\\DB2\\DB2ExplainMetaData.xml";

        /// <summary>
        /// Set only by the constructor; its Type ("DB2" or "DB2ZOS") picks the file set, SQL
        /// dialect, plan classes and table lists throughout the class.
        /// </summary>
        private readonly DB2ToadConnection connection;

        /// <summary>
        /// Returned and replaced through RawDataTable; no other member reads it.
        /// </summary>
        private DataTable table = new DataTable();
        /// <summary>
        /// Used only by FormatError to build the error plan document.
        /// </summary>
        private XmlDocument xmlDocument;

        private string metadataStr = String.Empty, columnsdefStr = String.Empty;
        private string sqlText = string.Empty;
        /// <summary>
        /// Plan XML returned through DataSetAsExplainXML; empty until Explain or FormatError
        /// assigns it.
        /// </summary>
        private string PlanAsXml = string.Empty;


        /// <summary>
        /// Set by Explain, either from the z/OS plan's Cost or by GetTotalCost on LUW; it stays
        /// unchanged when Explain produces the empty-plan placeholder or when FormatError runs.
        /// </summary>
        private double totalCost;

        /// <summary>
        /// The basic constructor
        /// </summary>
        /// <param name="connection"></param>
        public DB2Explain(Connection connection)
        {
            // The cast throws InvalidCastException for any Connection that is not a
            // DB2ToadConnection, so only DB2 connections can be explained.
            this.connection = (DB2ToadConnection)connection;
        }

        /// <summary>
        /// Reads the column-definition XML for the connection type and joins its lines with no
        /// separator, so line breaks are dropped. An unrecognized Type leaves fileName empty,
        /// File.Exists fails, and an empty string is returned. The file is read again on every
        /// ExplainPlanColDefs access.
        /// </summary>
        private string LoadPlanColDefFile()
        {
            columnsdefStr = String.Empty;
            string fileName = String.Empty;

            switch (connection.Type)
            {
                case "DB2":
                    fileName = Global.ApplicationDirectory + DB2_COLDEFS;
                    break;
                case "DB2ZOS":
                    fileName = Global.ApplicationDirectory + DB2ZOS_COLDEFS;
                    break;
            }

            if (File.Exists(fileName))
            {
                string line;
                using (var file = new StreamReader(fileName))
                {
                    while ((line = file.ReadLine()) != null)
                        columnsdefStr += line;
                }
            }
            return columnsdefStr;
        }

        /// <summary>
        /// Reads the metadata XML for the connection type and joins its lines without separators.
        /// Every "DB2Resources.dll" reference is rewritten to the resolved full path of that
        /// assembly under Plugins\DB2. An unknown type or a missing file yields an empty string.
        /// </summary>
        private string LoadMetaDataFile()
        {
            metadataStr = String.Empty;
            string fileName = String.Empty;

            switch (connection.Type)
            {
                case "DB2":
                    fileName = Global.ApplicationDirectory + DB2_METADATA;
                    break;
                case "DB2ZOS":
                    fileName = Global.ApplicationDirectory + DB2ZOS_METADATA;
                    break;
            }
            if (File.Exists(fileName))
            {
                string line;
                string resourceFile = Global.ResolveAppPath("Plugins\\DB2\\DB2Resources.dll");

                using (var file = new StreamReader(fileName))
                {
                    while ((line = file.ReadLine()) != null)
                    {
                        // Replacing per line means a reference split across two lines would not be
                        // rewritten.
                        line = line.Replace("DB2Resources.dll", resourceFile);
                        metadataStr += line;
                    }
                }
            }
            return metadataStr;
        }

        #region explain plan delegation utilitiy methods

        //---------------------------------------------------------------------
        // remove_comments
        //    remove C-style comments from string
        //    code extrapolated from reference at:
        //    http://www.regular-expressions.info/dotnet.html
        //
        //    the REGEX removes a comment at a time it finds a
        //    comment begin sentinel
        //---------------------------------------------------------------------
        private static string removeCcomments(string text)
        {
            Regex regex = new Regex(@"\/\*.*?\*\/\n");
            MatchCollection ms = regex.Matches(text);
            if (ms.Count == 0)
                return text;

            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (Match match in ms)
            {
                // Copies the text between the end of the previous match and the start of this one;
                // pos then moves past the removed comment, and the tail after the last match is
                // appended below.
                sb.Append(text.Substring(pos, (match.Index - pos)));
                pos = match.Index + match.Length;
            }
            sb.Append(text.Substring(pos));
            return sb.ToString();
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes so the value can sit inside a '...' SQL literal, e.g. O'NEIL
            // becomes O''NEIL; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        private void GetTotalCost()
        {
            totalCost = 0;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(PlanAsXml);
            XmlNodeList myXmlNodeList;
            XmlElement myXmlDocElement = doc.DocumentElement;

            myXmlNodeList = myXmlDocElement.SelectNodes("/ExplainPlan/PlanElement/PlanElements/PlanElement/@Cost");

            foreach (XmlNode planElement in myXmlNodeList)
            {
                totalCost = Convert.ToDouble(planElement.Value);
                return;
            }
        }

        #endregion
        
        #region explain plan protocol

        /// <summary>
        /// Maps a server version to the suffix of the DDL template file names. z/OS uses the major
        /// number alone (12 gives "12"). LUW 8 gives "8"; 9.0 gives "9" and 9.1 and above give
        /// "91"; any other major gives "10" below minor 5 and "105" from minor 5 up. For example,
        /// 10.5 gives "105" and 11.1 gives "10".
        /// </summary>
        private string MapVersionToFileNamePart(int major, int minor)
        {
            if (connection.Type == "DB2ZOS")
                return major.ToString();

            switch (major)
            {
                case 8:
                    return "8";
                case 9:
                    return minor < 1 ? "9" : "91";
                default:
                    return minor < 5 ? "10" : "105";
            }
        }

        /// <summary>
        /// Normalizes the SQL, asks the z/OS or LUW plan class for plan XML, and records that XML
        /// and the total cost. Sql afterwards holds the text that was actually explained. The
        /// parameters array either is empty or null, holds DB2Parameter objects, or holds at least
        /// ten values from which a fixed slice is passed on.
        /// </summary>
        public void Explain(string text, string currentSchema, object[] parameters)
        {
            // INTO host variable clauses are removed before the plan is requested
            string pattern = "\\s*(?i)INTO(?:\\s*:\\s*[a-zA-Z]+(?:[a-zA-Z0-9]*)*,?)+";
            // Example: "SELECT A INTO :x, :y FROM T" has " INTO :x, :y" replaced by one space,
            // giving "SELECT A  FROM T". The inline (?i) makes INTO and the rest of the pattern
            // case-insensitive.
            Regex regex = new Regex(pattern);
            text = regex.Replace(text, " ");
            sqlText = text;

            // ADO.Net 5 named parameters are interpreted as bind variables
            // for DB2
            // named and positional parameters for DB2 consist of any number 
            // of marker characters joined with a O-or-more whitespace string
            // to a rightmost named or positional argument
            // http://publib.boulder.ibm.com/infocenter/iseries/v7r1m0/index.jsp?topic=%2Fcli%2Frzadpinprmthe.htm
            pattern = "(?!\\s)(?:\\s*:\\s*[a-zA-Z]+(?:[a-zA-Z0-9]*)*)+";
            // The (?!\s) lookahead keeps a match from starting on whitespace, so the space before
            // a marker survives: "WHERE ID = :id" becomes "WHERE ID = ?". Several markers joined
            // only by whitespace collapse into a single "?".
            regex = new Regex(pattern);
            text = regex.Replace(text, "?");
            sqlText = text;

            if (connection.Type == "DB2ZOS")
            {
                Quest.Toad.DB2.Explain.ZOS.Plan plan = new Quest.Toad.DB2.Explain.ZOS.Plan();

                // Plain or DB2Parameter arguments go to BuildPlan; any other first element means
                // the array carries extra values, and elements 1 through 9 go to GetPlan.
                if (parameters == null || parameters.Length == 0 || parameters[0].GetType().FullName == "IBM.Data.DB2.DB2Parameter")
                    PlanAsXml = plan.BuildPlan(text, connection, currentSchema, parameters);
                else
                {
                    var parms = new object[9];
                    // Array.Copy throws ArgumentException if parameters has fewer than ten
                    // elements.
                    Array.Copy(parameters, 1, parms, 0, 9);
                    PlanAsXml = plan.GetPlan(text, connection, currentSchema, parms);
                }

                // The z/OS plan supplies its own cost, so GetTotalCost is not used on this path.
                totalCost = plan.Cost;
            }
            else
            {
                Quest.Toad.DB2.Explain.UDB.Plan plan = new Quest.Toad.DB2.Explain.UDB.Plan(connection, currentSchema);
                // Only the LUW path strips comments, and sqlText is overwritten with the stripped
                // text, so Sql differs between the two paths for the same input.
                sqlText = Quest.Toad.DB2.DB2Explain.removeCcomments(text);

                if (parameters == null || parameters.Length == 0 || parameters[0].GetType().FullName == "IBM.Data.DB2.DB2Parameter")
                    PlanAsXml = plan.Explain(sqlText, parameters);
                else
                {
                    var parms = new object[8];
                    // Skips the first two elements and passes elements 2 through 9 to
                    // ExplainSnapshot; fewer than ten elements makes Array.Copy throw.
                    Array.Copy(parameters, 2, parms, 0, 8);
                    PlanAsXml = plan.ExplainSnapshot(sqlText, parms);
                }

                // With no plan returned, a placeholder document is built whose single PlanElement
                // carries the localized message in error_h, so the display still receives valid
                // XML. An output notification with empty text is raised in the LUW explain-plan
                // category.
                if (String.IsNullOrEmpty(PlanAsXml))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                    doc.AppendChild(doc.CreateElement("ExplainPlan"));

                    XmlElement planElem = doc.CreateElement("PlanElement");
                    planElem.SetAttribute("error_h", Global.GetString("Explain plan not available for this statement"));

                    doc.DocumentElement.AppendChild(planElem);

                    NotificationManager.SendOutput(this, OutputGroup.ExplainPlan,
                        new OutputEventArgs.OutputCategory(
                            Global.GetString("DB2 LUW Explain Plan")), string.Empty);

                    // GetTotalCost is skipped here, so TotalCost keeps whatever value it had
                    // before.
                    PlanAsXml = doc.InnerXml;
                }
                else
                    GetTotalCost();
            }
        }

        /// <summary>
        /// Login user name from the connect options in upper case, falling back to the
        /// operating-system user name when none is set. Upper-casing matches the catalog lookups,
        /// which compare schema names exactly.
        /// </summary>
        public static string SystemUser(Connection conn)
        {
            string strUser = conn.ConnectOptions.UserName;
            if (!string.IsNullOrEmpty(strUser))
                return strUser.ToUpperInvariant();
            else 
                return Environment.UserName.ToUpperInvariant();
        }

        /// <summary>
        /// Works out the schema that holds the explain tables. It starts from SystemUser, takes the
        /// last z/OS SQLID change when one is recorded, and then applies any override that
        /// PlanTableNeedsToBeInstalled stored in explainUserMap (currently only "SYSTOOLS").
        /// </summary>
        public static string ExplainUser(Connection conn)
        {
            string strUser = SystemUser(conn);
            if (conn is DB2ToadConnection)
            {
                DB2ToadConnection db2conn = (DB2ToadConnection)conn;
                if (!string.IsNullOrEmpty(db2conn.LastZosSQLIDChange))
                    strUser = db2conn.LastZosSQLIDChange;
            }

            // The map is static and shared by every instance and connection, so reads and writes
            // are serialized on it.
            lock (explainUserMap)
            {
                string key = conn + "/" + strUser;
                string actualUser;
                if (explainUserMap.TryGetValue(key, out actualUser))
                    strUser = actualUser;
            }

            return strUser;
        }

        /// <summary>
        /// Checks the catalog for the explain tables of the current user or SQLID and returns true
        /// when they are missing or too old. If the dialog is confirmed, accessPlanScript is filled
        /// with the DDL to (re)create them. It also refreshes the explainUserMap entry that
        /// ExplainUser reads. An unsupported type or version returns true without querying, and
        /// accessPlanScript stays empty.
        /// </summary>
        public bool PlanTableNeedsToBeInstalled(out string accessPlanScript)
        {
            accessPlanScript = string.Empty;
            bool bResult = true;
            bool bFallback = false;
            string tableCheckSql = string.Empty;
            string tableAliasSql = string.Empty;
            string tableAltAliasSql = string.Empty;
            string[] Tables = null;
            int[] PlanTableColCount = null;

            DatabaseVersion ver = connection.Version;
            int major = ver.Major;
            int minor = ver.Minor;

            string strUser = SystemUser(connection);

            if (connection.Type == "DB2ZOS")
            {
                // On z/OS the explain tables belong to the SQLID, not the login, so the current
                // SQLID is queried when no change has been recorded.
                string lastZosSqlid = connection.LastZosSQLIDChange;

                if (String.IsNullOrEmpty(lastZosSqlid))
                {
                    IDbConnection cn = connection.DbWithoutTransaction();
                    connection.RollbackConnection(cn);
                    lastZosSqlid = connection.CurrentSqlid(cn);
                    connection.Release(cn);
                }
                strUser = lastZosSqlid;

                tableCheckSql = ZOSPlanCheckSQL;
                Tables = ZOSPlanTables;

                // Picks the minimum column counts for the server version; z/OS below 8 or LUW
                // below 8 leaves PlanTableColCount null and ends the check at the guard below.
                if (major >= 12)
                    PlanTableColCount = ZOSV12PlanTableColCount;
                else if (major == 11)
                    PlanTableColCount = ZOSV11PlanTableColCount;
                else if (major == 10)
                    PlanTableColCount = ZOSV10PlanTableColCount;
                else if (major == 9)
                    PlanTableColCount = ZOSV9PlanTableColCount;
                else if (major == 8)
                    PlanTableColCount = ZOSV8PlanTableColCount;
            }
            else if (connection.Type == "DB2")
            {
                tableCheckSql = LUWPlanCheckSQL;
                Tables = LUWPlanTables;

                if (major >= 10)
                {
                    if (minor < 5)
                        PlanTableColCount = LUWV10PlanTableColCount;
                    else
                        PlanTableColCount = LUWV105PlanTableColCount;
                }
                else if (major == 9)
                    PlanTableColCount = LUWV9PlanTableColCount;
                else if (major == 8)
                    PlanTableColCount = LUWV8PlanTableColCount;
            }

            // bResult is still true here, so the caller is told installation is needed without any
            // dialog being shown.
            if (Tables == null || PlanTableColCount == null)
                return bResult;

            var ft = new FastTable();
            // connection is a class from which connections are made, we may not have a valid connection here
            IDbConnection conn = connection.DbWithoutTransaction();
            // RollbackConnection is called on the fresh connection before the catalog queries, and
            // again after the alias loop below.
            connection.RollbackConnection(conn);
            try
            {
                // DB2 aliases are a problem in that a user can create an alias with the name of an existing
                // table (including a plan table), even if the user doesn't have any privileges on the schema.
                // For this reason, we check to see if the table names are aliases.  If we find even one,
                // we ignore all the table names.
                if (connection.Type == "DB2ZOS")
                {
                    tableAliasSql = ZOSAliasCheckSQL;
                    tableAltAliasSql = valuesClauseZOS;
                }
                else
                {
                    tableAliasSql = LUWAliasCheckSQL;
                    tableAltAliasSql = ValuesClauseLUW;
                }
                
                string strUnionAll = string.Empty;
                
                // Builds a UNION of one-row SELECTs, one per plan table, each giving (schema,
                // name, plan table). When the user's name for the table is an alias, its base
                // schema and table are used instead. Example for user BOB without an alias: SELECT
                // 'BOB', 'EXPLAIN_INSTANCE', 'EXPLAIN_INSTANCE' FROM SYSIBM.SYSDUMMY1.
                for (int i = 0; i < Tables.Length; i++)
                {
                    // Check if alias exists
                    var command = connection.CreateCommand(conn, tableAliasSql, new object[] { strUser, Tables[i]});

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            if (!String.IsNullOrEmpty(strUnionAll))
                                strUnionAll += " UNION ";

                            if (reader.Read())
                                strUnionAll += String.Format(tableAltAliasSql, EscapeLiteral(reader.GetString(0).TrimEnd()), EscapeLiteral(reader.GetString(1).TrimEnd()), Tables[i]);
                            else
                                strUnionAll += String.Format(tableAltAliasSql, EscapeLiteral(strUser), Tables[i], Tables[i]);
                        }
                        finally
                        {
                            reader.Close();
                            reader.Dispose();
                            ((DB2ParameterCollection)command.Parameters).Dispose();
                            command.Dispose();
                        }
                    }
                }

                connection.RollbackConnection(conn);
                // The UNION becomes the PLANTABLES CTE, so ft gets one row per existing table:
                // plan-table name, distinct column count, and actual schema and name. A missing
                // table produces no row.
                string strSql = string.Format(tableCheckSql, strUnionAll);
                ToadDataAdapter adapter = connection.Adapter(conn, strSql, null);
                adapter.Fill(ft);

                // Only LUW 8.2.2 and later with none of the user's tables present try the SYSTOOLS
                // schema. If it holds all the tables with enough columns, installation is skipped
                // and the user is mapped to SYSTOOLS below.
                if (ft.Rows.Count == 0 && connection.Type == "DB2" && ver >= new DatabaseVersion(8, 2, 2))
                {
                    // If we found nothing and it is DB2 8.2.2 and above then we are done, it is in SYSTOOLS schema.
                    // In this case the SYSTOOLS schema supersedes anything set up in the form as per this
                    // post in the User's Guide Forum:
                    //
                    // "The fact is, if SYSTOOLS is present and on the SQLPath, a get of the Explain tables
                    // will return SYSTOOLS explain tables even if your config is changed to something else.
                    // The GUI login however, will not respect those settings and will request missing
                    // catalog stats. The GUI uses the login schema as the Explain schema - and I always add
                    // a subdirectory in WIN 8.2 for my UG account. It just so happens that the command line
                    // tools recognized SYSTOOLS indirectly and overrode my config - the GUI did not.
                    // I wonder if anyone else has an SYSTOOL config issue. Like me arguing for years
                    // that the ubiquitous UG ought to favor SYSTOOLS over all other Explain schema; maybe
                    // our default config should be SYSTOOLS in future."
                    //
                    // Need to check SYSTOOLS because if SYSTOOLS is found,
                    // then that's what we should use!
                    tableAliasSql = string.Empty;
                    foreach (string s in Tables)
                    {
                        if (!String.IsNullOrEmpty(tableAliasSql))
                            tableAliasSql += " UNION ";

                        // No alias resolution is done for SYSTOOLS; each table is looked up under
                        // its own name.
                        tableAliasSql += string.Format(tableAltAliasSql, "SYSTOOLS", s, s);
                    }
                    strSql = string.Format(tableCheckSql, tableAliasSql);
                    FastTable systoolsSchema = new FastTable();
                    ToadDataAdapter systoolsAdapter = connection.Adapter(conn, strSql, null);
                    systoolsAdapter.Fill(systoolsSchema);

                    // The row-count test catches missing tables, which PlanTablesOK does not flag
                    // by itself.
                    if (systoolsSchema.Rows.Count >= Tables.Length && PlanTablesOK(systoolsSchema, Tables, PlanTableColCount))
                    {
                        bResult = false;
                        bFallback = true;
                    }
                }
            }
            finally
            {
                connection.Release(conn);
            }


            if (bResult)
            {
                string installmsg = string.Empty;

                // No rows means nothing is installed; fewer rows than tables, or any table under
                // its minimum column count, means a rebuild. Otherwise the tables are usable and
                // the else below returns false.
                if (ft.Rows.Count == 0)
                    installmsg = Global.GetString("The Access Plan tables need to be installed. Would you like to run the install script for these tables?");
                else if (ft.Rows.Count < Tables.Length || !PlanTablesOK(ft, Tables, PlanTableColCount))
                    installmsg = Global.GetString("The Access Plan tables are incomplete or out of date and need to be reinstalled. Would you like to run the recreation script for these tables?");

                if (!String.IsNullOrEmpty(installmsg))
                {
                    string note = String.Empty;
                    if (connection.Type == "DB2ZOS")
                        note = Global.GetString("Note: Page size of 8K or greater is required.");

                    DB2CreateExplainForm frm = new DB2CreateExplainForm(connection);
                    if (frm.Show(installmsg, note) == DialogResult.Yes)
                    {
                        // The version suffix picks the DDL template, e.g. z/OS 12 gives
                        // ZOSCreateExplainPlanTablesV12.DDL.
                        string versionFilePart = MapVersionToFileNamePart(major, minor);
                        accessPlanScript = CreatePlanTables(strUser, ft, Tables, "V" + versionFilePart, frm.CreateIndex);

                        string escapedUser = strUser;
                        if (connection.Scheme.NeedsQuoteInSql(connection, strUser))
                            escapedUser = connection.Scheme.Quote(connection, strUser, true);
                        
                        // %User placeholders in the template text are replaced with the schema,
                        // quoted when the scheme requires it.
                        accessPlanScript = accessPlanScript.Replace("%User", escapedUser) + Environment.NewLine;

                        string strTS = frm.Tablespace;
                        string strDB = frm.Database;

                        // LUW turns the tablespace into an "IN ts" clause. On z/OS, a database
                        // with a tablespace becomes "IN db." with the tablespace left bare; a
                        // database alone becomes "IN DATABASE db"; neither leaves both
                        // placeholders empty.
                        if (connection.Type != "DB2ZOS")
                        {
                            if (!String.IsNullOrEmpty(strTS))
                                strTS = "IN " + strTS;
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(strDB))
                            {
                                if (!String.IsNullOrEmpty(strTS))
                                    strDB = "IN " + strDB + ".";
                                else
                                    strDB = "IN DATABASE " + strDB;
                            }

                            accessPlanScript = accessPlanScript.Replace("%Database", strDB);
                        }

                        accessPlanScript = accessPlanScript.Replace("%Tablespace", strTS);
                    }
                    // If the dialog is declined, bResult stays true but accessPlanScript stays
                    // empty.
                    frm.Dispose();
                }
                else
                    bResult = false;
            }

            // Any previous mapping for this connection and user is dropped first, so the SYSTOOLS
            // override lasts only while the latest check used the fallback.
            lock (explainUserMap)
            {
                string key = connection + "/" + strUser;
                if (explainUserMap.ContainsKey(key))
                    explainUserMap.Remove(key);

                if (!bResult && bFallback)
                    explainUserMap.Add(key, "SYSTOOLS");
            }


            return bResult;
        }

        /// <summary>
        /// For each expected table, finds the first row naming it and fails if that row's column
        /// count is below the minimum at the same index. Example: a z/OS 12 PLAN_TABLE with 66
        /// columns fails against 67. Tables with no row are not flagged here, and the loop stops at
        /// the first failure.
        /// </summary>
        private bool PlanTablesOK(FastTable ft, string[] planTables, int[] planTableColCount)
        {
            bool bResult = true;

            for (int i = 0; i < planTables.Length; i++)
            {
                foreach (FastRow row in ft)
                {
                    if (planTables[i] == row[0].ToString().TrimEnd())
                    {
                        if (planTableColCount[i] > (int)row[1])
                            bResult = false;

                        break;
                    }

                }

                if( !bResult)
                    break;
            }

            return bResult;
        }

        /// <summary>
        /// Builds the install script. It first drops each existing table in reverse array order,
        /// using DROP ALIAS when the found object is not strUser.&lt;name&gt; and DROP TABLE
        /// otherwise. It then appends the create-table template and, for LUW with indexes
        /// requested, the index template. A template file that does not exist adds nothing.
        /// </summary>
        private string CreatePlanTables(string strUser, FastTable ft, string[] planTables, string version, bool bCreateIndex)
        {
            string strDir = Global.ApplicationDirectory + @"\Templates\Scripts\";
            string strFile;
            StringBuilder sb = new StringBuilder();

            string escapedUser = strUser;
            if (connection.Scheme.NeedsQuoteInSql(connection, strUser))
                escapedUser = connection.Scheme.Quote(connection, strUser, true);
            
            for (int i = planTables.Length - 1; i >= 0; i--)
            {
                foreach (FastRow row in ft)
                {
                    if (row[0].ToString().TrimEnd() == planTables[i])
                    {
                        // Compares against the unquoted strUser because catalog values are stored
                        // unquoted; escapedUser is used only in the generated text.
                        if (row[2].ToString().TrimEnd() != strUser || row[3].ToString().TrimEnd() != planTables[i])
                            sb.AppendLine("DROP ALIAS " + escapedUser + "." + planTables[i] + connection.StatementTerminator);
                        else
                            sb.AppendLine("DROP TABLE " + escapedUser + "." + planTables[i] + connection.StatementTerminator);

                        break;
                    }
                }
            }

            if (sb.Length > 0)
                sb.AppendLine(string.Empty);

            if (connection.Type == "DB2ZOS")
                strFile = "ZOSCreateExplainPlanTables" + version + ".DDL";
            else
                strFile = "LUWCreateExplainPlanTables" + version + ".DDL";

            AddFileToScript(strDir + strFile, sb);

            if (sb.Length > 0)
                sb.AppendLine(string.Empty);

            if (connection.Type == "DB2" && bCreateIndex)
            {
                AddFileToScript(strDir + "LUWCreateExplainPlanIndexes" + version + ".DDL", sb);
            }
            // a non-empty script ends with a COMMIT; z/OS scripts first set the SQLID and schema
            if (sb.Length > 0)
            {
                // Both lines are inserted at position 0, so the SQLID statement ends up before the
                // schema statement.
                if (connection.Type == "DB2ZOS")
                {
                    sb.Insert(0, string.Format("SET CURRENT SCHEMA '{0}'", EscapeLiteral(strUser)) + connection.StatementTerminator + Environment.NewLine);
                    sb.Insert(0, string.Format("SET CURRENT SQLID = '{0}'", EscapeLiteral(strUser)) + connection.StatementTerminator + Environment.NewLine + Environment.NewLine);
                }
                sb.AppendLine(string.Empty);
                // An empty script gets no COMMIT, and the empty string is returned.
                sb.AppendLine("COMMIT" + connection.StatementTerminator);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Appends the file line by line with AppendLine, so line endings become
        /// Environment.NewLine; a missing file is ignored.
        /// </summary>
        private void AddFileToScript(string File, StringBuilder script)
        {
            if (System.IO.File.Exists(File))
            {
                string line;
               
                using (var file = new StreamReader(File))
                {
                    while ((line = file.ReadLine()) != null)
                        script.AppendLine(line);
                }
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Assigned by Explain to the normalized text that was explained; callers can also set it
        /// directly.
        /// </summary>
        public string Sql
        {
            get
            {
                return sqlText;
            }
            set
            {
                sqlText = value;
            }
        }

        public double TotalCost
        {
            get
            {
                return totalCost;
            }
        }

        /// <summary>
        /// Reloads and rewrites the metadata file on every read.
        /// </summary>
        public string ExplainPlanMetaData
        {
            get
            {
                return LoadMetaDataFile();
            }
        }

        /// <summary>
        /// Empty until Explain or FormatError has run.
        /// </summary>
        public string DataSetAsExplainXML
        {
            get
            {
                return PlanAsXml;
            }
        }

        public DataTable RawDataTable
        {
            get
            {
                return table;
            }
            set
            {
                table = value;
            }
        }

        public string ExplainPlanColDefs
        {
            get
            {
                return LoadPlanColDefFile();
            }
        }
        #endregion
        // Message block generating an XML form explain plan
        public string FormatError(string msg)
        {
            // Replaces any current plan with a minimal document holding one PlanElement whose
            // StatementId is "1" and whose error_h carries msg. Unlike the placeholder built in
            // Explain, it has no XML declaration. TotalCost is left unchanged.
            xmlDocument = new XmlDocument();

            XmlElement rootElem = xmlDocument.CreateElement("ExplainPlan");
            xmlDocument.AppendChild(rootElem);

            XmlElement planElem = xmlDocument.CreateElement("PlanElement");
            planElem.SetAttribute("StatementId", "1");
            planElem.SetAttribute("error_h", msg);

            rootElem.AppendChild(planElem);

            PlanAsXml = xmlDocument.OuterXml;
            return PlanAsXml;
        }

        // keyed by connstr/username
        static readonly Dictionary<string, string> explainUserMap = new Dictionary<string, string>();

        /// <summary>
        /// Template for one row of the PLANTABLES CTE: {0} schema, {1} table name, {2} expected
        /// plan-table name; callers escape the first two.
        /// </summary>
        private static string ValuesClauseLUW =
            "SELECT '{0}', '{1}', '{2}' " +
            "FROM SYSIBM.SYSDUMMY1";

        private static string valuesClauseZOS =
            "SELECT '{0}', '{1}', '{2}' " +
            "FROM SYSIBM.SYSDUMMY1";

        /// <summary>
        /// Two positional markers: schema and name. TYPE 'A' limits the match to aliases, and the
        /// returned columns give the base schema and table.
        /// </summary>
        private static string LUWAliasCheckSQL =
            "SELECT BASE_TABSCHEMA, BASE_TABNAME " +
            "FROM SYSCAT.TABLES " +
            "WHERE TABSCHEMA = ? AND TABNAME = ? AND TYPE = 'A' " +
            "FOR READ ONLY WITH UR";

        private static string ZOSAliasCheckSQL =
            "SELECT TBCREATOR, TBNAME " +
            "FROM SYSIBM.SYSTABLES " +
            "WHERE CREATOR = ? AND NAME = ? AND TYPE = 'A' " +
            "FOR READ ONLY WITH UR";

        /// <summary>
        /// {0} receives the UNION of the VALUES rows. The join keeps only tables that exist and
        /// counts their distinct columns, returning the columns PlanTablesOK and CreatePlanTables
        /// index as 0 to 3.
        /// </summary>
        private static string LUWPlanCheckSQL =
            "WITH PLANTABLES (SCHEMA, NAME, PLANTABLE) AS ({0}) " +
            "SELECT p.PLANTABLE, COUNT(DISTINCT c.COLNAME) as COLCOUNT, c.TABSCHEMA, c.TABNAME " +
            "FROM SYSCAT.COLUMNS c " +
            "JOIN PLANTABLES p ON (TABSCHEMA, TABNAME) = (p.SCHEMA, p.NAME) " +
            "GROUP BY PLANTABLE, TABSCHEMA, TABNAME " +
            "FOR READ ONLY WITH UR";

        private static string ZOSPlanCheckSQL =
            "WITH PLANTABLES (SCHEMA, NAME, PLANTABLE) AS ({0}) " +
            "SELECT p.PLANTABLE, COUNT(DISTINCT c.NAME) as COLCOUNT, c.TBCREATOR, c.TBNAME " +
            "FROM SYSIBM.SYSCOLUMNS c " +
            "JOIN PLANTABLES p ON (TBCREATOR, TBNAME) = (p.SCHEMA, p.NAME) " +
            "GROUP BY PLANTABLE, TBCREATOR, TBNAME " +
            "FOR READ ONLY WITH UR";


        /// <summary>
        /// Order matters: the column-count arrays below are parallel to this list by index.
        /// </summary>
        private static readonly string[] LUWPlanTables = new string[]
        {
            "EXPLAIN_INSTANCE",
            "EXPLAIN_STATEMENT",
            "EXPLAIN_ARGUMENT",
            "EXPLAIN_OBJECT",
            "EXPLAIN_OPERATOR",
            "EXPLAIN_PREDICATE",
            "EXPLAIN_STREAM"
        };

        /// <summary>
        /// Minimum column counts per LUW version, matched by index to LUWPlanTables.
        /// </summary>
        private static readonly int[] LUWV8PlanTableColCount = new int[]
        {
            24, 17, 12, 45, 22, 16, 22
        };

        private static readonly int[] LUWV9PlanTableColCount = new int[]
        {
            24, 17, 12, 46, 22, 17, 23
        };

        private static readonly int[] LUWV10PlanTableColCount = new int[]
        {
            26, 17, 12, 46, 22, 18, 23
        };

        private static readonly int[] LUWV105PlanTableColCount = new int[]
        {
            26, 17, 12, 47, 22, 18, 23
        };


        /// <summary>
        /// Order matters: the z/OS column-count arrays are parallel to this list by index.
        /// </summary>
        private static readonly string[] ZOSPlanTables = new string[]
        {
            "PLAN_TABLE",
            "DSN_STATEMNT_TABLE",
            "DSN_FUNCTION_TABLE"
        };

        /// <summary>
        /// Minimum column counts per z/OS version, matched by index to ZOSPlanTables.
        /// </summary>
        private static readonly int[] ZOSV8PlanTableColCount = new int[]
        {
            58, 12, 15
        };

        private static readonly int[] ZOSV9PlanTableColCount = new int[]
        {
            59, 13, 15
        };

        private static readonly int[] ZOSV10PlanTableColCount = new int[]
        {
            64, 15, 19
        };

        private static readonly int[] ZOSV11PlanTableColCount = new int[]
        {
            66, 16, 20
        };

        private static readonly int[] ZOSV12PlanTableColCount = new int[]
        {
            67, 24, 21
        };
    }
}
